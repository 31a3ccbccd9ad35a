/*
 * Tracks whether a popup is pending and hands the display to the shared popup control, turning OK
 * or YES buttons into an OK popup and any other button type into a yes/no popup. Message texts
 * come from Data/Popup as a JSON dictionary, which is reloaded when the app language changes.
 * Callers poll CheckResult: it returns 0 while a popup is enabled. Once result is set above
 * PR_NONE, Update disables the popup, and the next CheckResult returns result and resets it to -1.
 */
using UnityEngine;
using System.Collections.Generic;


public class PopupManager : MonoBehaviour {

	// Message ids of Data/Popup (the same texts GotchaResultUI asks for by number).
	public static class POPUP_MESSAGE { public const int SAME_ROD_GET_SYSTEM = 113, SAME_LINE_GET_SYSTEM = 115; }

	
	public GameObject popupPrefab;

	[HideInInspector]
	public int countNumber;
	[HideInInspector]
	public int maxNumber;
	[HideInInspector]
	public int costValue;
	
	[HideInInspector]
	public int	result = -1;
	
	
	private Dictionary<string, object> dicPopup;
	private int loadedPopupLan;


	private bool bEnable = false;
	public bool Enabled{	get{	return bEnable;}	}

	void Awake()
	{
		loadedPopupLan = -1;
	}
	
	void Update()
	{
		if ( bEnable == false )
			return;

		if ( result > (int)PopupWindowUI.PopupResult.PR_NONE )
			DestroyPopup();
	}
	
	public string GetPopupMessage(int msgNum)
	{
		// Awake sets -1, so the first call loads the table for any non-negative language.
		if(loadedPopupLan != GlobalData.AppLanguage)
		{
			dicPopup = FileIO.Instance().loadJsonData("Data/Popup/");
			loadedPopupLan = GlobalData.AppLanguage;
		}

		// Keys are one-based strings, so msgNum 113 reads key "114".
		return dicPopup[""+(msgNum+1)].ToString();
	}

	public void ShowPopup(PopupWindowUI.WindowType winType, PopupWindowUI.ButtonType btnType, int msgNum )
	{
		bEnable = true;

		if ( btnType == PopupWindowUI.ButtonType.PB_OK || btnType == PopupWindowUI.ButtonType.PB_YES )
		{
			RF2UI_Control.instance().popup_control.ShowGeneralPopup(msgNum, RF2UI_Popup_Control.PopupType.PB_OK, null);
		}
		else
		{
			RF2UI_Control.instance().popup_control.ShowGeneralPopup(msgNum, RF2UI_Popup_Control.PopupType.PB_YESNO, null);
		}
		return;
	}
	
	public void	ShowPopup(PopupWindowUI.ButtonType btnType, string msg)
	{
		bEnable = true;
		
		if ( btnType == PopupWindowUI.ButtonType.PB_OK || btnType == PopupWindowUI.ButtonType.PB_YES )
		{
			RF2UI_Control.instance().popup_control.ShowGeneralPopup(RF2UI_Popup_Control.PopupType.PB_OK, msg, 0, null);
		}
		else
		{
			RF2UI_Control.instance().popup_control.ShowGeneralPopup(RF2UI_Popup_Control.PopupType.PB_YESNO, msg, 0, null);
		}
		return;
	}

	public void DestroyPopup()
	{
		bEnable = false;
	}
	
	public int CheckResult()
	{
		if(bEnable)
			return 0;

		// After an answer of 1 this returns 1 and resets to -1; with no answer it returns -1.
		int tempResult = result;
		result = -1;
		return tempResult;
	}


	private static PopupManager inst = null;
	public static PopupManager Instance() {
		if (inst == null) {
			inst = FindObjectOfType(typeof(PopupManager)) as PopupManager;
		}
		return inst;
	}
}
