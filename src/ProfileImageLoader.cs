/*
 * Shows a profile picture on this object's UITexture. Requests made while disabled are stored and
 * replayed by OnEnable. An enabled request stops earlier downloads, then uses a texture cached in
 * KakaoManager, else downloads a known URL and caches it, else shows the default profile.
 * OnDisable stops downloads and drops pending requests.
 */
using UnityEngine;
using System.Collections;

public class ProfileImageLoader : MonoBehaviour
{
	UITexture texture;
	bool bEnabled = false;
	/// <summary>
	/// Only the latest pending request of each kind is kept, and both share mPlayerID; when both
	/// are pending, OnEnable replays only the player request.
	/// </summary>
	bool bExistLoadPlayer;
	bool bExistLoadUrl;

	string mPlayerID;
	string mProfileUrl;
	public void SetProfileByPlayer(string playerID)
	{
		if (!bEnabled) {
			bExistLoadPlayer = true;
			mPlayerID = playerID;
			return;
		}

		bExistLoadPlayer = false;
		
		//이미지 로딩 초기화(이전 로딩 정지)
		StopAllCoroutines();
		
		if (texture == null) {
			texture = GetComponent<UITexture>();
		}


		string profileKey = playerID;
		Texture2D profileImg = KakaoManager.GetProfileImg(profileKey);
		if (profileImg != null) {
			texture.mainTexture = profileImg;
		} else {
			string imgUrl = MonoSingleton<KakaoManager>.Instance.GetProfileImgUrl(playerID);
			if (string.IsNullOrEmpty(imgUrl) || imgUrl == "0")
			{
				texture.mainTexture = MonoSingleton<KakaoManager>.Instance.defaultProfile;
			}
			else
			{
				StartCoroutine(SetTexture(profileKey, imgUrl));
			}
		}
	}

	public void SetProfileWithUrl(string playerID, string profileUrl)
	{
		if (!bEnabled) {
			bExistLoadUrl = true;
			mPlayerID = playerID;
			mProfileUrl = profileUrl;

			return;
		}
		bExistLoadUrl = false;
		
		//이미지 로딩 초기화(이전 로딩 정지)
		StopAllCoroutines();
		
		if (texture == null) {
			texture = GetComponent<UITexture>();
		}

		// Ids shorter than two characters skip the cache: the URL is downloaded and the texture
		// not stored.
		if (string.IsNullOrEmpty(playerID) || playerID.Length < 2) {
			StartCoroutine(SetTexture(null, profileUrl));
			return;
		}
		
		string profileKey = playerID;
		Texture2D profileImg = KakaoManager.GetProfileImg(profileKey);
		if (profileImg != null) {
			texture.mainTexture = profileImg;
		} else {
			string imgUrl = MonoSingleton<KakaoManager>.Instance.GetProfileImgUrl(playerID);
			
			// The manager's URL is preferred and profileUrl is the fallback; "0" counts as no URL.
			if (string.IsNullOrEmpty(imgUrl) || imgUrl == "0")
			{
				//재시도
				if (string.IsNullOrEmpty(profileUrl) || profileUrl == "0")
				{
					texture.mainTexture = MonoSingleton<KakaoManager>.Instance.defaultProfile;
				} else {
					StartCoroutine(SetTexture(profileKey, profileUrl));
				}
			}
			else
			{
				StartCoroutine(SetTexture(profileKey, imgUrl));
			}
		}
	}

	/// <summary>
	/// A failed download leaves the current texture unchanged; with a null key the texture is shown
	/// but not cached.
	/// </summary>
	IEnumerator SetTexture(string profileKey, string url)
	{
		using (WWW www = new WWW(url))
		{
			yield return www;
			if (string.IsNullOrEmpty(www.error))
			{
				if (profileKey != null)
				{
					KakaoManager.AddProfileImg(profileKey, www.texture);
				}

				
				texture.mainTexture = www.texture;
			}
			
		}
	}

	public void SetDefault()
	{
		if (texture == null) {
			texture = GetComponent<UITexture>();
		}
		texture.mainTexture = MonoSingleton<KakaoManager>.Instance.defaultProfile;
	}
	
	void OnEnable()
	{
		bEnabled = true;

		if (bExistLoadPlayer) {
			SetProfileByPlayer(mPlayerID);
		} else if (bExistLoadUrl) {
			SetProfileWithUrl(mPlayerID, mProfileUrl);
		}
	}

	void OnDisable()
	{
		StopAllCoroutines();

		bEnabled = false;
		bExistLoadUrl = false;
		bExistLoadPlayer = false;
	}
};
