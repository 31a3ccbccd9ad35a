/*
 * Drives the two quick-item buttons shown during a battle: a power item and a quick hook item.
 * Each button is free while the player holds some of that item and priced in Bucks otherwise.
 * TurnOn and TurnOff open and close the panel for a session, SetIconState redraws one button from
 * the player's counts, price and Bucks, and the Use methods hide a button once it is spent.
 * isTurnOn gates the set-the-hook pair, and isUsePower and isUseHook tell EndSetTheHook which
 * buttons must stay hidden. Because SetIconState skips hidden buttons, a button must be activated
 * before it is refreshed.
 */
using UnityEngine;

public class BattleQuickItem : MonoBehaviour {
	
	public GameObject PowerItem;
	public GameObject QuickHookItem;
	public GameObject goPowerCost;
	public GameObject goPowerFree;
	public UILabel labPowerPrice;
	public UILabel labPowerItemCount;
	public UILabel labPowerFreeText;
	
	public GameObject goQuickHookCost;
	public GameObject goQuickHookFree;
	public UILabel labHookPrice;
	public UILabel labQuickHookItemCount;
	public UILabel labQuickHookFreeText;
	
	public GameObject ActivePower;
	public GameObject UsingPower;
	public GameObject Focus_Power;
	public GameObject Focus_Hook;
	
	public UISprite sprPowerIcon;
	public UISprite sprSetTheHookIcon;
	
	/// <summary>
	/// Set by TurnOn and cleared by TurnOff; StartSetTheHook and EndSetTheHook do nothing while it
	/// is false.
	/// </summary>
	private bool isTurnOn = false;
	/// <summary>
	/// Record which item was spent this session; TurnOn clears them, and EndSetTheHook leaves a
	/// spent item hidden.
	/// </summary>
	private bool isUsePower = false;
	private bool isUseHook = false;
	
	void Start () {
	}
	
	public void TurnOff()
	{
		isTurnOn = false;
		PowerItem.SetActive(false);
		QuickHookItem.SetActive(false);
		ActivePower.SetActive(false);
		UsingPower.SetActive(false);
		SetIconState(0);
		SetIconState(1);
		gameObject.SetActive(false);
	}
	
	public void TurnOn()
	{
		// Resets the spent flags and shows both buttons before calling SetIconState, since that
		// method returns early for an inactive button; both focus markers start off.
		isTurnOn = true;
		isUsePower = false;
		isUseHook = false;
		PowerItem.SetActive(true);
		QuickHookItem.SetActive(true);
		PowerItem.SetActive(true);
		QuickHookItem.SetActive(true);
		gameObject.SetActive(true);
		SetIconState(0);
		SetIconState(1);
		Focus_Power.SetActive(false);
		Focus_Hook.SetActive(false);
	}
	
	public void SetFocus(bool pFocus, bool  hFocus)
	{
		Focus_Power.SetActive(pFocus);
		Focus_Hook.SetActive(hFocus);
	}
	
	/// <summary>
	/// Redraws one button: kind 0 is the power item, kind 1 the quick hook, and other values do
	/// nothing. With a positive count the button is enabled and shows the count and the free text;
	/// otherwise it shows the price and is clickable only when Bucks reach that price. For example,
	/// 50 Bucks against a price of 80 greys the icon, disables its collider and turns the price
	/// red, while 80 Bucks leaves it white and clickable.
	/// </summary>
	public void SetIconState(int kind)
	{
		Player player = Player.Instance();
		if(kind == 0)
		{
			if(!PowerItem.activeSelf) return;
			if(player.QuickItemCount417 > 0 )
			{
				sprPowerIcon.color = Color.white;
				sprPowerIcon.GetComponent<BoxCollider>().enabled= true;
				labPowerItemCount.text = player.QuickItemCount417.ToString();
				labPowerFreeText.text = RF2UI_Control.instance().m_UI_SystemFont.GetStringByKey("FreeCost");
				goPowerCost.SetActive(false);
				goPowerFree.SetActive(true);
			}else{
				
				if(player.Bucks >= player.QuickItemPrice417)
				{
					sprPowerIcon.color = Color.white;
					sprPowerIcon.GetComponent<BoxCollider>().enabled= true;
					
					labPowerPrice.color = Color.white;
				}else{
					sprPowerIcon.color = Color.gray;
					sprPowerIcon.GetComponent<BoxCollider>().enabled= false;
					
					labPowerPrice.color = Color.red;
				}
				labPowerPrice.text = Player.Instance().QuickItemPrice417.ToString();
				goPowerFree.SetActive(false);
				goPowerCost.SetActive(true);
			}
		}
		else if(kind == 1)
		{
			if(!QuickHookItem.activeSelf) return;
			if(player.QuickItemCount418 > 0 )
			{
				sprSetTheHookIcon.color = Color.white;
				sprSetTheHookIcon.GetComponent<BoxCollider>().enabled= true;
				labQuickHookItemCount.text = player.QuickItemCount418.ToString();
				labQuickHookFreeText.text = RF2UI_Control.instance().m_UI_SystemFont.GetStringByKey("FreeCost");
				goQuickHookCost.SetActive(false);
				goQuickHookFree.SetActive(true);
			}else{
				if(player.Bucks >= player.QuickItemPrice418)
				{
					sprSetTheHookIcon.color = Color.white;
					sprSetTheHookIcon.GetComponent<BoxCollider>().enabled= true;
					
					labHookPrice.color = Color.white;
				}else{
					sprSetTheHookIcon.color = Color.gray;
					sprSetTheHookIcon.GetComponent<BoxCollider>().enabled= false;
					labHookPrice.color = Color.red;
				}
				labHookPrice.text = Player.Instance().QuickItemPrice418.ToString();
				goQuickHookFree.SetActive(false);
				goQuickHookCost.SetActive(true);
			}
		}
	}
	
	public void UsePowerItem()
	{
		// Hides the power button for the rest of the session, replays the UsingPower scale tween
		// from its start, refreshes the quick hook button and plays the explosion sound through
		// BattleUI.
		isUsePower = true;
		PowerItem.SetActive(false);
		
		TweenScale fTween= UsingPower.GetComponent<TweenScale>();
		UsingPower.SetActive(true);
		fTween.ResetToBeginning();
		fTween.PlayForward();
		SetIconState(1);
		BattleUI.Instance().PlaySetTheHookExplosion();
	}
	
	public void UseHookItem()
	{
		// Hides the quick hook button and refreshes the power button; unlike UsePowerItem, it
		// plays no effect.
		isUseHook = true;
		QuickHookItem.SetActive(false);
		SetIconState(0);
	}
	
	public void FinishUsingPower()
	{
		// Swaps the UsingPower display for ActivePower once the use animation is over.
		UsingPower.SetActive(false);
		ActivePower.SetActive(true);
	}
	
	/// <summary>
	/// Both items are hidden while the hook is being set; EndSetTheHook restores only the ones not
	/// yet used, refreshed for the player's current items and Bucks.
	/// </summary>
	public void StartSetTheHook()
	{
		if(isTurnOn)
		{
			if(PowerItem.activeSelf)
				PowerItem.SetActive(false);
			
			if(QuickHookItem.activeSelf)
				QuickHookItem.SetActive(false);
			
		}
	}
	
	public void EndSetTheHook()
	{
		if(isTurnOn)
		{
			if(!isUsePower)
				PowerItem.SetActive(true);
			
			if(!isUseHook)
				QuickHookItem.SetActive(true);
			
			SetIconState(0);
			SetIconState(1);
		}
	}
}
