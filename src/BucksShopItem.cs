/*
 * Fills one shop entry's labels, sprites and buttons from a BucksShopData record, and turns a
 * click on its cash or bucks button into a purchase call. SetInfo must run before any click,
 * because it stores the product id, tab id, product name and effective price that OnClickBuy
 * sends. SetInfo picks the title by reward kind, then chooses the event, bonus or plain layout,
 * then the cash or bucks button by pay kind. For tab 1 it hands off to SetFirstEvent, which shows
 * the double-reward group only before the player's first charge.
 */
using UnityEngine;

public class BucksShopItem : MonoBehaviour {

    public UILabel labName;
    public UILabel labBonusValue;
    public UILabel labBonusPercentValue;
    public UILabel labBonusText;

    public UILabel labPriceCash;
    public UILabel labPriceBucks;
    public UILabel lab2XEventValue;

    public UILabel labEventOrgBonusPercentValue;
    public UILabel labEventBonusValue;
    public UILabel labEventPercentValue;
    public UILabel labOffEventBucksValue;

    public UILabel labTodayRemain;

    public UISprite sprIcon;

    public GameObject goBonusGrp;
    public GameObject goBonusInner;

    public GameObject go2XEventGrp;
    public GameObject goEventGrp;

    public GameObject goButtonBucks;
    public GameObject goButtonCash;

    public GameObject goOffEvent;
    public GameObject goNone2XEvent;

    public GameObject goHitCash;
    public GameObject goHitBucks;


    /// <summary>
    /// These values are cached by SetInfo for OnClickBuy, and they keep the previous record's
    /// values until SetInfo runs again.
    /// </summary>
    private string m_sName;
    private int m_iTabID;
    private int m_iProductID;
    /// <summary>
    /// This is the price sent on purchase: payAmount for cash items, and for bucks items
    /// eventPayAmount when that is above zero.
    /// </summary>
    private int m_iPrice;

    private int m_iGetAmount;



    public void SetInfo(BucksShopData data)
    {
        m_sName = data.productName;
        m_iTabID = data.tabID;
        m_iProductID = data.productID;
        m_iGetAmount = data.getAmount;

        // unit stays empty for reward kinds other than 0, 1 and 7, so the bonus texts below then
        // read "+N " with no unit.
        string getInfo = string.Empty;
        string unit = string.Empty;

        if (data.getSortID == 0)//코인
        {
            unit = RF2UI_Control.instance().m_UI_SystemFont.GetPlayerInfo(14);
            getInfo = data.getAmount.ToString() + " " + unit;
        }
        else if (data.getSortID == 1)//부력
        {
            unit = RF2UI_Control.instance().m_UI_SystemFont.GetPlayerInfo(13);
            getInfo = data.getAmount.ToString() + " " + unit;
        }
        else if (data.getSortID == 7)
        {
            unit = RF2UI_Control.instance().m_UI_SystemFont.GetPlayerInfo(15);
            getInfo = data.getAmount.ToString() + " " + unit;
        }

        else
        {
            // Reward kinds other than 0, 1 and 7 show the product name instead of an amount and
            // unit.
            getInfo = data.productName;
        }

        labName.text = getInfo;
        // The sprite name is built from the icon id, e.g. iconID 5 gives bshop_icon_5, and
        // MakePixelPerfect resizes the sprite to that image's native size.
        sprIcon.spriteName = "bshop_icon_" + data.iconID;
        sprIcon.MakePixelPerfect();

        // The event layout wins over the plain bonus. With bonusPercent 20, eventPercent 10,
        // bonusAmount 50 and eventAmount 30, it shows 20% as the original rate, 30% as the total
        // and +80 plus the unit.
        if (data.eventPercent > 0)
        {
            labEventOrgBonusPercentValue.text = data.bonusPercent.ToString() + "%";
            labEventPercentValue.text = (data.eventPercent + data.bonusPercent).ToString() + "%";
            labEventBonusValue.text = "+" + (data.eventAmount + data.bonusAmount).ToString() + " " + unit;

            goBonusGrp.SetActive(false);
            goEventGrp.SetActive(true);
        }
        else if (data.bonusPercent > 0)
        {
            labBonusValue.text = "+" + data.bonusAmount.ToString() + " " + unit;
            labBonusPercentValue.text = data.bonusPercent.ToString() + "%";
            labBonusText.text = RF2UI_Control.instance().m_UI_SystemFont.GetStore_Equip(28);

            goBonusInner.SetActive(true);
            goBonusGrp.SetActive(true);
            goEventGrp.SetActive(false);
        }
        else
        {
            // With neither an event nor a bonus, both groups are hidden.
            goBonusGrp.SetActive(false);
            goEventGrp.SetActive(false);
        }

        // A paySortID of -1 means cash and 1 means bucks. Any other value toggles neither button
        // and leaves m_iPrice as it was.
        if (data.paySortID == -1)
        {

            // The cash price lookup uses productID minus one, e.g. productID 3 reads entry 2.
            int tableID = data.productID - 1;
            labPriceCash.text = RechargePurchase.Instance.GetCashPrice(tableID);
            goButtonCash.SetActive(true);
            goButtonBucks.SetActive(false);
            // Only hit == 1 shows the marker on the active button; any other value hides it.
            if(data.hit == 1)
            {
                goHitCash.SetActive(true);
            }
            else
            {
                goHitCash.SetActive(false);
            }

            m_iPrice = data.payAmount;
        }
        else if (data.paySortID == 1)
        {
            labPriceBucks.text = data.payAmount.ToString();

            // A positive eventPayAmount becomes the charged price, e.g. payAmount 100 with
            // eventPayAmount 80 shows both numbers and stores 80.
            if (data.eventPayAmount > 0)
            {
                labOffEventBucksValue.text = data.eventPayAmount.ToString();
                goOffEvent.SetActive(true);
                m_iPrice = data.eventPayAmount;
            }
            else
            {
                goOffEvent.SetActive(false);
                m_iPrice = data.payAmount;
            }

            goButtonCash.SetActive(false);
            goButtonBucks.SetActive(true);

            if (data.hit == 1)
            {
                goHitBucks.SetActive(true);
            }
            else
            {
                goHitBucks.SetActive(false);
            }
        }

        // On tab 1 the double-reward line repeats getAmount with the same unit text as reward kind
        // 1, whatever this item's reward kind is.
        if (m_iTabID == 1)
        {
            lab2XEventValue.text = "+ " + m_iGetAmount.ToString() + " " + RF2UI_Control.instance().m_UI_SystemFont.GetPlayerInfo(13);
            SetFirstEvent();
        }
        else
        {
            goNone2XEvent.SetActive(true);
            go2XEventGrp.SetActive(false);
        }
    }

    public void SetFirstEvent()
    {
        // The double-reward group is shown only while ChargeCount is zero; after any charge, the
        // alternate object replaces it.
        if (Player.Instance().ChargeCount == 0)
        {
            goNone2XEvent.SetActive(false);
            go2XEventGrp.SetActive(true);
        }
        else
        {
            goNone2XEvent.SetActive(true);
            go2XEventGrp.SetActive(false);
        }
    }

    public void SetTodayRemain(int remainCount)
    {
        if(labTodayRemain != null)
        {
            labTodayRemain.gameObject.SetActive(false);
            return;
        }

        if (m_iTabID == 3 && labTodayRemain != null)
        {
            if (remainCount <= 0)
                remainCount = 0;

            string msg = RF2UI_Control.instance().m_UI_SystemFont.GetStore_Equip(29);

            msg = msg.Replace("#", remainCount.ToString());

            labTodayRemain.text = msg;

            if (remainCount == 0)
            {
                goButtonBucks.GetComponent<Collider>().enabled = false;
                goButtonCash.GetComponent<Collider>().enabled = false;

                goButtonBucks.GetComponent<UISprite>().alpha = 0.5f;
                goButtonCash.GetComponent<UISprite>().alpha = 0.5f;

            }
            else
            {
                goButtonBucks.GetComponent<Collider>().enabled = true;
                goButtonCash.GetComponent<Collider>().enabled = true;

                goButtonBucks.GetComponent<UISprite>().alpha = 1.0f;
                goButtonCash.GetComponent<UISprite>().alpha = 1.0f;
            }
        }
    }

    public void OnClickBuy(GameObject go)
    {
        // The clicked object's name selects the path, so the buttons must keep these exact names.
        // Any other name does nothing.
        switch (go.name)
        {
            case "220_btn_cash":
                // Cash purchases also pass the product name, which the bucks path does not.
                RF2UI_Control.instance().BuyBucks(m_iProductID, m_iTabID, m_iPrice, m_sName);
                break;

            case "220_btn_bucks":
                RechargePurchase.Instance.PurchaseItemByBucks(m_iProductID, m_iTabID, m_iPrice);
                break;
        }
    }
}
