/*
 * Refreshes the top-bar player readout every frame from Player.Instance(). Coin, bucks and ring
 * labels are rewritten only when the cached integer changes, while energy, level, nickname and the
 * experience slider are rewritten every frame. The profile image is requested once. Button clicks
 * open recharge or info screens by object name and are ignored until GameMain reports that loading
 * has ended.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
public class PlayerInfoUI : MonoBehaviour {

	public RF2UI_Control mUIControl;

	private Player mPlayer;
	int playerlevel;


	public UILabel			lb_ticketCount;
	public UILabel			lb_ticketTimer;
	
	public UISlider			Player_Exp_Slider;
	public UILabel			lb_playerLv;
	public UILabel			lb_UserNickName;




	private int mCoins = 0;
	private int mBucks = 0;
	private int mRings= 0;
	
	public UILabel lb_Coin;
	public UILabel lb_Bucks;
	public UILabel lb_Rings;
	
	public UITexture userProfile;
	bool bSetUserProfile = false;
	void Update()
	{
		SetPlayerInfo();
	}

	public void SetPlayerInfo()
	{
		if(mPlayer == null)
		{
			mPlayer = Player.Instance();
		}
		
		if(mCoins != (int)mPlayer.Coins)
		{
			mCoins = (int)mPlayer.Coins;
			lb_Coin.text =  mCoins.ToString();
		}
		if(mBucks != (int)mPlayer.Bucks)
		{
			mBucks = (int)mPlayer.Bucks;
			lb_Bucks.text =  mBucks.ToString();
		}
		
		
		if( mRings != (int)mPlayer.GotchaPoint)
		{
			mRings = (int)mPlayer.GotchaPoint;
			lb_Rings.text =  mRings.ToString();
		}

		// Energy is clamped to 9999 on the Player itself. Below MaxEnergy the labels show the
		// count and refill timer; at or above it they show MAX or the surplus, e.g. 12 with a max
		// of 10 gives "+ 2" and "10/10".
		if((int)mPlayer.Energy > 9999)
		{
			mPlayer.Energy = 9999;
		}
		int iSocketCount = (int)mPlayer.Energy;
		if(iSocketCount < mPlayer.MaxEnergy)
		{
			string sEnergyTime = Player.Instance().EnergyCheckTime;
			lb_ticketTimer.text = sEnergyTime;
			lb_ticketCount.text = iSocketCount+"/"+mPlayer.MaxEnergy; 
			
		}
		else
		{
			int iRate = iSocketCount - mPlayer.MaxEnergy;
			if(iRate == 0)
			{
				lb_ticketTimer.text = "MAX";
			}
			else
			{
				lb_ticketTimer.text = "+ "+iRate;
			}
			
			lb_ticketCount.text = mPlayer.MaxEnergy+"/"+mPlayer.MaxEnergy;	
		}
		
		playerlevel = mPlayer.Rank;
		// Rank is zero-based, so rank 0 shows "Lv 1"; from rank 99 on, the slider is held at 0.
		lb_playerLv.text = "Lv "+(playerlevel+1);
		
		lb_UserNickName.text = GameMain.Instance().NICKNAME;
		
		if(playerlevel < 99)
		{
			Player_Exp_Slider.value = mPlayer.CurExp/mPlayer.NextExp;
		}
		else
		{
			Player_Exp_Slider.value = 0;
		}
		
		if(!bSetUserProfile)
		{
			userProfile.GetComponent<ProfileImageLoader>().SetProfileByPlayer(GlobalData.Instance().login_SocialID);
			bSetUserProfile = true;
		}
	}
	
	public void OnClickButton(GameObject go)
	{
		if(!GameMain.Instance().LoadingEnd) return;
		switch(go.name)
		{

		case "166_Plus_btn_coin":
			mUIControl.ShowRechargeCoin();
			break;
		case "166_Plus_btn_bucks":
			mUIControl.ShowRechargeBucks();
			break;
		case "166_Plus_btn_ticket":
			mUIControl.ShowRechargeEnergy();
			break;
		case "167_info_btn":
			mUIControl.ShowPlayerInfo();
			break;
		}
	}
}
