using UnityEngine;

public class FriendData {

	//카카오 로그인
	public bool isKakaoLogin;
	//닉네임
	public string nickName;
	//카카오 스토리 프로필 이미지
	public string profileImgUrl;
	
		
	/// <summary>
	/// Profile image URL defaults to an empty string when not given.
	/// </summary>
	public FriendData (bool bKakao, string nick, string imgUrl = "")
	{
		isKakaoLogin = bKakao;
		nickName = nick;
		profileImgUrl = imgUrl;
	}
}
