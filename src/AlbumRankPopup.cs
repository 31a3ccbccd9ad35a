/*
 * Popup listing the album ranking kept by RF2UI_Control. The first five entries fill slots 0 to 4.
 * Slot 5 shows the player's own entry when it lies outside the top five. Closing the popup
 * destroys its object.
 */
using UnityEngine;

public class AlbumRankPopup : MonoBehaviour {
	public UILabel[] UI_FontText;
	public AlbumRankingItem[] rankingItem;
	public UILabel labNoRanking;
	
	private void Awake() {
		labNoRanking.text = RF2UI_Control.instance().m_UI_SystemFont.GetLang_Tournament(11);
		UI_FontText[0].text = RF2UI_Control.instance().m_UI_SystemFont.GetLang_Tournament(4);
	}
	
	/// <summary>
	/// myIndex is the player's position in the ranking list. Only a value above 4 fills slot 5.
	/// </summary>
	public void ShowRanking(int myIndex) {
		int rankCnt = RF2UI_Control.instance().AlbumRankingList.Count;
		if(rankCnt == 0) {
			labNoRanking.gameObject.SetActive(true);
			
			// disable items
			for(int i = 0; i < 6; ++i) {
				rankingItem[i].gameObject.SetActive(false);
			}
		} else {
			labNoRanking.gameObject.SetActive(false);
			
			for(int i = 0; i < 5; ++i) {
				if(i < rankCnt) {
					rankingItem[i].gameObject.SetActive(true);
					
					AlbumRankingData ard = RF2UI_Control.instance().AlbumRankingList[i];
					rankingItem[i].SetInfo(i, myIndex, ard);
				} else {
					rankingItem[i].gameObject.SetActive(false);
				}
			}
			
			if(myIndex > 4) {
				rankingItem[5].gameObject.SetActive(true);
				
				AlbumRankingData ard = RF2UI_Control.instance().AlbumRankingList[myIndex];
				rankingItem[5].SetInfo(myIndex, myIndex, ard);
			} else {
				rankingItem[5].gameObject.SetActive(false);
			}
		}
	}
	
	public void OnClickOK() {
		Destroy(gameObject);
	}
}
