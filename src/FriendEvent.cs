/*
 * Drives the friend side of the UI: a button bar, a friendship-points popup, an inbox panel with a
 * gift tab and a mail tab, and notification dots. The inbox panel is loaded from an asset bundle
 * on demand by ShowInBox_Panel. Its buttons are wired to send OnClick_Inbox_Panel back here, and
 * CheckBackKeyInBox destroys it again. Tab clicks clear the rows and send requests through
 * mRF2UI_Control.facebook_json. SetInbox and SetInbox_Mail_List build rows from that object's
 * result_Json_3005 and result_Json_4010. The counters m_iMailCount, m_iInviteCount and
 * m_iFMessageCount are shared by the Set*Count methods, and each of those methods reruns
 * SetDotInfo.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

public class FriendEvent : MonoBehaviour
{
    /// <summary>
    /// Owner UI controller that supplies facebook_json (requests and parsed results), the system
    /// font text table and popup_control.
    /// </summary>
    public RF2UI_Control mRF2UI_Control;

    public GameObject pref_InBox_Receive;
    public GameObject pref_InBox_Mail;
    public UIGrid grid_InBox_Receive;
    public UIGrid grid_InBox_Mail;
    public Transform m_Inbox_Grid_Transform;
    public Transform m_Inbox_Mail_Grid_Transform;

    public GameObject Friend_BTN_Panel;
    public GameObject[] Friend_Panel_Popup;
    public UILabel[] m_Friendship_Points;
    /// <summary>
    /// Gift rows built by SetInbox, kept so that initInboxList and the next SetInbox can destroy
    /// them; each slot is nulled after its row is destroyed.
    /// </summary>
    GameObject[] go_Inbox_list;
    /// <summary>
    /// Mail rows built by SetInbox_Mail_List, cleared the same way as the gift rows.
    /// </summary>
    GameObject[] go_Inbox_mail_list;

    public GameObject Inbox_Panel;
    public UILabel Inbox_Count;
    public UISlider Inbox_gauge_bar;
    public GameObject Inbox_Gift_Panel;
    public GameObject Inbox_Mail_Panel;
    /// <summary>
    /// Instance of the inbox prefab loaded by CreateInBoxPanel; null means no panel is built, and
    /// DestroyInBoxPanel resets it to null.
    /// </summary>
    GameObject TempInBox_frefab = null;
    /// <summary>
    /// Slots 3 and 4 are replaced by the gift and mail empty-list labels of each newly loaded inbox
    /// panel, so the array needs at least five entries.
    /// </summary>
    public GameObject[] Empty_Text;

    public GameObject go_dot_mail;
    public GameObject go_dot_album;
    public GameObject go_dot_friend;

    /// <summary>
    /// Counters combined by SetDotInfo: mail plus friend messages drive the mail dot, and invites
    /// drive the friend dot.
    /// </summary>
    int m_iMailCount;
    int m_iInviteCount;
    int m_iFMessageCount;

    /// <summary>
    /// Resets both the shown friendship points and the player's FriendPoint to 0 when the component
    /// starts.
    /// </summary>
    void Start()
    {
        SetFriendship_Point(0);
    }

    void CreateInBoxPanel()
    {
        // Builds only when no panel instance exists; a second call while the panel is alive
        // changes nothing.
        if (TempInBox_frefab == null)
        {
            // Loads a fresh instance and parents it under the Inbox_Panel_Point child of this
            // object's parent, then resets its local transform so it sits exactly on that point.
            TempInBox_frefab = AssetBundleMgr.LoadABPrefab("Assets/AB_Prefab/UI/", "Inbox_Panel");
            TempInBox_frefab.transform.parent = this.transform.parent.Find("Inbox_Panel_Point");
            TempInBox_frefab.transform.localPosition = Vector3.zero;
            TempInBox_frefab.transform.localRotation = Quaternion.identity;
            TempInBox_frefab.transform.localScale = Vector3.one;

            // The close button and both tab buttons send OnClick_Inbox_Panel to this object, which
            // dispatches on the clicked object's name.
            TempInBox_frefab.transform.Find("Base_page_grp").Find("181_xBtn").gameObject.GetComponent<UIButtonMessage>().target = this.gameObject;
            TempInBox_frefab.transform.Find("Base_page_grp").Find("181_xBtn").gameObject.GetComponent<UIButtonMessage>().functionName = "OnClick_Inbox_Panel";

            TempInBox_frefab.transform.Find("Base_page_grp").Find("185_0_Inbox_deActive").gameObject.GetComponent<UIButtonMessage>().target = this.gameObject;
            TempInBox_frefab.transform.Find("Base_page_grp").Find("185_0_Inbox_deActive").gameObject.GetComponent<UIButtonMessage>().functionName = "OnClick_Inbox_Panel";

            TempInBox_frefab.transform.Find("Base_page_grp").Find("185_1_Mail_deActive").gameObject.GetComponent<UIButtonMessage>().target = this.gameObject;
            TempInBox_frefab.transform.Find("Base_page_grp").Find("185_1_Mail_deActive").gameObject.GetComponent<UIButtonMessage>().functionName = "OnClick_Inbox_Panel";

            // Applies the current language to the panel's labels.
            TempInBox_frefab.GetComponent<InBox>().ChangeLange_InBox();

            // Overwrites the inspector references with parts of the new instance, so later methods
            // work on the loaded panel.
            Inbox_Panel = TempInBox_frefab;
            Inbox_Count = TempInBox_frefab.transform.Find("05_Inbox_page_grp").Find("190_0_Inbox_tab").gameObject.GetComponent<UILabel>();
            Inbox_gauge_bar = TempInBox_frefab.transform.Find("05_Inbox_page_grp").Find("250_gauge_frame").GetComponent<UISlider>();
            Inbox_Gift_Panel = TempInBox_frefab.transform.Find("05_Inbox_page_grp").gameObject;
            Inbox_Mail_Panel = TempInBox_frefab.transform.Find("06_Mail_page_grp").gameObject;

            grid_InBox_Receive = TempInBox_frefab.transform.Find("05_Inbox_page_grp").Find("Scroll View").Find("Grid").gameObject.GetComponent<UIGrid>();
            grid_InBox_Mail = TempInBox_frefab.transform.Find("06_Mail_page_grp").Find("2_ScrollGrp").Find("2_InnerWindow").Find("Scroll View").Find("Grid").gameObject.GetComponent<UIGrid>();

            m_Inbox_Grid_Transform = TempInBox_frefab.transform.Find("05_Inbox_page_grp").Find("Scroll View").Find("Grid");
            m_Inbox_Mail_Grid_Transform = TempInBox_frefab.transform.Find("06_Mail_page_grp").Find("2_ScrollGrp").Find("2_InnerWindow").Find("Scroll View").Find("Grid");

            TempInBox_frefab.transform.Find("Base_page_grp").Find("185_1_Mail_deActive").gameObject.GetComponent<UIButtonMessage>().target = this.gameObject;
            TempInBox_frefab.transform.Find("Base_page_grp").Find("185_1_Mail_deActive").gameObject.GetComponent<UIButtonMessage>().functionName = "OnClick_Inbox_Panel";

            Empty_Text[3] = TempInBox_frefab.transform.Find("05_Inbox_page_grp").Find("Empty_inbox_Label").gameObject;
            Empty_Text[4] = TempInBox_frefab.transform.Find("06_Mail_page_grp").Find("Empty_inbox_mail_Label").gameObject;

            // Receive-all also routes through OnClick_Inbox_Panel; it stays hidden until SetInbox
            // finds at least one gift.
            UIButtonMessage temp = Inbox_Gift_Panel.transform.Find("ReceiveAll").Find("181_ReceiveAll").gameObject.GetComponent<UIButtonMessage>();
            temp.target = this.gameObject;
            temp.functionName = "OnClick_Inbox_Panel";

            Inbox_Gift_Panel.transform.Find("ReceiveAll").gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Destroys the loaded inbox panel if there is one and clears TempInBox_frefab, so the next
    /// ShowInBox_Panel(true) loads a new instance.
    /// </summary>
    public void DestroyInBoxPanel()
    {
        if( TempInBox_frefab != null )
            Destroy(TempInBox_frefab);

        TempInBox_frefab = null;
    }

    //GPGS 콜백
    void OnConnectGPGS(bool success)
    {
        // Clears the launch flag whether or not the connection succeeded; the success value is not
        // read.
        SocialMgr.Instance.bLaunchGPGS = false;
    }

    public void OnClick_BTN_Panel(GameObject go)
    {
        // Dispatches on the clicked button's object name; names not listed are ignored.
        switch(go.name)
        {
            case "197_album_btn":
                {
                    RF2UI_Control.instance().OnClickBTN(go);
                }
                break;
            case "197_inbox_btn":
                {
                    ShowInBox_Panel(true);
                }
                break;
            case "197_heard_btn":
                {
                    // The friendship-points popup does not open while the shop inventory is
                    // active.
                    if (ShopInvenMgr.Instance.IsActive) 
                        return;

                    mRF2UI_Control.ShowFriendPointPopup();
                }
                break;
            case "197_friend_btn":
                {
                    Friend_Panel.Instance.OpenFriendPanel();
                }
                break;

            case "197_google_btn":
                {
                    SocialMgr.Instance.LoginCameCenter(false);
                }
                break;
            case "197_gamecenter_btn":
                {
                }
                break;

            case "197_ConnectAccount_btn":
                {
                    mRF2UI_Control.popup_control.ShowAccountMgrPopup();
                }
                break;
        }
    }

    public void OnClick_Friend_Panel(GameObject go)
    {
        // Dispatches on the clicked object's name; only popup 0 is shown or hidden here.
        switch(go.name)
        {
            case "202_gift_sprite":
                {
                    
                    Show_Friend_Panel_Popup(0, true);
                }
                break;
            case "450_xBtn":
                {
                    Show_Friend_Panel_Popup(0,false);

                    // Closing the gift popup during battle brings back the battle view group.
                    if (GameMain.Instance().CurrentScene == GameMain.SceneNum.Battle)
                        BattleUI.Instance().View_Grp.SetActive(true);
                }
                break;
            case "440_positive_btn":
                {
                    Show_Friend_Panel_Popup(0, false);
                }
                break;
            case "BTN_OFF_back":
                {

                }
                break;
            case "BTN_ON_back":
                {
                    // Asks for confirmation with general popup 59 shown as a yes/no dialog.
                    mRF2UI_Control.popup_control.ShowGeneralPopup(59, RF2UI_Popup_Control.PopupType.PB_YESNO);
                }
                break;
        }
    }

    /// <summary>
    /// Destroys every gift and mail row and nulls its slot, keeping the arrays themselves. Both
    /// empty-list labels are turned on only when a gift array exists; with no gift array they keep
    /// their current state.
    /// </summary>
    void initInboxList()
    {
        if( go_Inbox_list != null )
        {
            for( int i = 0 ; i < go_Inbox_list.Length ; i++ )
            {
                if( go_Inbox_list[i] != null )
                {
                    Destroy(go_Inbox_list[i]);
                    go_Inbox_list[i] = null;
                }
            }
            Empty_Text[3].SetActive(true);
            Empty_Text[4].SetActive(true);
        }


        if( go_Inbox_mail_list != null )
        {
            for( int i = 0 ; i < go_Inbox_mail_list.Length ; i++ )
            {
                if( go_Inbox_mail_list[i] != null )
                {
                    Destroy(go_Inbox_mail_list[i]);
                    go_Inbox_mail_list[i] = null;
                }
            }
        }
    }

    /// <summary>
    /// Closes the inbox for the back key or the close button. When the panel exists, it is hidden
    /// and cleared if visible, then destroyed either way. Returns true only when a visible panel
    /// was closed.
    /// </summary>
    public bool CheckBackKeyInBox()
    {
        bool isClosed = false;

        if (TempInBox_frefab != null)
        {
            if (Inbox_Panel.activeSelf)
            {
                ShowInBox_Panel(false);
                initInboxList();
                isClosed = true;
            }
            DestroyInBoxPanel();
        }

        return isClosed;

    }

    public void OnClick_Inbox_Panel(GameObject go)
    {
        // Handles every button wired to this method: panel buttons set up by CreateInBoxPanel and
        // row buttons created by SetInbox and SetInbox_Mail_List.
        switch (go.name)
        {
            case "181_xBtn":
                {
                    CheckBackKeyInBox();
                }
                break;
            case "BTN_Receive_back":
                {
                    // pIndex was written onto this row button by SetInbox from the gift's data, so
                    // it names the gift to claim.
                    long id = go.GetComponent<InboxPindex>().pIndex;
                    mRF2UI_Control.facebook_json.Friend_GetGift(id);
                }
                break;
            case "185_0_Inbox_deActive":
                {
                    // Old rows are destroyed before the tab switch and the server request, so the
                    // tab shows no stale rows while it waits.
                    initInboxList();
                    Inbox_Gift_Panel.SetActive(true);
                    Inbox_Mail_Panel.SetActive(false);
                    mRF2UI_Control.facebook_json.Friend_MyGift_List();
                }
                break;
            case "185_1_Mail_deActive":
                {
                    initInboxList();
                    Inbox_Gift_Panel.SetActive(false);
                    Inbox_Mail_Panel.SetActive(true);
                    mRF2UI_Control.facebook_json.GetMailList();
                }
                break;
            case "BTN_Receive_back_mail":
                {
                    // Disabling the collider stops further clicks on this row, so the same mail
                    // cannot be claimed twice from it.
                    go.GetComponent<Collider>().enabled = false;
                    // Mail index and reward are read from the row's InboxPindex component and
                    // passed to the claim request.
                    long id = go.GetComponent<InboxPindex>().pIndex;
                    int r_Type = go.GetComponent<InboxPindex>().rewardItemType;
                    int r_Amount = go.GetComponent<InboxPindex>().rewardItemAmount;
                    mRF2UI_Control.facebook_json.GetInboxMail( id, r_Type, r_Amount );
                }
                break;
            case "181_ReceiveAll":
                {

                    mRF2UI_Control.facebook_json.Friend_GetGiftAll();
                }
                break;
        }
    }

    /// <summary>
    /// Closes the friend panel when its main window is active, and returns whether it did.
    /// </summary>
    public bool CheckBackKeyFriendPanel()
    {
        bool isClosed = false;

        if (NGUITools.GetActive(Friend_Panel.Instance.mainWindow))
        {
            Friend_Panel.Instance.CloseFriendPanel();
            isClosed = true;
        }

        return isClosed;
    }

    /// <summary>
    /// Shows the value in the first label, stores it as the player's FriendPoint, and refreshes red
    /// dots with the current UTC time in milliseconds.
    /// </summary>
    public void SetFriendship_Point(int fPoint )
    {
        m_Friendship_Points[0].text = fPoint.ToString();
        var _player = Player.Instance();
        _player.FriendPoint = fPoint;
        ReddotManager.Instance.SetRedDot(GotchaUI.UtcNowMilliseconds);
    }

    /// <summary>
    /// Loads a friend's profile picture into go's UITexture. Pictures are cached in FriendID under
    /// f_ plus the numeric id, or under g_ plus the string id when socialType is 2. A cached
    /// picture is shown at once. Otherwise it is downloaded, cached, and shown after a 3 second
    /// wait. On a request error the picture is left unchanged.
    /// </summary>
    IEnumerator GetTexture_FacebookFriend(long longId, string longId2, int socialType, GameObject go)
    {
        string socialID = string.Empty;
        if (socialType != 2)
        {
            socialID = "f_" + longId;

            Texture2D tex = FriendID.GetFriendPics(socialID);

            if (tex == null)
            {
                string url = "https://graph.facebook.com/" + longId + "/picture";

                // The request is disposed when the block ends, after its texture has been cached
                // and assigned.
                using (WWW www = new WWW(url))
                {
                    yield return www;
                    if (www.error.IsNullOrEmpty())
                    {
                        FriendID.AddFriendPics(socialID, www.texture);
                        yield return new WaitForSeconds(3f);
                        // The row may be destroyed during the wait when SetInbox rebuilds the
                        // list; Unity's null check on go covers that case.
                        if (go != null)
                            go.GetComponent<UITexture>().mainTexture = www.texture;
                    }
                }
            }
            else
            {
                if (go != null)
                    go.GetComponent<UITexture>().mainTexture = tex;
            }
        }
        else if (socialType == 2)
        {
            socialID = "g_" + longId2;
            Texture2D tex = FriendID.GetFriendPics(socialID);

            // Google profiles take two requests: the profile JSON supplies the image URL, then the
            // image itself is fetched.
            if (tex == null)
            {
                string r = "https://www.googleapis.com/plus/v1/people/";
                string r1 = "?fields=image&key=YOUR_GOOGLE_API_KEY";
                string url = r + longId2 + r1;
                string pUrl = null;
                using (WWW www = new WWW(url))
                {
                    yield return www;
                    if (www.error.IsNullOrEmpty())
                    {
                        Result_GoogleProfile result = JsonFx.Json.JsonReader.Deserialize<Result_GoogleProfile>(www.text);
                        pUrl = result.image.url;
                    }
                }

                // pUrl stays null when the first request fails, so no image request is made.
                if (pUrl != null)
                {
                    using (WWW www = new WWW(pUrl))
                    {
                        yield return www;
                        if (www.error.IsNullOrEmpty())
                        {
                            FriendID.AddFriendPics(socialID, www.texture);
                            yield return new WaitForSeconds(3f);

                            if (go != null)
                                go.GetComponent<UITexture>().mainTexture = www.texture;
                        }
                    }
                }
            }
            else
            {
                if (go != null)
                    go.GetComponent<UITexture>().mainTexture = tex;
            }
        }
    }


    /// <summary>
    /// Hides friendship-points popup 0 if it is showing, and returns whether it did.
    /// </summary>
    public bool CheckBackKeyFriendshipPoints_Popup()
    {
        bool isClosed = false;

        if (Friend_Panel_Popup[0].activeSelf)
        {
            Show_Friend_Panel_Popup(0, false);
            isClosed = true;
        }

        return isClosed;
    }

    /// <summary>
    /// Only kind 0 is handled; any other kind does nothing.
    /// </summary>
    void Show_Friend_Panel_Popup(int kind , bool bShow )
    {

        if (kind == 0 )
        {
            Friend_Panel_Popup[kind].SetActive(bShow);
        }
    }
    
    /// <summary>
    /// Showing builds the panel if needed, clears old rows, opens on the mail tab and sends request
    /// 4010 through facebook_json; SetInbox_Mail_List reads its rows from
    /// facebook_json.result_Json_4010. Hiding only deactivates the panel and keeps it loaded.
    /// </summary>
    public void ShowInBox_Panel( bool bShow )
    {
        if( bShow == true )
        {
            CreateInBoxPanel();
            Inbox_Panel.SetActive(true);
            initInboxList();
            Inbox_Gift_Panel.SetActive(false);
            Inbox_Mail_Panel.SetActive(true);

            mRF2UI_Control.facebook_json.SetJsonData(4010, true, null);
            
        }
        else
        {
            Inbox_Panel.SetActive(bShow);
        }
    }

    /// <summary>
    /// Rebuilds the mail tab from the first listCount entries of result_Json_4010.mailList, so
    /// listCount must not exceed that list's length.
    /// </summary>
    public void SetInbox_Mail_List( int listCount )
    {
		// The mail count and its dot are updated even when the panel is not built and the method
		// returns early below.
		SetMailCount (listCount);
        if (!go_Inbox_mail_list.IsNullOrEmpty())
        {
            for (int i = 0; i < go_Inbox_mail_list.Length; i++)
            {
                if (go_Inbox_mail_list[i] != null)
                {
                    Destroy(go_Inbox_mail_list[i]);
                    go_Inbox_mail_list[i] = null;
                }
            }
        }

        // No grid means the inbox panel is not loaded, so there is nothing to draw into.
        if (m_Inbox_Mail_Grid_Transform == null) return;

        // Also destroys grid children not tracked in go_Inbox_mail_list. Destroy takes effect at
        // frame end, so childCount and the indices stay stable during the loop.
        if (m_Inbox_Mail_Grid_Transform.childCount > 0)
        {
            for (int i = 0; i < m_Inbox_Mail_Grid_Transform.childCount; i++)
            {
                Destroy(m_Inbox_Mail_Grid_Transform.GetChild(i).gameObject);
            }
        }

        Empty_Text[4].SetActive(listCount==0);
        if (listCount > 0)
        {
            Vector3 width_Moveing = Vector3.zero;
            go_Inbox_mail_list = null;
            // The grid is repositioned before any new rows exist; the loop below sets each row's
            // position itself.
            grid_InBox_Mail.Reposition();
            go_Inbox_mail_list = new GameObject[listCount];
            for (int i = 0; i < listCount; i++)
            {
                GameObject go_Tmep_withdraw_item = null;
                go_Tmep_withdraw_item = (GameObject)Instantiate(pref_InBox_Mail);
                // Each row name ends with its mail index.
                go_Tmep_withdraw_item.name = pref_InBox_Mail.name + mRF2UI_Control.facebook_json.result_Json_4010.mailList[i].mailIndex;
                go_Tmep_withdraw_item.transform.parent = m_Inbox_Mail_Grid_Transform;
                go_Tmep_withdraw_item.transform.localPosition = Vector3.zero;
                go_Tmep_withdraw_item.transform.localEulerAngles = Vector3.zero;
                go_Tmep_withdraw_item.transform.localScale = Vector3.one;
                MailItem item = go_Tmep_withdraw_item.GetComponent<MailItem>();
                item.SetMessageType(mRF2UI_Control.facebook_json.result_Json_4010.mailList[i].messageType);
                item.SetReward(mRF2UI_Control.facebook_json.result_Json_4010.mailList[i].rewardItemType,
                mRF2UI_Control.facebook_json.result_Json_4010.mailList[i].rewardItemAmount);
                item.SetExpireTime(mRF2UI_Control.facebook_json.result_Json_4010.mailList[i].expTime);
                item.SetPindex(mRF2UI_Control.facebook_json.result_Json_4010.mailList[i].mailIndex);
                item.SetButtonTarget(this.gameObject, "OnClick_Inbox_Panel");

                // Stacks rows downward one cell apart: with cellHeight 100, row 0 sits at y 0 and
                // row 2 at y -200.
                width_Moveing.y = -i * grid_InBox_Mail.cellHeight;
                go_Tmep_withdraw_item.transform.localPosition = width_Moveing;
                go_Inbox_mail_list[i] = go_Tmep_withdraw_item;
            }

            // Springs the scroll view back to its fixed start offset with strength 13.
            SpringPanel.Begin(m_Inbox_Mail_Grid_Transform.parent.gameObject, new Vector3(0f, 314f, 0f), 13f);
        }
    }

    /// <summary>
    /// Rebuilds the gift tab from result_Json_3005, sorting its entries by pIndex and creating one
    /// row per entry. The gift count is fed into the friend-message counter that drives the mail
    /// dot.
    /// </summary>
    public void SetInbox()
    {
        if( go_Inbox_list != null )
        {
            for( int i = 0 ; i < go_Inbox_list.Length ; i++ )
            {
                if( go_Inbox_list[i] != null )
                {
                    Destroy(go_Inbox_list[i]);
                    go_Inbox_list[i] = null;
                }
            }
            Empty_Text[3].SetActive(true);
            Empty_Text[4].SetActive(true);
        }


        // A missing result, or one whose ret is not 1, shows a zero count, hides receive-all and
        // clears the friend-message count.
        if( mRF2UI_Control.facebook_json.result_Json_3005 == null || mRF2UI_Control.facebook_json.result_Json_3005.ret != 1 )
        {
            //널일 경우 0/50으로 고정된 상태여야 함.
            string inboxText = mRF2UI_Control.m_UI_SystemFont.GetInBox( RF2_SystemFont.InBox.IN_BOX_3 );
            // The # placeholder in the IN_BOX_3 text is replaced by the count, which is 0 here.
            inboxText = inboxText.Replace( "#" , "0" );
            Inbox_Count.text = inboxText;
            if (null != mRF2UI_Control.facebook_json.result_Json_3005)
            {
                // The gauge shows getCount out of 50; for example, 25 gives 0.5.
                Inbox_gauge_bar.value = mRF2UI_Control.facebook_json.result_Json_3005.getCount / 50f;
            }
            SetFriendMessageCount(0);

            Inbox_Gift_Panel.transform.Find("ReceiveAll").gameObject.SetActive(false);

            return;
        }

        //데이타가 널이 아닐경우, 일단 3005에서 가져와야 함.
        if( mRF2UI_Control.facebook_json.result_Json_3005.GetData != null )
        {
            // When GetData is null nothing in this block runs, and counts and labels keep their
            // values.
            int getDataCount = mRF2UI_Control.facebook_json.result_Json_3005.GetData.Length;
            SetFriendMessageCount(getDataCount);
            string inboxText = mRF2UI_Control.m_UI_SystemFont.GetInBox( RF2_SystemFont.InBox.IN_BOX_3 );
            // With 3 gifts, the # in IN_BOX_3 becomes 3.
            inboxText = inboxText.Replace( "#" , getDataCount.ToString() );
            Inbox_Count.text = inboxText;
            Inbox_gauge_bar.value = mRF2UI_Control.facebook_json.result_Json_3005.getCount / 50f;

            if( getDataCount > 0 )
            {
                Empty_Text[3].SetActive(false);

                //정렬. ( pIndex 오름차순 으로 정렬하기. )
                for( int i = 0 ; i < getDataCount - 1 ; i++ )
                {
                    // Exchange sort ascending by pIndex, done in place on the shared result array,
                    // so later readers of GetData also see the sorted order; for example, 7, 3, 5
                    // becomes 3, 5, 7.
                    for( int j = i + 1 ; j < getDataCount ; j++ )
                    {
                        if( mRF2UI_Control.facebook_json.result_Json_3005.GetData[i].pIndex > mRF2UI_Control.facebook_json.result_Json_3005.GetData[j].pIndex )
                        {
                            Result_3005.Result_3005_Data temp;
                            temp = mRF2UI_Control.facebook_json.result_Json_3005.GetData[i];
                            mRF2UI_Control.facebook_json.result_Json_3005.GetData[i] = mRF2UI_Control.facebook_json.result_Json_3005.GetData[j];
                            mRF2UI_Control.facebook_json.result_Json_3005.GetData[j] = temp;
                        }
                    }
                }
                Vector3 width_Moveing = Vector3.zero;
                go_Inbox_list = null;
                // The grid is repositioned while empty; each row's position is set by hand in the
                // loop.
                grid_InBox_Receive.Reposition();
                go_Inbox_list = new GameObject[getDataCount];
                for( int i = 0 ; i < getDataCount ; i++ )
                {
                    GameObject go_Tmep_withdraw_item = null;
                    go_Tmep_withdraw_item = (GameObject)Instantiate( pref_InBox_Receive );
                    // Row names use the sorted position, not the gift's pIndex.
                    go_Tmep_withdraw_item.name = pref_InBox_Receive.name + i;
                    go_Tmep_withdraw_item.transform.parent = m_Inbox_Grid_Transform;
                    go_Tmep_withdraw_item.transform.localPosition = Vector3.zero;
                    go_Tmep_withdraw_item.transform.localEulerAngles = Vector3.zero;
                    go_Tmep_withdraw_item.transform.localScale = Vector3.one;

                    // The level label shows IN_BOX_2 with its "# " placeholder removed.
                    go_Tmep_withdraw_item.transform.Find("220_LV_Label").gameObject.GetComponent<UILabel>().text = mRF2UI_Control.m_UI_SystemFont.GetInBox( RF2_SystemFont.InBox.IN_BOX_2 ).Replace( "# " , string.Empty );
                    go_Tmep_withdraw_item.transform.Find("220_Name_Label").gameObject.GetComponent<UILabel>().text = mRF2UI_Control.facebook_json.result_Json_3005.GetData[i].sender;

                    // Text for the time remaining until the gift's endTime.
                    string time_string = GlobalData.Instance().GetRemainTime( mRF2UI_Control.facebook_json.result_Json_3005.GetData[i].endTime );
                    go_Tmep_withdraw_item.transform.Find("220_XP_Label").gameObject.GetComponent<UILabel>().text = time_string;

                    long socialID = mRF2UI_Control.facebook_json.result_Json_3005.GetData[i].socialID;
                    string socialID2 = mRF2UI_Control.facebook_json.result_Json_3005.GetData[i].socialID2;
                    int socialType = mRF2UI_Control.facebook_json.result_Json_3005.GetData[i].socialType;

                    // The picture loads asynchronously and may arrive after the row is gone; the
                    // coroutine checks for a destroyed target.
                    StartCoroutine(GetTexture_FacebookFriend(socialID, socialID2, socialType, go_Tmep_withdraw_item.transform.Find("225_friend_picture").gameObject));

                    go_Tmep_withdraw_item.transform.Find("BTN_Receive_back").gameObject.GetComponent<UIButtonMessage>().target = this.gameObject;
                    go_Tmep_withdraw_item.transform.Find("BTN_Receive_back").gameObject.GetComponent<UIButtonMessage>().functionName = "OnClick_Inbox_Panel";
                    // The claim button carries the gift's pIndex for OnClick_Inbox_Panel.
                    go_Tmep_withdraw_item.transform.Find("BTN_Receive_back").gameObject.GetComponent<InboxPindex>().pIndex = mRF2UI_Control.facebook_json.result_Json_3005.GetData[i].pIndex;

                    width_Moveing.y = -i * grid_InBox_Receive.cellHeight;
                    go_Tmep_withdraw_item.transform.localPosition = width_Moveing;
                    // Only the first 15 rows (indices 0 to 14) start active; later rows are built
                    // but hidden.
                    if( i > 14 )
                    {
                        go_Tmep_withdraw_item.SetActive(false);
                    }
                    go_Inbox_list[i] = go_Tmep_withdraw_item;
                }

                SpringPanel.Begin(m_Inbox_Grid_Transform.parent.gameObject, new Vector3(0f, 298f, 0f), 13f);

                // Receive-all is offered only when at least one gift exists.
                Inbox_Gift_Panel.transform.Find("ReceiveAll").gameObject.SetActive(true);
            }
            else
            {
                Empty_Text[3].SetActive(true);
                Inbox_Gift_Panel.transform.Find("ReceiveAll").gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Shows the mail dot when mail plus friend-message counts exceed 0, for example 0 mails and 2
    /// messages. The friend dot follows the invite count alone.
    /// </summary>
    public void SetDotInfo()
    {
        int mailCount = 0;
        int inviteCount = 0;
        mailCount = m_iMailCount + m_iFMessageCount;
        inviteCount = m_iInviteCount;
        if (mailCount > 0)
        {
            go_dot_mail.SetActive(true);
        }
        else
        {
            go_dot_mail.SetActive(false);
        }
        if (inviteCount > 0)
        {
            go_dot_friend.SetActive(true);
        }
        else
        {
            go_dot_friend.SetActive(false);
        }
    }

    /// <summary>
    /// Sets all three counters before a single dot refresh.
    /// </summary>
    public void SetMessageCount(int mailCount, int finviteCount, int fMessageCount)
    {
        m_iMailCount = mailCount;
        m_iInviteCount = finviteCount;
        m_iFMessageCount = fMessageCount;

        SetDotInfo();
    }

    /// <summary>
    /// Each single-counter setter replaces its counter and reruns SetDotInfo.
    /// </summary>
    public void SetMailCount(int count)
    {
        m_iMailCount = count;
        SetDotInfo();
    }

    public void SetInviteCount(int count)
    {
        m_iInviteCount = count;
        SetDotInfo();
    }

    public void SetFriendMessageCount(int count)
    {
		m_iFMessageCount = count;
        SetDotInfo();
    }

    /// <summary>
    /// The album dot follows the flag directly and is not part of SetDotInfo.
    /// </summary>
    public void SetAlbumQuestDot(bool isEnd)
    {
        go_dot_album.SetActive(isEnd);
    }
}
