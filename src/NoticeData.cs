/*
 * Serializable record for one notice: body and redirect URLs, an action code, display flags and a
 * start and end time.
 */
using System;

/// <summary>
/// Notice data. 
/// </summary>
[Serializable]
public class NoticeData {
	public string bodyURL;
	public int nIndex;
	public int action;
	public string redirectURL;
	public bool bIsShow;
    public bool bIsNoMoreToday;
	public long stTime;
	public long endTime;

	public NoticeData () {
		nIndex = 0;
		bodyURL = string.Empty;
		action = 0;
		redirectURL = string.Empty;
		bIsShow = false;
        bIsNoMoreToday = false;
		stTime = 0;
		endTime = 0;
	}

	/// <summary>
	/// Both display flags start false; only the remaining fields come from arguments.
	/// </summary>
	public NoticeData (int index, string bUrl, int rAction, string rURL, long sTime, long eTime) {
		nIndex = index;
		bodyURL = bUrl;
		action = rAction;
		redirectURL = rURL;
		bIsShow = false;
        bIsNoMoreToday = false;
		stTime = sTime;
		endTime = eTime;
	}
	
}
