/*
 * Wraps the Kakao game SDK's session, login, friend list, invite and profile-image calls behind
 * one object that survives scene loads. Most requests are asynchronous: a public method stores the
 * caller's delegate in a field, starts the SDK call, and the matching On... callback updates
 * state, invokes the stored delegate and clears it. For Google login, friend list and invite
 * requests, starting a new one replaces any delegate still waiting, and inviteResturn is shared by
 * the invitable-list and send-invite flows. Flags such as checkStart, bCheckLogin and bLogined are
 * set by callbacks for other code to poll. Profile textures are cached in a static dictionary
 * keyed by "k_" plus the id.
 */
using System.Collections.Generic;
using UnityEngine;
using Kakaogame.SDK;
using Kakaogame.SDK.Kakao;




public class KakaoManager : MonoSingleton<KakaoManager>
{
	//google login Function
	public delegate void OnGooglLoginReturn(bool bSucc);
	public OnGooglLoginReturn googleLoginReturn;


	//invite return Function
	public delegate void OnInviteReturn(bool bSuccess, string errorMsg);
	public OnInviteReturn inviteResturn;

	//Friendlist return Function
	public delegate void OnFriendListReturn();
	public OnFriendListReturn friendListResturn;
	//로그 아웃 반환
	public delegate void OnLogOutReturn(bool bSuccess);
	public OnLogOutReturn logoutResturn;

	/// <summary>
	/// Set true by OnStartSession whatever the session result; Awake and StartSession reset it.
	/// </summary>
	[System.NonSerialized]
	public bool checkStart = false;
	
	[System.NonSerialized]
	public bool	IsAuthorized = false;
	/// <summary>
	/// True once a login attempt has ended: through OnStartSession with an authorized player,
	/// through OnLogin, or when the app resumes while bWaitLogin is set. Login clears it.
	/// </summary>
	[System.NonSerialized]
	public bool bCheckLogin = false;
	/// <summary>
	/// Outcome of the last session start or login; meaningful once checkStart or bCheckLogin is
	/// true.
	/// </summary>
	[System.NonSerialized]
	public bool	bLogined = false;
	[System.NonSerialized]
	public string	PlayerID;
	[System.NonSerialized]
	public string	accessToken;
	
	/// <summary>
	/// Becomes true only on a successful Google Games login and is cleared only by Awake and
	/// StartSession, so once set it stays true through later attempts.
	/// </summary>
	[System.NonSerialized]
	public bool	bLoginGoogle = false;
	[System.NonSerialized]
	public bool	bFinishGoogleLogin = false;
	
	
	/// <summary>
	/// Friends from the last FriendsList call, keyed by Kakao user id for Kakao friends and by SDK
	/// player id for others; created by FriendsList, so it is null before the first call.
	/// </summary>
	Dictionary<string, FriendData> FriendsListDic;
	
	/// <summary>
	/// Invitable friends not registered in the app: friends without an earlier invite come first in
	/// arrival order, already-invited ones follow.
	/// </summary>
	[System.NonSerialized]
	public List<InvitableFriendData> mInvitableList = new List<InvitableFriendData>();
	/// <summary>
	/// Copy of the list given to SetInviteableList; its friendID values are matched against profile
	/// uuids.
	/// </summary>
	List<InvitedFriendData> mInvitedList;
	
	
	/// <summary>
	/// Read from the local Kakao profile by CheckUserInfo, SetInviteableList and RefreshUserInfo;
	/// keeps its last value when the player is not on Kakao.
	/// </summary>
	[System.NonSerialized]
	public int		mRemainingInviteCount = 0;
	
	/// <summary>
	/// uuid of the profile last passed to SendInviteMessage, set just before the send request.
	/// </summary>
	public string SendInviteUUID;

	/// <summary>
	/// Emoji-stripped nickname of the invite target, handed to inviteResturn as its second argument
	/// after a successful send.
	/// </summary>
	string mStrInviteFriendNickName;

	/// <summary>
	/// Fallback texture that ProfileImageLoader shows when no image URL is known.
	/// </summary>
	public Texture defaultProfile;

	/// <summary>
	/// Static, so it is shared across instances and scenes; AddProfileImg, DeleteProfileImg and
	/// GetProfileImg all prefix the id with "k_" before touching it.
	/// </summary>
	[System.NonSerialized]
	static Dictionary<string ,Texture2D> ProfilePics = new Dictionary<string, Texture2D>();

	/// <summary>
	/// Resets the login flags and keeps this object across scene loads, so stored delegates and
	/// flags survive scene changes.
	/// </summary>
	void Awake() {
		checkStart = false;
		IsAuthorized = false;
		bCheckLogin = false;
		bLoginGoogle = false;
		bFinishGoogleLogin = false;


		bWaitLogin = false;


		DontDestroyOnLoad(gameObject);
	}

	void Start () {
	}

	
	/// <summary>
	/// Callback for KGSession.Start. Only a successful result with an authorized player reads the
	/// invite count and marks the player logged in; every other case leaves bLogined false.
	/// checkStart is set last, so pollers see bLogined already updated.
	/// </summary>
	public void OnStartSession(KGResult result, bool isAuthorized)
	{
		if (result.isSuccess)
		{
			if (isAuthorized) {
				
				CheckUserInfo();
				bLogined = true;
				
				bCheckLogin = true;
				
			} else {
				bLogined = false;
			}
		} else {
			bLogined = false;
		}

		checkStart = true;
	}

	/// <summary>
	/// Clears the flags before starting the session, so pollers wait until OnStartSession sets
	/// checkStart again.
	/// </summary>
	public void StartSession()
	{
		checkStart = false;
		IsAuthorized = false;
		bCheckLogin = false;
		bLoginGoogle = false;
		bFinishGoogleLogin = false;

        KGSession.Start(OnStartSession);
	}

	/// <summary>
	/// True from Login until OnLogin runs; if the app resumes first, OnApplicationPause clears it
	/// and sets bCheckLogin, releasing waiting code without a login callback.
	/// </summary>
	bool bWaitLogin = false;
	/// <summary>
	/// Forwards pause and resume to the SDK session and ignores both results.
	/// </summary>
	void OnApplicationPause(bool paused)
	{
		if (paused) {
            KGSession.Pause((result) => {
			});
		} else if (!paused) {
			if (bWaitLogin) {
				bWaitLogin = false;
				bCheckLogin = true;
			}


            KGSession.Resume((result) => {
			});
		}
	}


	/// <summary>
	/// Compares the current player's identity provider code with the Kakao code string.
	/// </summary>
	public bool IsPlayerLoginKakao()
	{
        if (KGLocalPlayer.currentPlayer.idpProfile.idpCode.Equals(KGIdpCodeString.Kakao)) {
			return true;
		}
		
		return false;
	}
	
	/// <summary>
	/// Returns the same SDK player id as GetPlayerID.
	/// </summary>
	public string GetPlayerIDNoneIDP()
	{
        string playerID = KGLocalPlayer.currentPlayer.playerId;

		return playerID;
	}
	
	public string GetPlayerID()
	{
        string playerID = KGLocalPlayer.currentPlayer.playerId;
		
		return playerID;
	}

	/// <summary>
	/// Casts the current profile to KGKakaoProfile without checking idpCode, so the current player
	/// must be logged in with Kakao; emojis are removed from the name.
	/// </summary>
	public string GetNickName()
	{
        KGIdpProfile profile = (KGLocalPlayer.currentPlayer).idpProfile;

		string nickname = ((KGKakaoProfile)profile).nickname;
		nickname = FenmevanString.RemoveEmojiString(nickname);

		return nickname;
	}

	/// <summary>
	/// Returns the Kakao thumbnail URL, or the string "0" for any other provider;
	/// ProfileImageLoader treats "0" like an empty URL.
	/// </summary>
	public string GetMyProfileURL()
	{
        KGIdpProfile profile = (KGLocalPlayer.currentPlayer).idpProfile;

        if (profile.idpCode.Equals(KGIdpCodeString.Kakao))
		{
			var kakaoProfile = (KGKakaoProfile)profile;
			
			return kakaoProfile.thumbnailImageUrl; // 커스텀 UI에서 사용할 수 있는 유저의 이미지 URL
		}
		
		return "0";
	}
	
	/// <summary>
	/// Updates the invite count only for Kakao players; otherwise the old count stays.
	/// </summary>
	public void CheckUserInfo()
	{
        KGIdpProfile profile = (KGLocalPlayer.currentPlayer).idpProfile;
        if (profile.idpCode.Equals(KGIdpCodeString.Kakao))
		{
			var kakaoProfile = (KGKakaoProfile)profile;
			mRemainingInviteCount = kakaoProfile.remainingInviteCount; // 초대하기 또는 메시지 보내기 가능 횟수
		}
	}
	
	/// <summary>
	/// Callback for Login. Network, timeout, connection and unlisted failures show a popup whose OK
	/// retries the same login; Forbidden shows one that quits the app; a user cancel shows nothing.
	/// bCheckLogin is set in every case.
	/// </summary>
	public void OnLogin(KGResult result)
	{
		bWaitLogin = false;
		
		if (result.isSuccess)
		{
			CheckUserInfo();
			bLogined = true;
		}
		else
		{
			if (result.code == Kakaogame.SDK.KGResultCode.NetworkFailure ||
			    result.code == Kakaogame.SDK.KGResultCode.ServerTimeout ||
			    result.code == Kakaogame.SDK.KGResultCode.ServerConnectionFailed) {

				
				
				LoginErrorPopup(result.code, result.description, 1);
			} else if(result.code == Kakaogame.SDK.KGResultCode.Forbidden) {

				LoginErrorPopup(result.code, result.description, 2);

			} else if (result.code == Kakaogame.SDK.KGResultCode.UserCanceled) {
			} else {

				LoginErrorPopup(result.code, result.description, 1);
			}

			bLogined = false;
		}
		
		bCheckLogin = true;
	}


	/// <summary>
	/// Acts on m_iPopupAfter from LoginErrorPopup whatever bYes is: 1 retries with m_iLoginKind, 2
	/// quits, any other value does nothing.
	/// </summary>
	public void OnPopupReturn(bool bYes)
	{
		if (m_iPopupAfter == 1) {
			Login(m_iLoginKind);
		} else if (m_iPopupAfter == 2) {
			Application.Quit();
		}
	}
	int m_iPopupAfter = 0;
	/// <summary>
	/// The "@@" placeholder is replaced by errorCode, so code 3002 puts "3002" after the error-code
	/// label; afterAction is kept for OnPopupReturn.
	/// </summary>
	public void LoginErrorPopup(int errorCode, string errorMessage, int afterAction)
	{
		m_iPopupAfter = afterAction;
		string strErrorDesc = "로그인에 실패했습니다.\n에러코드 : @@";
		strErrorDesc = strErrorDesc.Replace("@@", errorCode.ToString());
		RF2UI_Control.instance().popup_control.ShowPopupWithReturn(RF2UI_Popup_Control.PopupType.PB_OK, strErrorDesc, OnPopupReturn);
	}

	KGIdpCode m_iLoginKind;
	bool bLogOn = false;

	public void LoginKakao() {
		Login(KGIdpCode.KGIdpCodeKakao);
	}

	public void LoginGuest() {
		Login(KGIdpCode.KGIdpCodeNone);
	}

	/// <summary>
	/// Remembers the provider for retries and marks a login as pending before calling the SDK;
	/// LoginGuest passes KGIdpCodeNone.
	/// </summary>
	public void Login(KGIdpCode idpCode)
	{
		m_iLoginKind = idpCode;
		bCheckLogin = false;
		bWaitLogin = true;
        KGSessionForCustomUI.Login(idpCode, OnLogin);
	}

	/// <summary>
	/// If logoutResturn already holds a delegate, onResturn is ignored; whichever is stored
	/// receives true or false once and is then cleared.
	/// </summary>
	public void LogOut(OnLogOutReturn onResturn) {

		if (logoutResturn == null) {
			logoutResturn = onResturn;
		}

		KGSessionForCustomUI.Logout(result => {
			if (result.isSuccess)
			{
				if (logoutResturn != null) {
					logoutResturn(true);
					logoutResturn = null;
				}
				
			} else {
				if (logoutResturn != null) {
					logoutResturn(false);
					logoutResturn = null;
				}
				
			}
		});
	}

	/// <summary>
	/// Connects the current account to Kakao: success refreshes the invite count, failure shows a
	/// popup with the result code and no return handler.
	/// </summary>
	public void ChangeAccount()
	{
		KGIdpCode idpCode = KGIdpCode.KGIdpCodeKakao;

        KGSessionForCustomUI.Connect(idpCode, result => {
			if (result.isSuccess)
			{
				CheckUserInfo();
			}
			else
			{
				string msg = "계정전환을 실패했습니다.\n에러코드 : @@";
				msg = msg.Replace("@@", result.code.ToString());
				RF2UI_Control.instance().popup_control.ShowPopupWithReturn(RF2UI_Popup_Control.PopupType.PB_OK, msg, null);
				
			}
		});
	}

	/// <summary>
	/// bFinishGoogleLogin marks that an attempt ended whatever its result; the delegate receives
	/// bLoginGoogle, not this attempt's result.
	/// </summary>
	public void OnLoginGoogle(KGResult result)
	{
		if (result.isSuccess)
		{
			bLoginGoogle = true;
		}

		bFinishGoogleLogin = true;
		
		
		if (googleLoginReturn != null)
		{
			googleLoginReturn(bLoginGoogle);
			googleLoginReturn = null;//반환시에 널
		}
	}
	
	public void GoogleLogin(OnGooglLoginReturn onReturn = null)
	{
		if (googleLoginReturn != null) {
			googleLoginReturn = null;//생성시에 널
		}
		
		googleLoginReturn = onReturn;
		
		KGGoogleGames.Login(OnLoginGoogle);
	}

	
	/// <summary>
	/// Kakao friends are keyed by idpUserId with nickname and thumbnail kept; others use playerId
	/// with empty strings. The delegate runs even on failure, when the dictionary stays empty
	/// because FriendsList cleared it.
	/// </summary>
	public void OnFriendList(KGResult result, List<KGPlayer> players)
	{
		if (result.isSuccess)
		{
			foreach (var _player in players)
            {
				string playerID = _player.playerId;
				KGIdpProfile profile = _player.idpProfile;
				
				bool bKakaoService = false;
				string nickName = string.Empty;
				string profileImgUrl = string.Empty;
				
                if (profile.idpCode.Equals(KGIdpCodeString.Kakao))
				{
					bKakaoService = true;
					var kakaoProfile = ((KGKakaoProfile)profile);
					nickName = kakaoProfile.nickname;
					profileImgUrl = kakaoProfile.thumbnailImageUrl;
					playerID = kakaoProfile.idpUserId;
				}

				FriendsListDic.Add(playerID, new FriendData(bKakaoService, nickName, profileImgUrl));
			}
		}
		
		
		if (friendListResturn != null)
		{
			friendListResturn();
			friendListResturn = null;
		}
	}
	
	/// <summary>
	/// Empties the dictionary before requesting, so lookups made during the request find no
	/// friends.
	/// </summary>
	public void FriendsList(OnFriendListReturn onReturn = null)
	{
		if (friendListResturn != null) {
			friendListResturn = null;//생성시에 널
		}
		friendListResturn = onReturn;
		
		if (FriendsListDic == null) {
			FriendsListDic = new Dictionary<string, FriendData>();
		}
		
		FriendsListDic.Clear();

        KGPlayer.LoadFriendPlayers(OnFriendList);
	}

	/// <summary>
	/// Joins the local player id with every friend key by commas: local "p1" with friends "a" and
	/// "b" gives "p1,a,b", friend order following the dictionary's enumeration.
	/// </summary>
	public string KakaoFriendID_str
	{
		get
		{
			string mStr = (KGLocalPlayer.currentPlayer).playerId;
			List<string> mList = new List<string>(FriendsListDic.Keys);
			int fCount = mList.Count;
			for (int i = 0; i < fCount; ++i)
			{
				mStr += ",";
				mStr += mList[i];
			}
			

			return mStr;
		}
	}
	
	/// <summary>
	/// Checks against OnFriendList's keys, which are Kakao user ids for Kakao friends.
	/// </summary>
	public bool IsKakaoFriend(string playerID) {
		return FriendsListDic.ContainsKey(playerID);
	}
    
	/// <summary>
	/// Keeps only profiles not registered in the app. A uuid found in mInvitedList is appended
	/// flagged true with that entry's delTime; others are inserted at newWriteIndex, so fresh A,
	/// invited B, fresh C give A, C, B. A non-KakaoTalk user and any other failure get their own
	/// messages.
	/// </summary>
	public void OnInvitableListCallball(Kakaogame.SDK.KGResult result, int totalCount, List<KGKakaoProfile> idpProfiles)
	{
		bool	bSuccess = false;
		string	strErrorMsg = string.Empty;
		
		
		if (result.isSuccess)
		{
			int newWriteIndex = 0;
			foreach (KGKakaoProfile profile in idpProfiles)
			{
				string nickname = profile.nickname;
				nickname = FenmevanString.RemoveEmojiString(nickname);
				
				string thumbnailImageUrl = profile.thumbnailImageUrl;
				
				string user_id = profile.serviceUserId.ToString();
				string uuid = profile.uuid;
				if (!profile.isAppRegistered)
				{
					int sendIdx = mInvitedList.FindIndex(x=>x.friendID == uuid);
					if (sendIdx >= 0) {
						mInvitableList.Add(new InvitableFriendData(profile, user_id, nickname, true, thumbnailImageUrl, uuid, mInvitedList[sendIdx].delTime));
					} else {
						mInvitableList.Insert(newWriteIndex, new InvitableFriendData(profile, user_id, nickname, false, thumbnailImageUrl, uuid, 0));
						++newWriteIndex;
					}
				}
			}
			
			bSuccess = true;
		}
		else if (result.code == Kakaogame.SDK.KGResultCode.NotKakaoTalkUser)
		{
			bSuccess = false;
			strErrorMsg = "카카오톡을 사용중인 유저가 아닙니다.";
		}
		else
		{
			bSuccess = false;
			strErrorMsg = "친구리스트를 불러오는데에 실패했습니다.";
		}
		
		
		if (inviteResturn != null) 
		{
			inviteResturn(bSuccess, strErrorMsg);
			inviteResturn = null;
		}
	}
	
	/// <summary>
	/// Copies invitedList (empty when null or empty) and clears the invitable list. For Kakao
	/// players it refreshes the invite count and requests up to 300 recommended friends from offset
	/// 0; others get inviteResturn(false, empty) at once.
	/// </summary>
	public void SetInviteableList(List<InvitedFriendData> invitedList, OnInviteReturn onReturn = null)
	{
		if (inviteResturn != null) {
			inviteResturn = null;//생성시에 널
		}
		
		inviteResturn = onReturn;
		
		mInvitedList = null;
		if (invitedList != null && invitedList.Count > 0) {
			mInvitedList = new List<InvitedFriendData>(invitedList);
		} else {
			mInvitedList = new List<InvitedFriendData>();
		}
		
		mInvitableList.Clear();
		

		KGIdpProfile profile = (KGLocalPlayer.currentPlayer).idpProfile;
		if (profile.idpCode.Equals(KGIdpCodeString.Kakao))
		{
			var kakaoProfile = (KGKakaoProfile)profile;
			mRemainingInviteCount = kakaoProfile.remainingInviteCount;
			
			int offset = 0;
			int count = 300;
			KGKakaoProfile.LoadRecommendedInvitableFriendProfiles(offset, count, OnInvitableListCallball);
		}
		else
		{
			if (inviteResturn != null)
			{
				inviteResturn(false, string.Empty);
				inviteResturn = null;
			}
		}
	}
	
	
	
	/// <summary>
	/// Does nothing unless a delegate is stored. On success the delegate is called later by
	/// RefreshUserInfo; on failure each listed code gets its own message and any other code a
	/// generic one with the code appended.
	/// </summary>
	public void OnSendInviteMessageResult(KGResult result)
	{
		bool bSuccess = result.isSuccess;

		if (inviteResturn != null)
		{
			string strErrorMsg = string.Empty;
			
			if (bSuccess) {
				RefreshUserInfo();
			} else {
                if (result.code == KGResultCode.MessageSettingDisabled)
				{
					strErrorMsg = RF2UI_Control.instance().m_UI_SystemFont.GetLocalString(35);
				}
                else if (result.code == KGResultCode.ExceedDailyUsage)
				{
					strErrorMsg = "1일 초대 횟수 30회를 초과하였습니다.";
				}
                else if (result.code == KGResultCode.ExceedMonthlyUsage)
				{
					strErrorMsg = "동일 친구에게 31일 이후에 메시지 발송이 가능합니다.";
				}
                else if (result.code == KGResultCode.NotKakaoTalkUser)
				{
					strErrorMsg = "카카오톡을 사용중인 유저가 아닙니다.";
				}
				else
				{
					strErrorMsg = "카카오톡으로 초대 메시지를 보내는데 실패했습니다.\n에러코드 : " + result.code.ToString();
				}
				
				inviteResturn(bSuccess, strErrorMsg);
				inviteResturn = null;//반환시에 널
			}
		}
	}
	
	/// <summary>
	/// Checks run in order: the friend must allow messages, then the friend's KakaoTalk OS must be
	/// enabled through SetEnableOS; a failed check reports a localized message and returns without
	/// sending. Both OS flags start false, so android and ios targets fail until SetEnableOS
	/// enables them, while other OS values pass.
	/// </summary>
	public void SendInviteMessage(KGIdpProfile idpProfile, OnInviteReturn onReturn = null)
	{
		if (inviteResturn != null) {
			inviteResturn = null;//생성시에 널
		}
		
		
		inviteResturn = onReturn;
		
		var profile = (KGKakaoProfile)idpProfile;
		
		
		if (profile.isAllowedMessage == false) {
			//메시지 보내기 안됨
			
			if (inviteResturn != null)
			{
				string strErrorMsg = RF2UI_Control.instance().m_UI_SystemFont.GetLocalString(35);
				inviteResturn(false, strErrorMsg);
				inviteResturn = null;//반환시에 널
			}
			
			return;
		}
		
		
		//OS 체크
		string os = profile.kakaoTalkOS.ToString().ToLower();
		
		
		if ((os == "android" && m_bEnableAnodroid == false) ||
		    (os == "ios" && m_bEnableIos == false)) {
			if (inviteResturn != null)
			{
				string strErrorMsg = RF2UI_Control.instance().m_UI_SystemFont.GetLocalString(38);
				inviteResturn(false, strErrorMsg);
				inviteResturn = null;//반환시에 널
			}
			return;
		}
		
		
		
		string nickname = GetNickName();
		
        mStrInviteFriendNickName = profile.nickname;
		mStrInviteFriendNickName = FenmevanString.RemoveEmojiString(mStrInviteFriendNickName);
		
		
		
		// templateArgs fills the template's sender_name with the local player's nickname.
		string templateId = "9551"; // 메시지 템플릿 ID
		
		//메시지에 커스텀 항목이 없다면 null을 입력합니다. 
		Dictionary<string, object> templateArgs = new Dictionary<string, object>
		{
			{ "sender_name", nickname },
		};
		
		SendInviteUUID = profile.uuid;
        KGKakaoTalkMessage.SendNewInviteMessage(profile, templateId, templateArgs, OnSendInviteMessageResult);
	}

	public string GetInviteUserNickName(KGIdpProfile idpProfile) {
		var profile = (KGKakaoProfile)idpProfile;
		string nickname = profile.nickname;
		nickname = FenmevanString.RemoveEmojiString(nickname);

		return nickname;
	}

	/// <summary>
	/// Reloads the local profile and, on success for Kakao players, updates the invite count;
	/// inviteResturn then gets true and the friend's nickname whether or not the reload succeeded.
	/// </summary>
	public void RefreshUserInfo()
	{
        KGIdpProfile.RefreshLocalIdpProfile(result =>
											  {
			if (result.isSuccess)
			{
                if (KGLocalPlayer.currentPlayer.idpProfile.idpCode.Equals(KGIdpCodeString.Kakao))
					{
                    var kakaoProfile = (KGKakaoProfile)((KGLocalPlayer.currentPlayer)).idpProfile;
						
						mRemainingInviteCount = kakaoProfile.remainingInviteCount;
						
					}
				}
				

				if (inviteResturn != null)
				{
					inviteResturn(true, mStrInviteFriendNickName);
					inviteResturn = null;
				}
			});
	}
	
	/// <summary>
	/// Uses the local thumbnail only for a Kakao player whose id equals playerID; otherwise the
	/// friend dictionary is tried, and an unknown id gives an empty string.
	/// </summary>
	public string GetProfileImgUrl(string playerID)
	{
		string profileImgUrl = string.Empty;
		
		
        KGIdpProfile profile = (KGLocalPlayer.currentPlayer).idpProfile;
		
		if (profile.idpCode.Equals(KGIdpCodeString.Kakao) && (KGLocalPlayer.currentPlayer).playerId == playerID)
		{
			var kakaoProfile = (KGKakaoProfile)profile;
			profileImgUrl = kakaoProfile.thumbnailImageUrl;
		} else if (FriendsListDic.ContainsKey(playerID)) {
			FriendData friend = FriendsListDic[playerID];
			profileImgUrl = friend.profileImgUrl;
		}
		
		
		return profileImgUrl;
	}

	/// <summary>
	/// After removal, Resources.UnloadUnusedAssets lets Unity free the texture when nothing else
	/// references it.
	/// </summary>
	public static void DeleteProfileImg(string fid) {
		string tid = "k_" + fid;

		//정보가 있다면
		if (ProfilePics.ContainsKey(tid)) {
			//제거
			ProfilePics.Remove(tid);
			
			Resources.UnloadUnusedAssets();
		}
	}

	/// <summary>
	/// An existing entry for the id is replaced instead of Add throwing on the duplicate key.
	/// </summary>
	public static void AddProfileImg(string fid, Texture2D tex) {
		string tid = "k_" + fid;

		//정보가 있다면
		if (ProfilePics.ContainsKey(tid)) {
			ProfilePics[tid] = tex;
		} else {
			ProfilePics.Add(tid, tex);
		}
	}

	/// <summary>
	/// 프로필 사진을 가져 옴
	/// </summary>
	public static Texture2D GetProfileImg(string fid) {
		string tid = "k_" + fid;

		//정보가 있다면
		if (ProfilePics.ContainsKey(tid)) {
			return ProfilePics[tid];
		}

		return null;
	}

	bool m_bEnableAnodroid = false;
	bool m_bEnableIos = false;
	public void SetEnableOS(bool enableAndroid, bool enableIos) {
		m_bEnableAnodroid = enableAndroid;
		m_bEnableIos = enableIos;
	}



	/// <summary>
	/// Empty handler, so the permission check result is not used.
	/// </summary>
	public void OnCheckPermission(KGResult result, bool granted)
	{
	}
	
	public void CheckPermission()
	{
		List<string> permissions = new List<string>();
		permissions.Add("android.permission.READ_EXTERNAL_STORAGE");
		permissions.Add("android.permission.WRITE_EXTERNAL_STORAGE");
		
        KGApplication.CheckPermissions(permissions, OnCheckPermission);
	}


	public void OnRequestPermission(KGResult result, bool granted)
	{
	}
	
	/// <summary>
	/// Requests the same two storage permissions with an empty popup message and description list;
	/// OnRequestPermission ignores the result.
	/// </summary>
	public void RequestPoermission()
	{
		List<string> permissions = new List<string>();
		permissions.Add("android.permission.READ_EXTERNAL_STORAGE");
		permissions.Add("android.permission.WRITE_EXTERNAL_STORAGE");
		
		string descriptionPopupMessage = "";
		List<string> descriptionPopupDescriptions = new List<string>();
		
        KGApplication.RequestPermissionsWithDescriptionPopup(permissions, descriptionPopupDescriptions, descriptionPopupMessage, OnRequestPermission);
	}
	
	/// <summary>
	/// Returns the country code reported by the SDK.
	/// </summary>
	public string GetContryCode()
	{
        return KGSystem.countryCode;
	}
};
