using UnityEngine;
using System;

/// <summary>
/// The bridge to the phone: device id, request signature, local alarms, sharing and web pages.
/// This build runs on no phone, so the native parts do nothing and the links go to
/// Application.OpenURL.
/// </summary>
public class Support
{
	public static void InitSupport()
	{
	}

	/// <summary>
	/// The device's advertising id; here an id made once and kept in the preferences.
	/// </summary>
	public static string GetIDFA()
	{
		string idfa = PlayerPrefs.GetString("DEVICE_IDFA", string.Empty);
		if (idfa == string.Empty)
		{
			idfa = Guid.NewGuid().ToString();
			PlayerPrefs.SetString("DEVICE_IDFA", idfa);
		}
		return idfa;
	}

	/// <summary>
	/// The app signature sent with the boot requests; there is no signed package here.
	/// </summary>
	public static string GetSig()
	{
		return string.Empty;
	}

	public static void SetActiveRecursively(GameObject obj, bool bActive)
	{
		obj.SetActive(bActive);
		foreach (Transform child in obj.transform)
			SetActiveRecursively(child.gameObject, bActive);
	}

	// Local notifications: id 0 energy, 1 gacha, 2 tournament, -1 all.
	public static void setAlarm(int id, int seconds, string msg)
	{
		Debug.Log("Alarm " + id + " in " + seconds + "s: " + msg);
	}

	public static void cancelAlarm(int id)
	{
	}

	public static void SharePhoto(string path)
	{
		Debug.Log("Share " + path);
	}

	public static void ShowNoticeLinkPage(string url)
	{
		GlobalData.Instance().bLaunchWebLink = true;
		Application.OpenURL(url);
	}

	/// <summary>
	/// After a logout, starts over from the title screen, where the login runs again.
	/// </summary>
	public static void LoginFacebookInGame()
	{
		UnityEngine.SceneManagement.SceneManager.LoadScene("Title_New");
	}
}
