/*
 * Declares the enums for popup window size, button layout and popup answer, with no behaviour.
 */
using UnityEngine;

public class PopupWindowUI : MonoBehaviour {

	public enum WindowType{
		PW_SHORT = 0,
		PW_LONG
	}

	public enum ButtonType{
		PB_NONE = 0,
		PB_YES,
		PB_OK,
		PB_UPDATE,
		PB_YESNO,
		PB_OKCANCEL,
		PB_UPDATECANCEL,
		PB_CANCEL
	}

	public enum PopupResult{
		PR_NONE = 0,
		PR_YES,
		PR_NO,
	}
}
