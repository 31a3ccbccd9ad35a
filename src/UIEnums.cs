/// <summary>
/// Keys of the UI_SystemFont text sections that the code names instead of numbering.
/// </summary>
public static class RF2UI_SystemFont
{
	public enum Type_Battle_Pause { CurrentWorldMap = 0, RemainingQuest = 1, MapLevel = 2 }
	public enum Type_Login { ServerLongMessage = 0, MaintenanceStart = 1, MaintenanceEnd = 2 }
	public enum Type_Popup_Setting { ContactUs = 22, GoCafe = 23 }
	public enum Type_Membership
	{
		Information_2 = 0, Buy30Day, Buy7Day, VIPInformation, VIPUseIndex1, VIPSpeedUpInformation, AutoPlus,
		VIPBenefits1, BHook, VIPBenefits2, RemainTitle, AutoItem, Remain, RemainFree, AutoItemInfo,
	}
}

/// <summary>
/// Inbox text keys, passed straight to UI_SystemFont.GetInBox(int).
/// </summary>
public static class RF2_SystemFont
{
	public static class InBox
	{
		public const int IN_BOX_2 = 2;		// sender line ("# " is cut by the caller)
		public const int IN_BOX_3 = 3;		// today's gift count
	}
}

/// <summary>
/// Keys of the "Champ" and "Tournament" text sections used by the championship popup.
/// </summary>
public enum eCHAMP_FONT
{
	CHAMP_TITLE = 0,
	CHAMP_RANKING = 1,
	CHAMP_POINT = 2,
	CHAMP_COUNT = 3,
	CHAMP_REWARD = 5,
	CHAMP_EXPIRE = 6,
	CHAMP_BACK = 8,
}

public enum eTOURNAMENT_FONT
{
	MY_RANK = 7,
	ENTER_EASY = 8,
}

public enum SETTING_PANEL_TYPE
{
	NONE = 0,
}

/// <summary>
/// Text and buttons of the "really spend?" popup for the rival retry.
/// </summary>
public enum PopupWhatString
{
	REALLY_RETRY = 0,
}

public enum PopupBtnTypes
{
	TYPE_DIA_RETRY = 0,
}

/// <summary>
/// App language index (GlobalData.AppLanguage; 0 is Korean as in GlobalData.language).
/// </summary>
public enum EnumAppLanguage
{
	KOR = 0,
}
