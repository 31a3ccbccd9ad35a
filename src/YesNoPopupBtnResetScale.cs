/*
 * Resets a popup button to unit scale whenever it is enabled, then restores its state according to
 * the scene. In scene 0 or Title, the collider is re-enabled and kind 2 hides its push arrow
 * child. In other scenes, kind 1 only re-enables the collider, and kind 2 hides the arrow if that
 * child exists.
 */
using UnityEngine;

public class YesNoPopupBtnResetScale : MonoBehaviour {
	public int btnKind;

	void OnEnable()
	{
		transform.localScale = Vector3.one;

		if ((int)GameMain.Instance().CurrentScene == 0 || GameMain.Instance().CurrentScene == GameMain.SceneNum.Title)
		{
			if (gameObject.GetComponent<BoxCollider>().enabled == false)
				gameObject.GetComponent<BoxCollider>().enabled = true;

			if (btnKind == 2)
				transform.Find("6_PushArrow_grp").gameObject.SetActive(false);
		}
		else
		{
			if (btnKind == 1)
			{
				if (gameObject.GetComponent<BoxCollider>().enabled == false)
					gameObject.GetComponent<BoxCollider>().enabled = true;
			}
			else if (btnKind == 2)
			{
				if (transform.Find("6_PushArrow_grp") != null)
					transform.Find("6_PushArrow_grp").gameObject.SetActive(false);
			}
		}
	}
}
