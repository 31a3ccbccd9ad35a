using UnityEngine;

/// <summary>
/// Shows a map's name from m_SourceTextData; SetFocusSelect also replays the position tween when
/// isEffect is true, while SetMapName only updates the label.
/// </summary>
public class SelectMapSetting_New : MonoBehaviour {
	public UILabel labMapName;
	public UILabel labCatchFishPercent;
	public UISprite sprCatchFishGauge;
	
	
	public TweenPosition MapChange_TP;
	public TweenScale MapChange_TS;

	public GameObject Dot_SpotAlbum;
	
	public void SetFocusSelect( int index, bool isEffect )
	{
		// 맵 이름
		labMapName.text	= RF2UI_Control.instance().m_SourceTextData.Get_MapNameOrg( index );
		
		if( isEffect )
		{
			// Resetting before PlayForward makes the tween restart from its start.
			MapChange_TP.ResetToBeginning();
			MapChange_TP.PlayForward();
			MapChange_TP.enabled = true;
		}
		
	}
	
	public void SetMapName(int index)
	{
		labMapName.text	= RF2UI_Control.instance().m_SourceTextData.Get_MapNameOrg( index );
	}
	
}
