/*
 * Runs the marble dice-board event window. OpenPopup resets the dice visuals and loads the body
 * texture once. ShowEventWidow then reads the position, dice counts, finish count and rewards from
 * EventManager and places the marker on vecPos. A roll disables the button and asks EventManager
 * to send it, and the reply comes back through OnReceiveRollDice. On success the die face for the
 * step is shown and the dice animation plays. That animation calls EndDiceAni, and the move
 * animation calls EndMoveAni, which together drive MovePosition one board cell per call until the
 * steps run out. The reward list and how-to text are sub-panels that ClosePopup dismisses before
 * the main window.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


/// <summary>
/// Inspector references for the reward-list sub-panel.
/// </summary>
[System.Serializable]
public class MarbleRewardInfoGrp
{
	public GameObject root;

	public UIDraggablePanel2 mDraggablePanel;

	public UILabel labFinishTxt;
	public UILabel labRewardTxt;
	public UILabel labWatFinishTxt;
}

/// <summary>
/// Inspector references for the how-to sub-panel.
/// </summary>
[System.Serializable]
public class MarbleHowToInfoGrp
{
	public GameObject root;

	public UILabel labTitle;
	public UILabel labInfo;
}

public class MarbleEventPopup : MonoBehaviour
{
	public Texture2D defaultProfile;	// 디폴트 프로필
	public Texture2D texBody;

	public UITexture Texture_body;

	public UILabel labTitle;
	public UILabel labRoll;
	public UILabel labResetTxt;
	public UILabel labGetCountTxt;
	public UILabel labToMailTxt;
	public UILabel labHowTxt;
	public UILabel labRewardTxt;

	public UILabel labCurrentPhase;
	public UILabel labGetCountValue;
	public UILabel labTodayResetValue;
	public UILabel labRemainTimeValue;

	public GameObject goLoading;

	public GameObject eventWindow;

	public GameObject goDiceGrp;
	public GameObject goCompleted;

	public UILabel labCompleted;
	public UILabel labFinish12End;

	/// <summary>
	/// The player's profile picture; it stays null until one of the picture coroutines finds or
	/// downloads it, and SetMyPic falls back to defaultProfile.
	/// </summary>
	public Texture2D texProfile;
	public GameObject goMyPosition;

	/// <summary>
	/// Three marker states: index 0 is shown at rest, 1 while passing a cell, and 2 on the final
	/// cell.
	/// </summary>
	public GameObject[] goPositionState;
	public UITexture[] Texture_MyPic;

	public Animation diceAnimation;
	public UISprite sprAniDice;
	public GameObject[] goDiceNumber;

	public UILabel labNumbePass;
	public UILabel labNumbeStop;

	public GameObject goDiceOut;

	public GameObject goRollBtn;

	public MarbleRewardInfoGrp rewardInfoGrp;
	public MarbleHowToInfoGrp howInfoGrp;

	Marble_State mState;

	List<MarbleFinishReward> listRewards;


	/// <summary>
	/// Board cell positions in move order; the marker's index wraps modulo their count.
	/// </summary>
	public Vector2[] vecPos;

	/// <summary>
	/// Index into vecPos for the marker; MovePosition advances it one cell at a time.
	/// </summary>
	int m_iMyPosition = 0;
	int m_iMyDiceCount = 0;
	int m_iMyTodayGetDiceCount = 0; // 오늘 받을수 있는 주사위 제한 갯수.
	int m_iMyTodayMaxDiceCount = 0; // 주사위 제한 맥스 갯수

	int m_iFinishCount; // 완주 횟수.

	string mStrRoll; // 굴리기.

	/// <summary>
	/// Steps still to move in the current roll. EndMoveAni decrements it, and MovePosition stops
	/// once it reaches 0.
	/// </summary>
	int m_iStep;

	AudioSource audio_dice;

	bool m_bWaitNet = false;
	

	void Awake()
	{
		audio_dice = GetComponent<AudioSource>();
		// Volume is copied from settings once, in Awake, and PlaySound passes it to the delayed
		// clip.
		audio_dice.volume = SettingData.Instance().soundVolume;
	}

	void Update()
	{
		// Per-frame refresh runs only while the window is visible; after the event ends, the roll
		// collider is kept disabled.
		if (eventWindow.activeSelf) {
			labRemainTimeValue.text = GlobalData.Instance().GetRemainTime( EventManager.instance().GetEndMarbleTime() );

			if( EventManager.instance().IsEndMarbleEvent() ) {
				goRollBtn.GetComponent<Collider>().enabled = false;
			}

			labTodayResetValue.text = GlobalData.Instance().getReminTimeHHMMSS( EventManager.instance().GetMarbleResetTime() );
		}
	}


	public void ChangeLang()
	{
		labTitle.text = RF2UI_Control.instance ().m_UI_SystemFont.GetRivalMarble (0);
		// Roll text is cached in mStrRoll because UPdateDiceCount and UpdateFinishCount rebuild
		// labRoll from it.
		mStrRoll = RF2UI_Control.instance ().m_UI_SystemFont.GetRivalMarble (1);
		labResetTxt.text = RF2UI_Control.instance ().m_UI_SystemFont.GetRivalMarble (2);
		labGetCountTxt.text = RF2UI_Control.instance ().m_UI_SystemFont.GetRivalMarble (3);
		labToMailTxt.text = RF2UI_Control.instance ().m_UI_SystemFont.GetRivalMarble (4);
		labHowTxt.text = RF2UI_Control.instance ().m_UI_SystemFont.GetRivalMarble (5);
		labRewardTxt.text = RF2UI_Control.instance ().m_UI_SystemFont.GetRivalMarble (6);

		labCompleted.text = RF2UI_Control.instance ().m_UI_SystemFont.GetRivalMarble (7);
		labFinish12End.text = RF2UI_Control.instance ().m_UI_SystemFont.GetRivalMarble (8);

		rewardInfoGrp.labFinishTxt.text =  RF2UI_Control.instance ().m_UI_SystemFont.GetRivalMarble (9);
		rewardInfoGrp.labRewardTxt.text =  RF2UI_Control.instance ().m_UI_SystemFont.GetRivalMarble (10);
		rewardInfoGrp.labWatFinishTxt.text =  RF2UI_Control.instance ().m_UI_SystemFont.GetRivalMarble (11);

		howInfoGrp.labTitle.text =  RF2UI_Control.instance ().m_UI_SystemFont.GetRivalMarble (12);
		howInfoGrp.labInfo.text =  RF2UI_Control.instance ().m_UI_SystemFont.GetRivalMarble (13);
	}





	// 이벤트 팝업 오픈.
	public void OpenPopup()
	{
		rewardInfoGrp.root.SetActive (false);
		howInfoGrp.root.SetActive (false);

		// Restores the die sprite to its start position, rotation and full alpha before the window
		// shows.
		ResetAniDice (true);

		goDiceOut.SetActive (false);

		eventWindow.SetActive (false);
		goLoading.SetActive (false);
		gameObject.SetActive (true);

		ChangeLang ();

		// The texture is downloaded only when texBody is not cached from an earlier open.
		if (texBody == null) {
			goLoading.SetActive (true);
			StartCoroutine (GetEventTexture ());
		} else {
			ShowEventWidow ();
		}
	}

	IEnumerator GetEventTexture()
	{
		texBody = null;

		// body
		string bodyUrl = EventManager.instance ().getMableBodyTextureUrl ();

		// Unlike the gold-fish popup, the URL is not checked for emptiness before the request.
		using (WWW www = new WWW (System.Uri.EscapeUriString(bodyUrl))) {
			yield return www;
			if (string.IsNullOrEmpty (www.error)) {
				texBody = www.texture;
			}
		}

		// A failed download shows the error popup and hides the whole popup instead of showing the
		// window.
		if( texBody == null )
		{
			RF2UI_Control.instance().popup_control.ShowGeneralPopup( 32, RF2UI_Popup_Control.PopupType.PB_OK );

			goLoading.SetActive (false);
			gameObject.SetActive (false);
		}
		else
		{
			ShowEventWidow();
		}
	}


	public void ShowEventWidow()
	{
		Texture_body.mainTexture = texBody;

		m_iMyPosition = EventManager.instance ().GetMyMarblePosition ();
		m_iMyTodayGetDiceCount = EventManager.instance ().GetMarbleGetCount ();
		m_iMyTodayMaxDiceCount = EventManager.instance ().GetMarbleLimitGetCount ();

		// listRewards must be set before UpdateFinishCount, which reads its Count.
		listRewards = EventManager.instance ().getMarbleFinishReward ();

		// The marker must be placed before the first roll, because MovePosition advances from this
		// index.
		goMyPosition.transform.localPosition = new Vector3( vecPos[m_iMyPosition].x, vecPos[m_iMyPosition].y, 0f );

		goPositionState [0].SetActive (true);
		goPositionState [1].SetActive (false);
		goPositionState [2].SetActive (false);

		labGetCountValue.text = m_iMyTodayGetDiceCount.ToString() + "/" + m_iMyTodayMaxDiceCount.ToString();

		// Sets m_iMyDiceCount, which the roll-button check below depends on.
		UPdateDiceCount();
		UpdateFinishCount ();

		// The roll button is usable only while the player has dice.
		if (m_iMyDiceCount > 0) {
			goRollBtn.GetComponent<Collider>().enabled = true;
		} else {
			goRollBtn.GetComponent<Collider>().enabled = false;
		}

		labTodayResetValue.text = GlobalData.Instance().getReminTimeHHMMSS( EventManager.instance().GetMarbleResetTime() );
		labRemainTimeValue.text = GlobalData.Instance().GetRemainTime( EventManager.instance().GetEndMarbleTime() );

		goLoading.SetActive (false);
		eventWindow.SetActive (true);

		SetMyPic();

		// A profile picture is looked up only once. Social type 2 uses the Google path, type 1
		// uses the Facebook path but only with a positive user id, and any other type keeps the
		// default picture.
		if (texProfile == null) {
			if (GlobalData.Instance ().login_SocialType == 2) {
				StartCoroutine (SetGooglePicture (GlobalData.Instance ().login_SocialID));
			} else if (GlobalData.Instance ().login_SocialType == 1) {
				long userID = RF2UI_Control.instance ().GetFaceBookUserID_Long;

				if (userID > 0) {
					StartCoroutine (SetFacebookPicture (userID));
				}
			}
		}

		mState = Marble_State.BasicInfo;
	}




	// 이벤트 팝업 클로즈.
	public void ClosePopup()
	{
		// Does nothing during loading or while waiting for the network. Each call closes one
		// layer: first the reward panel, then the how-to panel, then the whole popup.
		if (!eventWindow.activeSelf || m_bWaitNet)
			return;

		if( rewardInfoGrp.root.activeSelf ) {
			rewardInfoGrp.root.SetActive (false);
			return;
		}

		if( howInfoGrp.root.activeSelf ) {
			howInfoGrp.root.SetActive (false);
			return;
		}

		if( gameObject.activeSelf ) {
			goLoading.SetActive (false);
			eventWindow.SetActive (false);
			gameObject.SetActive (false);
		}
	}

	public bool CheckBackKey()
	{
		// Returns false without closing anything while the general popup panel is open.
		if( RF2UI_Control.instance().popup_control.Popup_General_Panel.Root.activeSelf )
		{
			return false;
		}

		if( !m_bWaitNet && !goLoading.activeSelf )
		{
			ClosePopup ();
		}

		return true;
	}


	// X clcik
	public void OnClickClose()
	{
		if(m_bWaitNet)
			return;
		
		ClosePopup ();
	}



	void UPdateDiceCount()
	{
		m_iMyDiceCount = EventManager.instance ().GetMarbleDiceCount ();
		labRoll.text = mStrRoll + " X " + m_iMyDiceCount.ToString ();
	}

	void UpdateFinishCount()
	{
		m_iFinishCount = EventManager.instance ().GetMarbleFinishCount ();

		// When every reward has been reached, the phase shows the total over the total and the
		// dice group is swapped for the completed view. Otherwise it shows the next phase: with 3
		// rewards and 1 finish it reads "2 / 3".
		if (m_iFinishCount >= listRewards.Count) {
			labCurrentPhase.text = listRewards.Count.ToString () + " / " + listRewards.Count.ToString ();
			goDiceGrp.SetActive (false);
			goCompleted.SetActive (true);
		} else {
			labRoll.text = mStrRoll + " X " + m_iMyDiceCount.ToString ();
			labCurrentPhase.text = ( m_iFinishCount + 1 ).ToString () + " / " + listRewards.Count.ToString ();
			goDiceGrp.SetActive (true);
			goCompleted.SetActive (false);
		}
	}



	// 메인 화면에서 주사위 굴리기.
	public void OnClickRoll()
	{
		// Disabled until OnReceiveRollDice or the end of MovePosition enables it again.
		goRollBtn.GetComponent<Collider>().enabled = false;

		EventManager.instance ().SendRollDice ();
	}

	public void OnClickBtn( GameObject go )
	{
		switch( go.name )
		{
		case "2_how_btn":
			ShowHowTo ();
			break;
		case "2_reward_btn":
			ShowReward ();
			break;
		case "2_ok_btn_reward":
			ClosePopup ();
			break;
		}
	}


	// 클릭 주사위 전송 ret 처리.
	public void OnReceiveRollDice( int step, int num )
	{
		// num 0: 서버 비정상, 1: 정상 수령, 2: 종료된 이벤트, 3: 이미 모두 소진.

		if( num == 1 ) {
			UPdateDiceCount();
			StartDiceAni( step );
		} else if( num == 0 || num == 3 ) {
			// On ret 0 or 3 the error popup shows and the roll button becomes usable again.
			RF2UI_Control.instance().popup_control.ShowGeneralPopup( 32, RF2UI_Popup_Control.PopupType.PB_OK );
			goRollBtn.GetComponent<Collider>().enabled = true;
		} else if( num == 2 ) {
			goRollBtn.GetComponent<Collider>().enabled = true;
			// On ret 2 the button is re-enabled before the popup closes and the event-ended
			// message is shown.
			ClosePopup ();
			string text = RF2UI_Control.instance ().m_UI_SystemFont.GetGoldBarEvent (9);
			RF2UI_Control.instance ().popup_control.ShowGeneralPopup (RF2UI_Popup_Control.PopupType.PB_OK, text, 0);
		}

		m_bWaitNet = false;
	}




	void StartDiceAni( int step )
	{
		m_iStep = step;

		for( int i = 0; i < goDiceNumber.Length; i++ )
		{
			// Shows only the die face for step; a step of 1 shows goDiceNumber[0].
			goDiceNumber[i].SetActive( m_iStep - 1 == i );
		}

		diceAnimation.Play ();

		PlaySound();
	}

	void ResetAniDice( bool isAlpahReset )
	{
		// The die sprite's start pose; it is reset with alpha after a roll finishes, but without
		// alpha when the dice animation ends.
		sprAniDice.transform.localPosition = new Vector3 (0, 70f, 0); // 댓그랙 사이즈 만큼 조절.

		sprAniDice.transform.localRotation = Quaternion.identity; // 댓그랙 사이즈 만큼 조절.

		if (isAlpahReset) {
			sprAniDice.alpha = 1;
		}
	}

	// anim 오브젝트에서 씀.
	public void EndDiceAni()
	{
		ResetAniDice (false);

		StartCoroutine (MovePosition ());
	}

	IEnumerator MovePosition ()
	{
		// All markers are hidden for one frame before the move so that the old state does not
		// linger.
		if (m_iStep > 0) {
			goPositionState [0].SetActive (false);
			goPositionState [1].SetActive (false);
			goPositionState [2].SetActive (false);
		}

		yield return new WaitForEndOfFrame ();

		if (m_iStep > 0) {
			int posSize = vecPos.Length;
			int beforeStep = m_iStep;

			// Advances one cell and wraps at the end of vecPos, so with 12 cells, cell 11 moves to
			// 0.
			m_iMyPosition = (m_iMyPosition + 1) % posSize;

			goMyPosition.transform.localPosition = new Vector3( vecPos[m_iMyPosition].x, vecPos[m_iMyPosition].y, 0f );

			// Reaching cell 0 forces this to be the last step, so the marker stops on the start
			// cell whatever remains. Example with 12 cells: at cell 10 with step 3 it moves to 11
			// and shows the pass marker with 3. After EndMoveAni it moves to 0, m_iStep becomes 1
			// and the stop marker shows 2. The next EndMoveAni brings m_iStep to 0.
			if( m_iMyPosition == 0 ) {
				m_iStep = 1;
			}

			goPositionState [0].SetActive (false);

			// Pass and stop labels show the steps left before this move, including the current
			// one.
			if (m_iStep > 1) {
				goPositionState [1].SetActive (true);
				goPositionState [2].SetActive (false); 

				labNumbePass.text = beforeStep.ToString ();
			} else {
				goPositionState [1].SetActive (false);
				goPositionState [2].SetActive (true); // 도착지.

				labNumbeStop.text = beforeStep.ToString ();
			}

			SoundManager.Instance().PlaySndOne(SoundManager.eSoundIndex.PressButton);

		} else {
			// With no steps left, the completion message shows and the board returns to its
			// resting state.
			string strGot = RF2UI_Control.instance ().m_UI_SystemFont.GetGoldBarEvent (7);
			RF2UI_Control.instance().popup_control.ShowGeneralPopup( RF2UI_Popup_Control.PopupType.PB_OK, strGot, 0 );

			goPositionState [0].SetActive (true);
			goPositionState [1].SetActive (false);
			goPositionState [2].SetActive (false);


			goDiceOut.SetActive (false);
			ResetAniDice (true);

			if (m_iMyDiceCount > 0) {
				goRollBtn.GetComponent<Collider>().enabled = true;
			} else {
				goRollBtn.GetComponent<Collider>().enabled = false;
			}

			// Refreshes the finish count and phase after the move, which may switch to the
			// completed view.
			UpdateFinishCount ();
		}
	}


	// ani 에서 호출.
	public void EndMoveAni()
	{
		m_iStep--;

		StartCoroutine (MovePosition ());
	}





	void SetMyPic()
	{
		for( int i = 0; i < Texture_MyPic.Length; i++ )
		{
			if( texProfile == null )
			{
				Texture_MyPic[i].mainTexture = defaultProfile;
			}
			else
			{
				Texture_MyPic[i].mainTexture = texProfile;
			}
		}
	}






	void ShowReward()
	{
		rewardInfoGrp.mDraggablePanel.TemplatePrefab = AssetBundleMgr.LoadAsset<GameObject> ("Assets/AB_Prefab/prefabs/", "MarblelRewardItem");
		int rewardSize = listRewards.Count;
		rewardInfoGrp.root.SetActive (true);

		rewardInfoGrp.mDraggablePanel.RemoveAll();
		rewardInfoGrp.mDraggablePanel.ResetPosition();
		// The draggable list is rebuilt with one row per reward, and each row is filled through
		// RewardItemChanged.
		rewardInfoGrp.mDraggablePanel.Init (rewardSize, RewardItemChanged);
	}

	public void RewardItemChanged(UIListItem item, int index)
	{
		MarbleRewardItem it = item.Target.GetComponent<MarbleRewardItem> ();

		// m_iFinishCount is passed so each row can compare its index with the current phase.
		it.SetInfo (index, m_iFinishCount, listRewards [index].rewardID, listRewards [index].rewardCount);
	}


	void ShowHowTo()
	{
		howInfoGrp.root.SetActive (true);
	}


	IEnumerator SetFacebookPicture(long facebookID)
	{
		string socialID = "f_" + facebookID.ToString();
		// The picture cache is checked first. A downloaded picture is stored under the "f_" key,
		// so later opens reuse it.
		texProfile = FriendID.GetFriendPics(socialID);

		if (texProfile == null) {
			using (WWW www = new WWW("https://graph.facebook.com/" + facebookID + "/picture")) {
				yield return www;
				if (string.IsNullOrEmpty (www.error)) {
					FriendID.AddFriendPics(socialID, www.texture);
					texProfile = www.texture;
					SetMyPic();
				}
			}
		} else {
			SetMyPic();
		}
	}

	IEnumerator SetGooglePicture( string googleID )
	{
		string socialID = "g_" + googleID;
		// Uses the same cache under a "g_" key. A first request reads the image URL from the
		// profile JSON, and a second request downloads the picture only if that URL was found.
		texProfile = FriendID.GetFriendPics(socialID);

		if (texProfile == null) {
			string pUrl = null;

			using (WWW www = new WWW("https://www.googleapis.com/plus/v1/people/" + googleID + "?fields=image&key=YOUR_GOOGLE_API_KEY")) {
				yield return www;
				if (string.IsNullOrEmpty (www.error)) {
					Result_GoogleProfile result = JsonFx.Json.JsonReader.Deserialize<Result_GoogleProfile> (www.text);
					pUrl = result.image.url;
				}
			}

			if (pUrl != null) {
				using (WWW www = new WWW (pUrl)) {
					yield return www;
					if (string.IsNullOrEmpty (www.error)) {
						FriendID.AddFriendPics (socialID, www.texture);
						texProfile = www.texture;
						SetMyPic ();
					}
				}
			}
		} else {
			SetMyPic ();
		}
	}




	void PlaySound()
	{
		// Plays the dice clip 0.45 seconds after the roll animation starts.
		iTween.Stab(gameObject,
			iTween.Hash("delay", 0.45f,
				"audioclip", audio_dice.clip,
				"pitch", 1f,
				"volume", audio_dice.volume));
	}
}
