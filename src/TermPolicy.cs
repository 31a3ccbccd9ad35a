/*
 * Gates progress on two agreement toggles: each toggle callback records its own state, and once
 * both are on, input is blocked, agreement is stored under AgreeTerm, and a coroutine destroys
 * this popup before syncing server time and scheduling the energy alarm.
 */
using UnityEngine;
using System.Collections;
using Gamebase;

public class TermPolicy : MonoBehaviour {
	public UILabel term;
	public UILabel policy;
	public GameObject goBlock;

	bool bPolicy = false;
	bool bTerm = false;

	public void OnTogglePolicy()
	{
		bPolicy = UIToggle.current.value;
		CheckTermPolicy();
	}

	public void OnToggleTerm()
	{
		bTerm = UIToggle.current.value;
		CheckTermPolicy();
	}

	void CheckTermPolicy()
	{
		if (bPolicy == true && bTerm == true)
		{
			goBlock.SetActive(true);
			EncryptedPlayerPrefs.SetInt("AgreeTerm", 1);
			StartCoroutine(WaitGoNext());
		}
	}

	void OnDestroy()
	{
		term.text = string.Empty;
		policy.text = string.Empty;

		// Resource unloading is requested only when a FaceBookID_Login_NGUI instance exists.
		if (FaceBookID_Login_NGUI.Instance != null)
			FaceBookID_Login_NGUI.Instance.CheckUnLoadResource();
	}

	IEnumerator WaitGoNext()
	{
		yield return new WaitForSeconds(0.4f);
		yield return new WaitForEndOfFrame();
		NGUITools.DestroyImmediate(gameObject);

		Title.Instance.ServerTimeSync();
		Player.Instance().SetEnergyAlarm();
	}

}
