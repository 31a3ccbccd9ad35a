using UnityEngine;

/// <summary>
/// The player's options: volumes, vibration, replay, reel skin, place and size of the reel,
/// winding direction, weight and distance units. Kept in the local preferences; loading also
/// restores the chosen app language.
/// </summary>
public class SettingData
{
	public enum Weight_UNIT { KG, LBS }
	public enum Distance_UNIT { M, FT }

	public float soundVolume = 1f;
	public float musicVolume = 1f;
	public int vibration = 1;		// 1 on
	public int replay = 1;			// 1 on
	public int reelSkinType = 0;
	public float reelPosX = 400f;
	public float reelPosY = -200f;
	public float reelScale = 1f;
	public int handleWay = 1;		// 1 clockwise
	public Weight_UNIT unitWeight = Weight_UNIT.KG;
	public Distance_UNIT unitDistance = Distance_UNIT.M;

	private static SettingData inst = null;
	public static SettingData Instance()
	{
		if (inst == null)
			inst = new SettingData();
		return inst;
	}

	public void LoadData()
	{
		// The splash screen reads the two volumes by these keys before anything is loaded.
		soundVolume = EncryptedPlayerPrefs.GetFloat("T_SOUND_VOL", soundVolume);
		musicVolume = EncryptedPlayerPrefs.GetFloat("T_MUSIC_VOL", musicVolume);
		vibration = EncryptedPlayerPrefs.GetInt("VIBRATION", vibration);
		replay = EncryptedPlayerPrefs.GetInt("REPLAY", replay);
		reelSkinType = EncryptedPlayerPrefs.GetInt("REEL_SKIN", reelSkinType);
		reelPosX = EncryptedPlayerPrefs.GetFloat("REEL_POS_X", reelPosX);
		reelPosY = EncryptedPlayerPrefs.GetFloat("REEL_POS_Y", reelPosY);
		reelScale = EncryptedPlayerPrefs.GetFloat("REEL_SCALE", reelScale);
		handleWay = EncryptedPlayerPrefs.GetInt("HANDLE_WAY", handleWay);
		unitWeight = (Weight_UNIT)EncryptedPlayerPrefs.GetInt("UNIT_WEIGHT", (int)unitWeight);
		unitDistance = (Distance_UNIT)EncryptedPlayerPrefs.GetInt("UNIT_DISTANCE", (int)unitDistance);
		// Saved by RF2UI_Control.ChangeLanuage.
		GlobalData.AppLanguage = EncryptedPlayerPrefs.GetInt("APPLanguage", GlobalData.AppLanguage);
	}

	public void SaveData()
	{
		EncryptedPlayerPrefs.SetFloat("T_SOUND_VOL", soundVolume);
		EncryptedPlayerPrefs.SetFloat("T_MUSIC_VOL", musicVolume);
		EncryptedPlayerPrefs.SetInt("VIBRATION", vibration);
		EncryptedPlayerPrefs.SetInt("REPLAY", replay);
		EncryptedPlayerPrefs.SetInt("REEL_SKIN", reelSkinType);
		EncryptedPlayerPrefs.SetFloat("REEL_POS_X", reelPosX);
		EncryptedPlayerPrefs.SetFloat("REEL_POS_Y", reelPosY);
		EncryptedPlayerPrefs.SetFloat("REEL_SCALE", reelScale);
		EncryptedPlayerPrefs.SetInt("HANDLE_WAY", handleWay);
		EncryptedPlayerPrefs.SetInt("UNIT_WEIGHT", (int)unitWeight);
		EncryptedPlayerPrefs.SetInt("UNIT_DISTANCE", (int)unitDistance);
	}

	/// <summary>
	/// Switches between metric (kg, m) and imperial (lbs, ft) units.
	/// </summary>
	public void ChangeUnit()
	{
		if (unitWeight == Weight_UNIT.KG)
		{
			unitWeight = Weight_UNIT.LBS;
			unitDistance = Distance_UNIT.FT;
		}
		else
		{
			unitWeight = Weight_UNIT.KG;
			unitDistance = Distance_UNIT.M;
		}
	}
}
