/*
 * Drives one row of the invitable friends list, showing the friend's name, profile picture and a
 * send button. Pressing the button asks for confirmation and sends the invite through the shared
 * manager. After a success popup, the invite is reported to the server. A successful reply sets
 * the player's energy, shows a reward popup and marks the entry invited, which hides the button.
 * The row's state lives in the shared invitable list at m_iIndex.
 */
using UnityEngine;
using System.Collections;
using JsonFx.Json;

public class InviteFriendItem : MonoBehaviour
{
	//프리팹에서 참조
	public UITexture texture;
    public UILabel nickName;
	public UILabel labInviteTxt;
	public GameObject goSendBtn;

	private InvitableFriendData mData = null;
	private int m_iIndex = 0;


	//======================================================================================

	public void SetInviteFriendData(int index)
	{
		//이미 시간이 지난 초대는 다시 초대 상태로 초기화 해준다.
		StopAllCoroutines();

		// Coroutines are stopped above so that a download started for this row's previous entry
		// can't set its texture now; an invite whose lActiveTime has passed is cleared back to not
		// invited.
		m_iIndex = index;

		if(MonoSingleton<KakaoManager>.Instance.mInvitableList[index].bInvited)
		{
			if(GotchaUI.UtcNowMilliseconds > MonoSingleton<KakaoManager>.Instance.mInvitableList[index].lActiveTime)
			{
				MonoSingleton<KakaoManager>.Instance.mInvitableList[index].bInvited = false;
				MonoSingleton<KakaoManager>.Instance.mInvitableList[index].lActiveTime = 0;
			}
		}

		mData = MonoSingleton<KakaoManager>.Instance.mInvitableList[index];
		nickName.text = mData.nickName;
		goSendBtn.SetActive(!mData.bInvited);

		string profile_img = mData.profileImgUrl;

		//캐싱된 텍스쳐가 없다면(어드레서블 객체를 한번도 사용한 적 없다면)   
		if(mData.texture == null)
		{
			//프로필이미지 URL이 없으면 기본이미지를 적용하고 있으면 url로 부터 다운로드후 적용한다.
			if(string.IsNullOrEmpty(profile_img) || profile_img.Length < 3)
			{
				// URLs that are empty or shorter than 3 characters use the default picture.
				texture.mainTexture = MonoSingleton<KakaoManager>.Instance.defaultProfile;
			}
			else //URL을 부터 이미지 다운로드
			{
				StartCoroutine(SetTexture(index,profile_img));
			}
		}
		else
		{
			texture.mainTexture = mData.texture;
		}
	}

	IEnumerator SetTexture(int index , string url)
	{
		// On a download error nothing is set, and the row keeps whatever texture it already had.
		using(WWW www = new WWW(url))
		{
			yield return www;
			
			if(string.IsNullOrEmpty(www.error))
			{
				//이후 어드레서블 객체로 쓸 수 있도록 데이터에 텍스쳐 캐싱
				MonoSingleton<KakaoManager>.Instance.mInvitableList[index].texture = www.texture;
				texture.mainTexture = www.texture;
			}
		}
	}

	//초대 메시지 보내기 성공에 대한 처리.
	public void OnInviteSuccPopupReturn(bool bYes)
	{
		// Runs for any popup answer; the server reply goes to OnReceiveInviteResult.
		RF2UI_Control.instance().facebook_json.SetJsonData((int)eNetworkKind.Send_Invite,true,OnReceiveInviteResult);
	}

	//초대를 했을때 발신을 받으면 성공팝업 출력
	public void OnRetrunSendInvite(bool bSuccess,string message)
	{
		if(bSuccess)
		{
			string strMsg = "'" + message + "' 님에게 카카오톡으로 초대 메시지를 발송했습니다.";
			RF2UI_Control.instance().popup_control.ShowPopupWithReturn(RF2UI_Popup_Control.PopupType.PB_OK,strMsg,OnInviteSuccPopupReturn);
		}
		else
		{
			RF2UI_Control.instance().popup_control.ShowGeneralPopup(RF2UI_Popup_Control.PopupType.PB_OK,message);
		}
	}

	//초대버튼을 눌럿을 때 실제 초대 메시지 보내기를 한다.
	private void SendInviteMessage()
	{
		MonoSingleton<KakaoManager>.Instance.SendInviteMessage(mData.idpProfile,OnRetrunSendInvite);
	}

	private void OnReceiveInviteResult(string wwwdata)
	{
		// Only a SUCCEED result changes anything; any other code leaves the row as it was.
		Result_3000 result = JsonReader.Deserialize<Result_3000>(wwwdata);
		
		if(result.ret == (int)eRet.SUCCEED)
		{
			// Energy is set to the server's value, not added to.
			Player.Instance().Energy = result.data.energy;		
			RF2UI_Control.instance().popup_control.SetRewardPopupIcon((int)RF2UI_Popup_Control.ENERGY.FreeEnergy);
			RF2UI_Control.instance().popup_control.SetRewardPopup_Value("5"); //하드코딩
			RF2UI_Control.instance().popup_control.ShowRewardPopup();
			
			///이미 초대를 했다면 버튼을 가린다.
			MonoSingleton<KakaoManager>.Instance.mInvitableList[m_iIndex].bInvited = true;
			// mData is marked too, so the row's own state matches the shared list.
			mData.bInvited = true;
			goSendBtn.SetActive(false);
			Friend_Panel.Instance.SetRemainInviteCount(); //남은 셋팅 카운트
		}
	}
////==================================================================================================
// 초대 YES/NO 팝업 리턴
////==================================================================================================
	public void OnIsInvitePoupup(bool bYes)
	{
		if(bYes)
		{
			SendInviteMessage();
		}
	}
	public void IsSendInvitePopup()
	{
		// The name shown comes from the manager's lookup by idpProfile, not from mData.nickName.
		string strName = MonoSingleton<KakaoManager>.Instance.GetInviteUserNickName(mData.idpProfile);
		
		string msg = "'" + strName + "' 님에게\n카카오톡으로 초대 메시지를\n발송하시겠습니까?";
		
		RF2UI_Control.instance().popup_control.ShowPopupWithReturn(RF2UI_Popup_Control.PopupType.PB_YESNO, msg, OnIsInvitePoupup);
	}

////==================================================================================================
// 버튼
////==================================================================================================
	public void OnBtn(GameObject go)
	{
		switch(go.name)
		{	
		case "240_InviteBtn":         IsSendInvitePopup();          break;
		}
	}
}
