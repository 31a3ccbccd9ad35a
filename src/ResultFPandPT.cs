/*
 * Keeps the coin and buck labels on a result screen in step with the player's totals. It also
 * hides the EnableObj objects while the recharge purchase or aquarium UI is open.
 */
using UnityEngine;

public class ResultFPandPT : MonoBehaviour {
	public RF2UI_Control	mRF2UI_Control;
	public GameObject[]		EnableObj;
	public UILabel[]		mValue_Coins_Bucks;

	
	public Player			mPlayer;
	
	public UILabel[]	UI_FontText;
	public UILabel		UI_FontTextGrade;
	public UILabel		UI_FontTextBest;
	public UILabel		UI_FontText_ToAqua;
	
	// Use this for initialization
	void Start () {
	 mValue_Coins_Bucks[0].text = mPlayer.Coins.ToString();
			mValue_Coins_Bucks[1].text = mPlayer.Bucks.ToString();
	}
	
	// Update is called once per frame
	void Update () {
		
		// Each object is toggled only when its state differs, so SetActive is not called on every
		// frame.
		if(RechargePurchase.Instance.IsActive ||
			AquariumUI.Instance.IsActive())
		{
			
			for(int i=0;i<EnableObj.Length;i++)
			{
				if(EnableObj[i].activeSelf)
					EnableObj[i].SetActive(false);
			}
		}
		else
		{
			for(int i=0;i<EnableObj.Length;i++)
			{
				if(!EnableObj[i].activeSelf)
					EnableObj[i].SetActive(true);
			}
		}
		
		
		
		// Any exception while reading the totals is swallowed, and the labels stay unchanged for
		// that frame.
		try
		{
			mValue_Coins_Bucks[0].text = mPlayer.Coins.ToString();
			mValue_Coins_Bucks[1].text = mPlayer.Bucks.ToString();
		}catch{}
		
		
	}
	
	public void ChangeLangeResultFPandPT()
	{
		// Index 0 is not localized here, and index 3 is then replaced by a fixed Korean literal.
		for(int i = 1; i < UI_FontText.Length; i++)
			UI_FontText[i].text = RF2UI_Control.instance().m_UI_SystemFont.GetResult(i);
		
		UI_FontText[3].text = "팔기"; 		
		UI_FontTextGrade.text = RF2UI_Control.instance().m_UI_SystemFont.GetFishTank(5);
		UI_FontTextBest.text = RF2UI_Control.instance().m_UI_SystemFont.GetFishTank(8);
		UI_FontText_ToAqua.text = RF2UI_Control.instance().m_UI_SystemFont.GetAqua(1);
	}
	
		private void OnBtn(GameObject go)
	{
		// Dispatches on the clicked object's name. Only AllSellBtn is handled: it flags a sell
		// before returning to the harbor.
		switch (go.name)
		{
			case "AllSellBtn" :
			BattleUI.Instance().JustSellFish		= true;
			BattleUI.Instance().BackToHarbo();
			break;
		}
	}
}
