using UnityEngine;

/// <summary>
/// The local preferences that the game keeps apart from the plain ones (language, login flags,
/// camera view, notices, volumes...). They are stored through PlayerPrefs under the same keys.
/// </summary>
public class EncryptedPlayerPrefs
{
	public static int GetInt(string key, int defaultValue)
	{
		return PlayerPrefs.GetInt(key, defaultValue);
	}

	public static void SetInt(string key, int value)
	{
		PlayerPrefs.SetInt(key, value);
	}

	public static float GetFloat(string key, float defaultValue)
	{
		return PlayerPrefs.GetFloat(key, defaultValue);
	}

	public static void SetFloat(string key, float value)
	{
		PlayerPrefs.SetFloat(key, value);
	}

	public static string GetString(string key, string defaultValue)
	{
		return PlayerPrefs.GetString(key, defaultValue);
	}

	public static void SetString(string key, string value)
	{
		PlayerPrefs.SetString(key, value);
	}

	public static void DeleteKey(string key)
	{
		PlayerPrefs.DeleteKey(key);
	}
}

namespace Gamebase
{
	/// <summary>
	/// The same preferences as reached under the Gamebase name (Setting_Phone_Panel).
	/// </summary>
	public class EncryptedPlayerPrefs : global::EncryptedPlayerPrefs
	{
	}
}
