/*
 * Init creates the single shared FunnyKakao instance on its first call and then checks for
 * Android; GetContryCode returns string.Empty.
 */
using UnityEngine;

public class FunnyKakao
{
	static string androidClassName = "com.norvemex.kakaoplugin.FunnyKaKao";
	static AndroidJavaClass jc;

	static FunnyKakao ins;

	public FunnyKakao(){
	}
	
	public static void Init()
	{
		if( ins == null )
		{
			ins = new FunnyKakao();
		}
		
		if( Application.platform == RuntimePlatform.Android ){
			
		}
	}


	public static string GetContryCode(){
		string ret = string.Empty;
		
		return ret;
	}
}
