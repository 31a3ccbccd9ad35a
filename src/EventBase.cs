/*
 * Holds a timed event's window and image URLs; Init clears them and hides the gold fish event
 * button.
 */
using UnityEngine;
using LitJson;

public class EventBase 
{
	public bool bIsExistEvent;
	public long lStartTime;
	public long lEndtime;
	
	public string event_header_img;
	public string event_body_img;
	
	
	public void Init()
	{
		bIsExistEvent = false;
		lStartTime = 0;
		lEndtime = 0;
		event_header_img = "";
		event_body_img = "";

		// ggoldfish btn Off
		EventManager.instance().SetGoldFishEventBtn(false);
	}
	
	public bool IsEventTime()
	{
		if(bIsExistEvent)
		{
			// Both bounds are inclusive milliseconds; IsEndEvent is true whenever this is false,
			// including before the start or with no event.
			long nowTime = GotchaUI.UtcNowMilliseconds;
			if(lStartTime <= nowTime && nowTime <= lEndtime)
			{
				return true;
			}
		}
		return false;
	}
	
	/// <summary>
	/// 타임 오버!!!
	/// </summary>
	public bool IsEndEvent()
	{
		bool bIsEvent = IsEventTime();
		if( bIsEvent == false )
		{
			return true;
		}
		return false;
	}
}
