/*
 * Drives a friends window with three tabs: game friends, add-friend and invite. Opening it resets
 * all cached lists and checks the Kakao login state. It then moves through numbered server
 * requests whose results come back through SetFriendList, with one branch per request number. The
 * game-friend path fetches battle data for each friend in turn, one request at a time, before it
 * builds the list. The add-friend path builds a Kakao list that leaves out existing friends, loads
 * a recommended list and loads incoming requests. The invite path asks for invited users and hands
 * them to KakaoManager. Tab buttons are toggled by hand on each path, so each path sets the full
 * set of tab objects itself.
 */
using System.Collections.Generic;
using JsonFx.Json;
using UnityEngine;

public class Friend_Panel : MonoBehaviour
{
    /// <summary>
    /// Sub-tabs inside the add-friend tab. KakaoTab is chosen only when the player is logged in to
    /// Kakao.
    /// </summary>
    private enum ADDFRIENDTAB_INDEX
    {
        KakaoTab,
        RecommandTab
    }

    /// <summary>
    /// Top-level tabs. Their order matches the friendTabs array: index 0 is the game list, 1 the
    /// invite view and 2 the add-friend view.
    /// </summary>
    private enum FRIENDTAB_INDEX
    {
        GameFriendTab,
        KakaoFriendTab,
        AddFriendTab
    }

    /// <summary>
    /// Localized labels filled by ChangeLange_Friend_Panel. Several index pairs get the same
    /// string, so the array must hold at least 31 entries.
    /// </summary>
    public UILabel[] UI_FontText;

    /// <summary>
    /// Tab content roots, switched so that exactly one is active on each path.
    /// </summary>
    public GameObject[] friendTabs;

    public GameObject friendList;

    public FriendID myInfo;

    /// <summary>
    /// Fixed slots for recommended users. Only the first recommandListItems.Length entries of the
    /// recommend list are shown.
    /// </summary>
    public FriendID[] recommandListItems;

    public GameObject mainWindow;

    public UILabel pageInfo;

    public GameObject friendTabDeactive;

    public GameObject kakaoFriendTapDeactive;

    public GameObject addFriendTabDeactive;

    public GameObject inviteFriendTapDeactive;

    public GameObject friendListRoot;

    public GameObject needFacebookLogin;

    public GameObject noFriend;

    public GameObject noRequest;

    public UIGrid recommandGrid;

    public UIGrid addRequestGrid;

    public GameObject addRequestPrefab;

    /// <summary>
    /// Every label here shows the same "count / 50" text.
    /// </summary>
    public UILabel[] friendCount;

    /// <summary>
    /// Every label here shows the player's current friend point total.
    /// </summary>
    public UILabel[] presentPoint;

    public UIInput findFriendName;

    public Color friendListColor;

    public Color myInfoColor;

    public GameObject facebookEvent;

    public UIDraggablePanel2 friendDraggablePanel;

    public GameObject friendDragScrollBar;

    public UIDraggablePanel2 inviteDraggablePanel;

    public GameObject inviteDragScrollBar;

    public UILabel labInviteMsg;

    public GameObject goLoadingInvite;

    public UILabel labRemainInviteCount;

    public RecommandGrp recommandGrp;

    /// <summary>
    /// Kakao login state cached when the panel opens. It decides whether the invite tab button is
    /// shown on later tab switches.
    /// </summary>
    private bool m_bLosginKakao;

    /// <summary>
    /// Type value sent with each battle-data request. SetFriendBattleData resets it to 0.
    /// </summary>
    private int m_bIsFriendBattleResultType;

    private FRIENDTAB_INDEX currentTab;

    private ADDFRIENDTAB_INDEX currentAddFriendTab;

    /// <summary>
    /// Friend count without the player's own row, as last passed to SetGameFriendCount.
    /// </summary>
    private int currentFriendCount;

    /// <summary>
    /// When set, opening the game tab fetches the list from the server again instead of using
    /// friendListPacket. OpenGameFriendTab clears it after one use.
    /// </summary>
    [HideInInspector]
    public bool bResetGameFriend;

    [HideInInspector]
    public bool bResetKakaoFriend;

    /// <summary>
    /// Game friend list, sorted by SortByLv. It includes the player's own entry, which is why
    /// counts subtract one.
    /// </summary>
    [HideInInspector]
    public Result_3002 friendListPacket;

    /// <summary>
    /// Raw Kakao friend list. SetFriendList(3001) filters it into kakaokListPacket.
    /// </summary>
    [HideInInspector]
    public Result_3002 kakaokFriendList;

    /// <summary>
    /// Kakao friends who are neither the player nor already game friends. It is built by
    /// SetFriendList(3001), and null means it has not been built since the last ClearList.
    /// </summary>
    [HideInInspector]
    public Result_3002 kakaokListPacket;

    /// <summary>
    /// Recommended users. Null means the 3007 request has to run again; searching and refreshing
    /// set it back to null.
    /// </summary>
    [HideInInspector]
    public Result_3002 recommandListPacket;

    /// <summary>
    /// Incoming friend requests. Null, not an empty list, is what shows the noRequest object.
    /// </summary>
    [HideInInspector]
    public Result_3002 requestListPacket;

    /// <summary>
    /// Cursor into friendListPacket for the sequential battle-data fetch. It is only valid while
    /// that chain is running.
    /// </summary>
    private int m_iGetBattleDataIndex;

    /// <summary>
    /// Battle index and user index for the next 7414 request. SetIndexFriendBattle sets them and
    /// GetPacket_7414 reads them.
    /// </summary>
    private long m_lCheckFBattleIndex;

    private int m_iCheckFUserIndex;

    /// <summary>
    /// Last instance that ran Awake. Another Friend_Panel would replace it.
    /// </summary>
    public static Friend_Panel Instance
    {
        get;
        private set;
    }

    /// <summary>
    /// Nickname used by the 3007 request. The value "0" is set before every non-search 3007
    /// request.
    /// </summary>
    public string FIND_NICKNAME
    {
        get;
        set;
    }

    public int ADDREQUEST_USERINDEX
    {
        get;
        set;
    }

    /// <summary>
    /// Hides the window until the game list is ready, and shows facebookEvent only when the server
    /// flag is non-zero. It also loads the row templates for the three scrolling lists from the
    /// same asset bundle path.
    /// </summary>
    private void Awake()
    {
        Instance = this;
        mainWindow.SetActive(value: false);
        facebookEvent.SetActive(GlobalData.Instance().ServerFBStateAD != 0);
        friendDraggablePanel.TemplatePrefab = AssetBundleMgr.LoadAsset<GameObject>("Assets/AB_Prefab/prefabs/", "FishingFriendItem");
        inviteDraggablePanel.TemplatePrefab = AssetBundleMgr.LoadAsset<GameObject>("Assets/AB_Prefab/prefabs/", "InviteFriend_item");
        recommandGrp.draggablePanel.TemplatePrefab = AssetBundleMgr.LoadAsset<GameObject>("Assets/AB_Prefab/prefabs/", "Recommend_item");
    }

    /// <summary>
    /// Empties and nulls each cached packet, so the null checks elsewhere fetch fresh data. It then
    /// destroys the spawned rows under all three scroll panels.
    /// </summary>
    private void ClearList()
    {
        if (friendListPacket != null)
        {
            friendListPacket.GetData.Clear();
            friendListPacket = null;
        }
        if (kakaokFriendList != null)
        {
            kakaokFriendList.GetData.Clear();
            kakaokFriendList = null;
        }
        if (kakaokListPacket != null)
        {
            kakaokListPacket.GetData.Clear();
            kakaokListPacket = null;
        }
        if (recommandListPacket != null)
        {
            recommandListPacket.GetData.Clear();
            recommandListPacket = null;
        }
        if (requestListPacket != null)
        {
            requestListPacket.GetData.Clear();
            requestListPacket = null;
        }
        GotchaResultUI.ClearChild(friendDraggablePanel.transform);
        GotchaResultUI.ClearChild(inviteDraggablePanel.transform);
        GotchaResultUI.ClearChild(recommandGrp.draggablePanel.transform);
    }

    /// <summary>
    /// Entry point. Both reset flags are raised first so the game tab fetches from the server. If
    /// the player is logged in to Kakao, the Kakao friend list is fetched first and OnFriendList
    /// opens the game tab afterwards. Otherwise the game tab opens at once.
    /// </summary>
    public void OpenFriendPanel()
    {
        bResetGameFriend = true;
        bResetKakaoFriend = true;
        ClearList();
        m_bLosginKakao = MonoSingleton<KakaoManager>.Instance.IsPlayerLoginKakao();
        if (m_bLosginKakao)
        {
            inviteFriendTapDeactive.SetActive(value: true);
            MonoSingleton<KakaoManager>.Instance.FriendsList(OnFriendList);
        }
        else
        {
            inviteFriendTapDeactive.SetActive(value: false);
            OpenGameFriendTab();
        }
    }

    public void OnFriendList()
    {
        OpenGameFriendTab();
    }

    public void CloseFriendPanel()
    {
        // Hides the window, the own-info row and every recommended slot, then drops all cached
        // data through ClearList.
        mainWindow.SetActive(value: false);
        myInfo.gameObject.SetActive(value: false);
        for (int i = 0; i < recommandListItems.Length; i++)
        {
            recommandListItems[i].gameObject.SetActive(value: false);
        }
        ClearList();
    }

    /// <summary>
    /// Linear search over the game list. friendListPacket must be non-null when this is called.
    /// </summary>
    public bool IsGameFriend(int userindex)
    {
        for (int i = 0; i < friendListPacket.GetData.Count; i++)
        {
            if (friendListPacket.GetData[i].userIndex == userindex)
            {
                return true;
            }
        }
        return false;
    }

    public void ResetPresentPoint()
    {
        string text = Player.Instance().FriendPoint.ToString();
        for (int i = 0; i < presentPoint.Length; i++)
        {
            presentPoint[i].text = text;
        }
    }

    /// <summary>
    /// The own-info row stays hidden until NextFriendBattleData has set its data.
    /// </summary>
    private void OpenGameFriendTab()
    {
        currentTab = FRIENDTAB_INDEX.GameFriendTab;
        needFacebookLogin.SetActive(value: false);
        myInfo.gameObject.SetActive(value: false);
        ResetPresentPoint();
        // On the first open after a reset, a fresh friend list is requested from the server. After
        // that, the cached friendListPacket is rebuilt through the 3002 branch, which needs that
        // packet to be non-null.
        if (bResetGameFriend)
        {
            bResetGameFriend = false;
            RF2UI_Control.instance().facebook_json.RequestFriendList(false, true);
        }
        else
        {
            SetFriendList(3002);
        }
    }

    /// <summary>
    /// Only the game and Kakao tabs change the header text; the add-friend tab leaves it as it was.
    /// The send-all button state is refreshed in every case.
    /// </summary>
    private void SetPageInfo()
    {
        switch (currentTab)
        {
            case FRIENDTAB_INDEX.GameFriendTab:
                pageInfo.text = RF2UI_Control.instance().m_UI_SystemFont.GetFriend_FishingFriends(0);
                break;
            case FRIENDTAB_INDEX.KakaoFriendTab:
                pageInfo.text = RF2UI_Control.instance().m_UI_SystemFont.GetFriend_FacebookFriends(0);
                break;
        }
        CheckSendAllPresent();
    }

    /// <summary>
    /// The Kakao sub-tab is chosen when logged in to Kakao. Then the first missing step is
    /// requested: the Kakao list (3001) if it is missing, else the recommend list (3007) if it is
    /// missing, else the 3011 request that leads to drawing.
    /// </summary>
    private void OpenAddFriendTab()
    {
        bool flag = MonoSingleton<KakaoManager>.Instance.IsPlayerLoginKakao();
        currentTab = FRIENDTAB_INDEX.AddFriendTab;
        if (flag)
        {
            currentAddFriendTab = ADDFRIENDTAB_INDEX.KakaoTab;
        }
        else
        {
            currentAddFriendTab = ADDFRIENDTAB_INDEX.RecommandTab;
        }
        // When logged in with a Kakao list already built, control falls to the recommend checks.
        // So a cached Kakao list still leads to either a 3007 or a 3011 request.
        if (flag && kakaokListPacket == null)
        {
            RF2UI_Control.instance().facebook_json.SetJsonData(3001);
        }
        else if (recommandListPacket == null)
        {
            FIND_NICKNAME = "0";
            RF2UI_Control.instance().facebook_json.SetJsonData(3007);
        }
        else
        {
            RF2UI_Control.instance().facebook_json.SetJsonData(3011);
        }
    }

    /// <summary>
    /// Comparison for List.Sort that puts higher levels first and breaks ties by higher totalExp.
    /// Example: levels 12 and 10 give 12 - 10 = 2 when data1 is level 10, so the level-10 entry
    /// sorts after the level-12 one.
    /// </summary>
    private int SortByLv(Result_3002.Result_3002_Data data1, Result_3002.Result_3002_Data data2)
    {
        int num = data2.userLv - data1.userLv;
        if (num == 0)
        {
            int result = data2.totalExp - data1.totalExp;
            return result;
        }
        return num;
    }

    /// <summary>
    /// The cap of 50 is fixed text here. For example, count 7 shows "7 / 50".
    /// </summary>
    public void SetGameFriendCount(int count)
    {
        currentFriendCount = count;
        string text = count + " / 50";
        for (int i = 0; i < friendCount.Length; i++)
        {
            friendCount[i].text = text;
        }
    }

    /// <summary>
    /// Row binder that receives a Transform. It matches the UIListItem overload below, and the rank
    /// shown is index + 1.
    /// </summary>
    public void GameFriendListChanged(Transform item, int index)
    {
        FriendID component = item.GetComponent<FriendID>();
        Result_3002.Result_3002_Data data;
        // An index past the end of the list gets a random existing entry. The list must hold at
        // least one entry, or Random.Range(0, 0) returns 0 and indexing fails.
        if (index < friendListPacket.GetData.Count)
        {
            data = friendListPacket.GetData[index];
        }
        else
        {
            data = friendListPacket.GetData[UnityEngine.Random.Range(0, friendListPacket.GetData.Count)];
        }
        component.friendType = Friend_Type.GameFriend;
        component.SetFriendData(data, index + 1);
        // The player's own row gets myInfoColor so it stands out within the ranked list.
        if (data.userIndex == GlobalData.Instance().UserIndexID)
        {
            component.gameObject.GetComponent<UISprite>().color = myInfoColor;
        }
        else
        {
            component.gameObject.GetComponent<UISprite>().color = friendListColor;
        }
    }

    /// <summary>
    /// Row binder passed to friendDraggablePanel.Init. It is called for each visible row with that
    /// row's index into friendListPacket.
    /// </summary>
    private void GameFriendListChanged(UIListItem item, int index)
    {
        FriendID component = item.Target.GetComponent<FriendID>();
        Result_3002.Result_3002_Data data;
        if (index < friendListPacket.GetData.Count)
        {
            data = friendListPacket.GetData[index];
        }
        else
        {
            data = friendListPacket.GetData[UnityEngine.Random.Range(0, friendListPacket.GetData.Count)];
        }
        component.friendType = Friend_Type.GameFriend;
        component.SetFriendData(data, index + 1);
        if (data.userIndex == GlobalData.Instance().UserIndexID)
        {
            component.gameObject.GetComponent<UISprite>().color = myInfoColor;
        }
        else
        {
            component.gameObject.GetComponent<UISprite>().color = friendListColor;
        }
    }

    /// <summary>
    /// Handles the result of each numbered request and chains to the next one. 3001 leads to 3007
    /// or 3011, 3007 leads to 3011, 3011 draws the add-friend tab, and 3002 starts the battle-data
    /// chain for the game tab.
    /// </summary>
    public void SetFriendList(int skind)
    {
        if (skind == 3001)
        {
            // The 3001 branch needs both kakaokFriendList and friendListPacket to be loaded.
            int count = kakaokFriendList.GetData.Count;
            kakaokListPacket = new Result_3002();
            kakaokListPacket.GetData = new List<Result_3002.Result_3002_Data>();
            int num = 0;
            if (count > 0)
            {
                int i = 0;
                while (i < count)
                {
                    // Skips the player and anyone already in the game list. For example, Kakao
                    // friends {A, B, self} with game friends {A} leave only B.
                    if (kakaokFriendList.GetData[i].userIndex != GlobalData.Instance().UserIndexID)
                    {
                        num = friendListPacket.GetData.FindIndex((Result_3002.Result_3002_Data x) => x.userIndex == kakaokFriendList.GetData[i].userIndex);
                        if (friendListPacket.GetData.FindIndex((Result_3002.Result_3002_Data x) => x.userIndex == kakaokFriendList.GetData[i].userIndex) < 0)
                        {
                            kakaokListPacket.GetData.Add(kakaokFriendList.GetData[i]);
                        }
                    }
                    i++;
                }
                kakaokListPacket.GetData.Sort(SortByLv);
            }
            // After the Kakao list, the recommend list is requested only if it is not cached.
            // Otherwise control moves straight to the 3011 request.
            if (recommandListPacket == null)
            {
                FIND_NICKNAME = "0";
                RF2UI_Control.instance().facebook_json.SetJsonData(3007);
            }
            else
            {
                RF2UI_Control.instance().facebook_json.SetJsonData(3011);
            }
            return;
        }
        if (skind == 3002)
        {
            // Sorted before the battle chain, so battle data and the displayed ranks use the same
            // order.
            friendListPacket.GetData.Sort(SortByLv);
            m_iGetBattleDataIndex = 0;
            SetFriendBattleData();
            return;
        }
        if (skind == 3007)
        {
            // Passes false for bloding, unlike the other calls in this branch chain.
            RF2UI_Control.instance().facebook_json.SetJsonData(3011, bloding: false);
            return;
        }
        if (skind != 3011)
        {
            return;
        }
        if (recommandListPacket != null)
        {
            recommandListPacket.GetData.Sort(SortByLv);
            // Every slot is hidden first, and only slots that have a matching entry are filled and
            // shown again. With 3 entries and 5 slots, slots 3 and 4 stay hidden.
            for (int j = 0; j < recommandListItems.Length; j++)
            {
                recommandListItems[j].gameObject.SetActive(value: false);
                if (recommandListPacket.GetData.Count > j)
                {
                    recommandListItems[j].SetFriendData(recommandListPacket.GetData[j]);
                    recommandListItems[j].gameObject.SetActive(value: true);
                }
            }
            recommandGrid.repositionNow = true;
        }
        // Request rows are destroyed and then rebuilt from requestListPacket on each 3011 result,
        // so rows from an earlier pass are removed.
        GotchaResultUI.ClearChild(addRequestGrid.transform);
        noRequest.SetActive(requestListPacket == null);
        if (requestListPacket != null)
        {
            requestListPacket.GetData.Sort(SortByLv);
            for (int k = 0; k < requestListPacket.GetData.Count; k++)
            {
                GameObject obj = NGUITools.AddChild(addRequestGrid.gameObject, addRequestPrefab);
                FriendID component = obj.GetComponent<FriendID>();
                component.SetFriendData(requestListPacket.GetData[k]);
            }
            addRequestGrid.repositionNow = true;
        }
        // The Kakao sub-tab button's deactive state follows the live login check, not the cached
        // m_bLosginKakao.
        recommandGrp.goDeactiveTapKakao.SetActive(MonoSingleton<KakaoManager>.Instance.IsPlayerLoginKakao());
        if (currentAddFriendTab == ADDFRIENDTAB_INDEX.KakaoTab)
        {
            SetRecommandKakao();
        }
        else
        {
            SetRecommandRecommand();
        }
        // Switches the visible tab to add-friend. friendTabs[2] is the add-friend content root.
        friendListRoot.SetActive(value: false);
        myInfo.gameObject.SetActive(value: false);
        friendTabDeactive.SetActive(value: true);
        kakaoFriendTapDeactive.SetActive(value: false);
        addFriendTabDeactive.SetActive(value: false);
        inviteFriendTapDeactive.SetActive(m_bLosginKakao);
        friendTabs[0].SetActive(value: false);
        friendTabs[1].SetActive(value: false);
        friendTabs[2].SetActive(value: true);
    }

    /// <summary>
    /// Shows the Kakao group and fills it from kakaokListPacket, which must be non-null. With zero
    /// entries the panel is not initialised and the empty label is shown instead.
    /// </summary>
    private void SetRecommandKakao()
    {
        recommandGrp.goKakaoGrp.SetActive(value: true);
        recommandGrp.goRecommandGrp.SetActive(value: false);
        int count = kakaokListPacket.GetData.Count;
        if (count > 0)
        {
            recommandGrp.draggablePanel.Init(count, RecommandKakaoListChanged);
        }
        recommandGrp.labEmptyList.gameObject.SetActive(count <= 0);
    }

    /// <summary>
    /// Only swaps group visibility. The recommend slots were already filled by the 3011 branch of
    /// SetFriendList.
    /// </summary>
    private void SetRecommandRecommand()
    {
        recommandGrp.goKakaoGrp.SetActive(value: false);
        recommandGrp.goRecommandGrp.SetActive(value: true);
    }

    /// <summary>
    /// Row binder for the Kakao sub-list. The index must be below kakaokListPacket's count, since
    /// the panel was initialised with that count.
    /// </summary>
    private void RecommandKakaoListChanged(UIListItem item, int index)
    {
        FriendID component = item.Target.GetComponent<FriendID>();
        component.friendType = Friend_Type.RecommandFriend;
        component.SetFriendData(kakaokListPacket.GetData[index]);
    }

    /// <summary>
    /// Marks a user as already requested in the list of the current sub-tab. An unknown userIndex
    /// changes nothing. The recommend branch needs recommandListPacket to be non-null.
    /// </summary>
    public void RequestDone(int userIndex)
    {
        if (currentAddFriendTab == ADDFRIENDTAB_INDEX.KakaoTab)
        {
            int num = kakaokListPacket.GetData.FindIndex((Result_3002.Result_3002_Data x) => x.userIndex == userIndex);
            if (num >= 0)
            {
                kakaokListPacket.GetData[num].requestFriend = true;
            }
            return;
        }
        int num2 = recommandListPacket.GetData.FindIndex((Result_3002.Result_3002_Data x) => x.userIndex == userIndex);
        if (num2 >= 0)
        {
            recommandListPacket.GetData[num2].requestFriend = true;
        }
    }

    /// <summary>
    /// Passes only the row index, so the item must resolve its own data from that index.
    /// </summary>
    private void InviteListChanged(UIListItem item, int index)
    {
        InviteFriendItem component = item.Target.GetComponent<InviteFriendItem>();
        component.SetInviteFriendData(index);
    }

    /// <summary>
    /// Callback from KakaoManager.SetInviteableList. The loading indicator is hidden first,
    /// whatever the outcome. The list is shown only on success with at least one invitable friend.
    /// Zero friends shows a fixed message, and a failure shows errMsg.
    /// </summary>
    public void OnReturnInviteList(bool bSuccess, string errMsg)
    {
        goLoadingInvite.SetActive(value: false);
        if (bSuccess)
        {
            int count = MonoSingleton<KakaoManager>.Instance.mInvitableList.Count;
            if (count == 0)
            {
                labInviteMsg.text = "초대할 친구 없음.";
                labInviteMsg.gameObject.SetActive(value: true);
                return;
            }
            inviteDraggablePanel.gameObject.SetActive(value: true);
            inviteDraggablePanel.Init(count, InviteListChanged);
            labInviteMsg.gameObject.SetActive(value: false);
        }
        else
        {
            labInviteMsg.text = errMsg;
            labInviteMsg.gameObject.SetActive(value: true);
        }
    }

    /// <summary>
    /// Result of the 3004 request. Only ret == 1 is handled. A Kakao login is needed so the friend
    /// list can be passed to KakaoManager, which replies through OnReturnInviteList.
    /// </summary>
    private void OnReceiveInvitedList(string wwwdata)
    {
        Result_3004 result_ = JsonReader.Deserialize<Result_3004>(wwwdata);
        if (result_.ret == 1)
        {
            if (MonoSingleton<KakaoManager>.Instance.IsPlayerLoginKakao())
            {
                MonoSingleton<KakaoManager>.Instance.SetInviteableList(result_.data.friend_list, OnReturnInviteList);
                labInviteMsg.gameObject.SetActive(value: false);
            }
            else
            {
                goLoadingInvite.SetActive(value: false);
                labInviteMsg.text = "카카오로 계정전환 필요.";
                labInviteMsg.gameObject.SetActive(value: true);
            }
        }
    }

    /// <summary>
    /// Puts the window into the invite view with the loading indicator shown and the list hidden.
    /// Then it requests the 3004 list, and OnReceiveInvitedList continues from there.
    /// </summary>
    public void SetInviteList()
    {
        labInviteMsg.gameObject.SetActive(value: false);
        inviteDraggablePanel.gameObject.SetActive(value: false);
        inviteDragScrollBar.SetActive(value: false);
        goLoadingInvite.SetActive(value: true);
        friendListRoot.SetActive(value: false);
        myInfo.gameObject.SetActive(value: false);
        friendTabDeactive.SetActive(value: true);
        addFriendTabDeactive.SetActive(value: true);
        inviteFriendTapDeactive.SetActive(value: false);
        friendTabs[0].SetActive(value: false);
        friendTabs[1].SetActive(value: true);
        friendTabs[2].SetActive(value: false);
        SetRemainInviteCount();
        RF2UI_Control.instance().facebook_json.SetJsonData(3004, bloding: true, OnReceiveInvitedList);
    }

    public void SetRemainInviteCount()
    {
        labRemainInviteCount.text = "오늘 남은 초대 수 : " + MonoSingleton<KakaoManager>.Instance.mRemainingInviteCount;
    }

    /// <summary>
    /// Dispatches clicks by the name of the clicked GameObject, so renaming a button in the scene
    /// breaks its case here.
    /// </summary>
    public void OnBtn(GameObject go)
    {
        switch (go.name)
        {
            case "OpenPPPopupBtn":
                RF2UI_Control.instance().ShowFriendPointPopup();
                break;
            case "181_xBtn":
                CloseFriendPanel();
                break;
            case "185_2_FishingFriend_deActive":
                OpenGameFriendTab();
                break;
            case "185_3_AddFriend_deActive":
                OpenAddFriendTab();
                break;
            case "185_3_InviteFriend_deActive":
                SetInviteList();
                break;
            case "219_KakaoFriend_deActive":
                // Sub-tab switches act only when the other sub-tab is active, so clicking the tab
                // that is already open does nothing.
                if (currentAddFriendTab == ADDFRIENDTAB_INDEX.RecommandTab)
                {
                    currentAddFriendTab = ADDFRIENDTAB_INDEX.KakaoTab;
                    SetRecommandKakao();
                }
                break;
            case "219_RecommandFriend_deActive":
                if (currentAddFriendTab == ADDFRIENDTAB_INDEX.KakaoTab)
                {
                    currentAddFriendTab = ADDFRIENDTAB_INDEX.RecommandTab;
                    SetRecommandRecommand();
                }
                break;
            case "GoAddFriendBtn":
                OpenAddFriendTab();
                break;
            case "FacebookLoginBtn":
                RF2UI_Control.instance().popup_control.ShowGeneralPopup(70);
                break;
            case "FriendSearchBtn":
                // An empty search box only logs. Otherwise the recommend cache is dropped so 3007
                // runs with the typed nickname.
                if (string.IsNullOrEmpty(findFriendName.value))
                {
                    Debug.Log("need nickname");
                    break;
                }
                FIND_NICKNAME = findFriendName.value;
                recommandListPacket = null;
                RF2UI_Control.instance().facebook_json.SetJsonData(3007);
                break;
            case "RecommandRefreshBtn":
                {
                    // Before refreshing, the cached profile image of each soType 4 entry is
                    // deleted when that user is neither a game friend nor a Kakao friend. This
                    // branch calls IsGameFriend, so friendListPacket must be loaded.
                    if (recommandListPacket != null)
                    {
                        for (int i = 0; i < recommandListPacket.GetData.Count; i++)
                        {
                            if (recommandListPacket.GetData[i].soType == 4)
                            {
                                string value = recommandListPacket.GetData[i].so_userid;
                                if (!IsGameFriend(recommandListPacket.GetData[i].userIndex) && !MonoSingleton<KakaoManager>.Instance.IsKakaoFriend(value))
                                {
                                    KakaoManager.DeleteProfileImg(value);
                                }
                            }
                        }
                    }
                    // The recommend list is reset to the "0" nickname and fetched again through
                    // 3007.
                    FIND_NICKNAME = "0";
                    recommandListPacket = null;
                    RF2UI_Control.instance().facebook_json.SetJsonData(3007);
                    break;
                }
        }
    }

    /// <summary>
    /// Assigns localized strings to UI_FontText by fixed index. Some pairs share one string, such
    /// as 0 and 1, 7 and 8, 9 and 28, 11 and 12, and 14 and 15.
    /// </summary>
    public void ChangeLange_Friend_Panel()
    {
        UILabel obj = UI_FontText[0];
        string stringByKey = RF2UI_Control.instance().m_UI_SystemFont.GetFriend_FacebookFriends(4);
        UI_FontText[1].text = stringByKey;
        obj.text = stringByKey;
        UI_FontText[2].text = RF2UI_Control.instance().m_UI_SystemFont.GetFriend_FacebookFriends(5);
        UILabel obj2 = UI_FontText[7];
        stringByKey = RF2UI_Control.instance().m_UI_SystemFont.GetFriend_FacebookFriends(0);
        UI_FontText[8].text = stringByKey;
        obj2.text = stringByKey;
        UILabel obj3 = UI_FontText[9];
        stringByKey = RF2UI_Control.instance().m_UI_SystemFont.GetFriend_FacebookFriends(1);
        UI_FontText[28].text = stringByKey;
        obj3.text = stringByKey;
        UI_FontText[10].text = RF2UI_Control.instance().m_UI_SystemFont.GetFriend_FacebookFriends(2);
        UILabel obj4 = UI_FontText[11];
        stringByKey = RF2UI_Control.instance().m_UI_SystemFont.GetFriend_FishingFriends(0);
        UI_FontText[12].text = stringByKey;
        obj4.text = stringByKey;
        UI_FontText[13].text = RF2UI_Control.instance().m_UI_SystemFont.GetFriend_FishingFriends(1);
        UILabel obj5 = UI_FontText[14];
        stringByKey = RF2UI_Control.instance().m_UI_SystemFont.GetFriend_AddFriends(0);
        UI_FontText[15].text = stringByKey;
        obj5.text = stringByKey;
        UI_FontText[16].text = RF2UI_Control.instance().m_UI_SystemFont.GetLogin(12);
        UI_FontText[17].text = RF2UI_Control.instance().m_UI_SystemFont.GetFriend_AddFriends(3);
        UI_FontText[18].text = RF2UI_Control.instance().m_UI_SystemFont.GetFriend_AddFriends(4);
        UI_FontText[19].text = RF2UI_Control.instance().m_UI_SystemFont.GetFriend_AddFriends(1);
        UI_FontText[26].text = RF2UI_Control.instance().m_UI_SystemFont.GetFriend_FriendshipPoint(0);
        UI_FontText[3].text = RF2UI_Control.instance().m_UI_SystemFont.GetLogin(6);
        UI_FontText[4].text = RF2UI_Control.instance().m_UI_SystemFont.GetLogin(7);
        UI_FontText[5].text = RF2UI_Control.instance().m_UI_SystemFont.GetFriend_FacebookFriends(0);
        UI_FontText[6].text = RF2UI_Control.instance().m_UI_SystemFont.GetFriend_AddFriends(0);
        UI_FontText[24].text = RF2UI_Control.instance().m_UI_SystemFont.GetLogin(8);
        UI_FontText[25].text = RF2UI_Control.instance().m_UI_SystemFont.GetLogin(4);
        UI_FontText[27].text = RF2UI_Control.instance().m_UI_SystemFont.GetLogin(3);
        UI_FontText[29].text = RF2UI_Control.instance().m_UI_SystemFont.GetStringByKey("SendAll");
        UI_FontText[30].text = RF2UI_Control.instance().m_UI_SystemFont.GetStringByKey("SendAll");
    }

    /// <summary>
    /// The button's collider is disabled until OnSendAllPresentReturn runs, which blocks repeat
    /// clicks while the request is pending.
    /// </summary>
    public void SendAllPresent()
    {
        myInfo.sendAllPresentBtn.GetComponent<Collider>().enabled = false;
        RF2UI_Control.instance().facebook_json.SetJsonData(3013, bloding: true, OnSendAllPresentReturn);
    }

    /// <summary>
    /// On the game tab the send-all button is enabled if any friend other than the player has
    /// message == 1 and a sendtime different from RF2Facebook_Json.nowDateToInt(). On the Kakao tab
    /// it is always disabled, and the add-friend tab leaves it unchanged.
    /// </summary>
    public void CheckSendAllPresent()
    {
        switch (currentTab)
        {
            case FRIENDTAB_INDEX.GameFriendTab:
                {
                    bool flag = false;
                    int i = 0;
                    for (int count = friendListPacket.GetData.Count; i < count; i++)
                    {
                        if (friendListPacket.GetData[i].userIndex != GlobalData.Instance().UserIndexID && friendListPacket.GetData[i].message == 1 && friendListPacket.GetData[i].sendtime != RF2Facebook_Json.nowDateToInt())
                        {
                            flag = true;
                            break;
                        }
                    }
                    myInfo.SetSendAllBtn(flag);
                    break;
                }
            case FRIENDTAB_INDEX.KakaoFriendTab:
                myInfo.SetSendAllBtn(possSend: false);
                break;
        }
    }

    /// <summary>
    /// On ret == 1, the point labels are refreshed and the friend list is requested again. The
    /// collider is re-enabled for any result, so the button works again after a failure.
    /// </summary>
    private void OnSendAllPresentReturn(string wwwdata)
    {
        Result_3013 result_ = JsonReader.Deserialize<Result_3013>(wwwdata);
        if (result_.ret == 1)
        {
            ResetPresentPoint();
            RF2UI_Control.instance().facebook_json.RequestFriendList(false, true);
        }
        myInfo.sendAllPresentBtn.GetComponent<Collider>().enabled = true;
    }

    /// <summary>
    /// Hides the window without clearing data, so BackFromAquarium can show it again in the same
    /// state.
    /// </summary>
    public void GoAquarium()
    {
        mainWindow.SetActive(value: false);
    }

    public void BackFromAquarium()
    {
        mainWindow.SetActive(value: true);
    }

    /// <summary>
    /// Starts the cursor at -1 because NextFriendBattleData increments it before reading, so the
    /// first entry checked is index 0.
    /// </summary>
    private void SetFriendBattleData()
    {
        m_iGetBattleDataIndex = -1;
        SetFriendBattleResultType(0);
        NextFriendBattleData();
    }

    public void SetFriendBattleResultType(int type)
    {
        m_bIsFriendBattleResultType = type;
    }

    /// <summary>
    /// Advances to the next friend with a battle index (withBIndex &gt; 0) and requests its 7414
    /// data. OnReceiveBattleData stores the result and calls back here, so only one request is in
    /// flight and the cursor must not change in between. When no entries remain, it builds the game
    /// tab.
    /// </summary>
    private void NextFriendBattleData()
    {
        m_iGetBattleDataIndex++;
        while (m_iGetBattleDataIndex < friendListPacket.GetData.Count)
        {
            if (friendListPacket.GetData[m_iGetBattleDataIndex].withBIndex > 0)
            {
                // Stores the indexes that GetPacket_7414 reads for this request.
                SetIndexFriendBattle(friendListPacket.GetData[m_iGetBattleDataIndex].withBIndex, friendListPacket.GetData[m_iGetBattleDataIndex].fuserIndex);
                RF2UI_Control.instance().facebook_json.SetJsonData(7414, bloding: false, OnReceiveBattleData);
                return;
            }
            m_iGetBattleDataIndex++;
        }
        friendListRoot.SetActive(value: true);
        mainWindow.SetActive(value: true);
        friendTabDeactive.SetActive(value: false);
        kakaoFriendTapDeactive.SetActive(value: false);
        addFriendTabDeactive.SetActive(value: true);
        inviteFriendTapDeactive.SetActive(m_bLosginKakao);
        friendTabs[0].SetActive(value: true);
        friendTabs[1].SetActive(value: false);
        friendTabs[2].SetActive(value: false);
        // Subtracts one for the player's own entry. For example, 6 entries including the player
        // show "5 / 50", and a count of 0 means only the player is in the list.
        int num = friendListPacket.GetData.Count - 1;
        SetGameFriendCount(num);
        // Fills the own-info row from the player's entry, with rank i + 1 in the sorted list.
        for (int i = 0; i < friendListPacket.GetData.Count; i++)
        {
            if (friendListPacket.GetData[i].userIndex == GlobalData.Instance().UserIndexID)
            {
                myInfo.SetFriendData(friendListPacket.GetData[i], i + 1);
            }
        }
        myInfo.gameObject.SetActive(value: true);
        if (num == 0)
        {
            friendList.SetActive(value: false);
            noFriend.SetActive(value: true);
            friendDragScrollBar.SetActive(value: false);
        }
        else
        {
            friendList.SetActive(value: true);
            friendDragScrollBar.SetActive(value: false);
            noFriend.SetActive(value: false);
            // Initialised with the full count, including the player's own row.
            friendDraggablePanel.Init(friendListPacket.GetData.Count, GameFriendListChanged);
        }
        SetPageInfo();
    }

    /// <summary>
    /// Stores the deserialized battle result on the friend at the current cursor, then continues
    /// the chain.
    /// </summary>
    private void OnReceiveBattleData(string wwwdata)
    {
        friendListPacket.GetData[m_iGetBattleDataIndex].battleData = JsonReader.Deserialize<Result_7414>(wwwdata);
        NextFriendBattleData();
    }

    /// <summary>
    /// Builds the 7414 request body from the indexes stored by SetIndexFriendBattle and the type
    /// set by SetFriendBattleResultType.
    /// </summary>
    public Json_7414 GetPacket_7414()
    {
        Json_7414 json_7414 = new Json_7414();
        json_7414.battleIndex = m_lCheckFBattleIndex;
        json_7414.bUserIndex = m_iCheckFUserIndex;
        json_7414.type = m_bIsFriendBattleResultType;
        return json_7414;
    }

    public void SetIndexFriendBattle(long bIndex, int uIndex)
    {
        m_lCheckFBattleIndex = bIndex;
        m_iCheckFUserIndex = uIndex;
    }

    /// <summary>
    /// Entering a battle closes the panel, which also clears every cached list through
    /// CloseFriendPanel.
    /// </summary>
    public void EnterFriendBattle()
    {
        CloseFriendPanel();
    }
}
