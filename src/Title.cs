using UnityEngine;

/// <summary>
/// The title screen: when the opening animation ends it asks for the terms agreement once, then
/// starts the login.
/// </summary>
public class Title : MonoBehaviour
{
	public static Title Instance { get; private set; }

	public Animation aniOpening;

	bool m_bFinishAni = false;

	void Awake()
	{
		Instance = this;
	}

	void OnDestroy()
	{
		if (Instance == this)
			Instance = null;
	}

	void Update()
	{
		// OpeningAniEvnet ends the opening on the animation's last frame; this covers an
		// opening that has stopped without the event, once the login screen is up.
		if (!m_bFinishAni && !aniOpening.isPlaying && FaceBookID_Login_NGUI.Instance != null)
			FinishTitleAni();
	}

	public void FinishTitleAni()
	{
		if (m_bFinishAni)
			return;
		m_bFinishAni = true;

		if (EncryptedPlayerPrefs.GetInt("AgreeTerm", 0) == 1)
		{
			ServerTimeSync();
		}
		else
		{
			// TermPolicy calls ServerTimeSync once both boxes are ticked.
			GameObject term = AssetBundleMgr.LoadABPrefab("Assets/AB_Prefab/UI/", "TermPolicy");
			term.transform.parent = transform;
			term.transform.localPosition = Vector3.zero;
			term.transform.localScale = Vector3.one;
			term.GetComponent<TermPolicy>().goBlock.SetActive(false);
		}
	}

	/// <summary>
	/// Goes on to the login: server state first, then the sign-in steps.
	/// </summary>
	public void ServerTimeSync()
	{
		FaceBookID_Login_NGUI.Instance.StartLogin();
	}
}
