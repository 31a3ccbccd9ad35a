/*
 * Static texture cache keyed by the id exactly as given: adding replaces, a miss returns null,
 * removal also unloads unused assets.
 */
using UnityEngine;
using System.Collections.Generic;

public class KakaoProfileImgMgr {
	static Dictionary<string ,Texture2D> ProfileImgDic = new Dictionary<string, Texture2D>();
	
	public static void DeleteProfileImg(string fid)
	{
		// The key "f_-1" is never removed, so its texture stays cached.
		if (fid.Equals("f_-1")) {
			return;
		}
		
		//정보가 있다면
		if (ProfileImgDic.ContainsKey(fid)) {
			//제거
			ProfileImgDic.Remove(fid);
			
			Resources.UnloadUnusedAssets();
		}
	}

	public static void AddProfileImg(string fid, Texture2D tex) {

		//정보가 있다면
		if (ProfileImgDic.ContainsKey(fid)) {
			ProfileImgDic[fid] = tex;
		} else {
			ProfileImgDic.Add(fid, tex);
		}
	}
	
	/// <summary>
	/// 프로필 사진을 가져 옴
	/// </summary>
	public static Texture2D GetProfileImg(string fid)
	{
		//정보가 있다면
		if (ProfileImgDic.ContainsKey(fid)) {
			return ProfileImgDic[fid];
		}
		
		return null;
	}
};
