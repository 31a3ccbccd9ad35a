/*
 * Plays the result screen intro with iTween. RF2OnEnable resets every target to its start pose and
 * arms a flag. The next Update fades the screen in, starts the alpha, move, scale and rotation
 * tweens, and plays the sounds. Alpha tweens animate a Vector2 whose x selects an element and
 * whose y is the alpha, routed through the Change callbacks. The coin, buck and new fish
 * animations run only when _isNew is set, and OnDisable stops the tweens and restores the start
 * pose.
 */
using UnityEngine;

public class iTween_Result : MonoBehaviour {
	
	public GameObject[] _CoinBucksTransformTarget;
	public GameObject[] _CoinBucksAlphaTarget;
	public GameObject[] _NewFishTransformTarget;
	public GameObject[] _NewFishAlphaTarget;
	public GameObject[] _AlphaTarget;
	public GameObject[] _TransformTarget;
	public AudioClip[]  _SFXclip;
	
	private bool _isOnEnable		= false;
	private float _SFXvol;
	private bool _isNew				= false;
	
	private Vector3   _initValue    = Vector3.zero;
	private Vector3[] _initCoinBucksPos = new Vector3[4];
	
	/// <summary>
	/// Must run before TargetInitialization, which copies these positions back onto the coin and
	/// buck targets; until then all four are zero.
	/// </summary>
	public void FirstAwake( int mapIndex)
	{
		_initCoinBucksPos[0]		= new Vector3(-34.0f,-42.0f,0);
		_initCoinBucksPos[1]		= new Vector3(-13.0f,-33.0f,0);
		_initCoinBucksPos[2]		= new Vector3(-21.0f,-46.0f,0);
		_initCoinBucksPos[3]		= new Vector3(21.0f,-34.0f,0);
	}
	
	// Update is called once per frame
	void Update () 
	{

	// One-shot: the flag is cleared first, so the tweens start once per RF2OnEnable.
	if (_isOnEnable)
	{	
		_isOnEnable = false;
		RF2UI_Control.instance().ScreenFade.StartFadeIn( 0.4f );
		
		if (_isNew)
		{
			// x stays at i while y runs from 0 to 1, so element i fades in; for example, from
			// (2,0) to (2,1) fades element 2 in.
			for (int i =0 ; i < _CoinBucksAlphaTarget.Length; i++)
				iTween.ValueTo(gameObject,iTween.Hash("from",new Vector2(i,0),"to",new Vector2(i,1),"time",0.2f,"delay",0.63f,"onupdate","ChangeCoinBucksAlpha"));
		
			for (int i =0 ; i < _NewFishAlphaTarget.Length; i++)
				iTween.ValueTo(gameObject,iTween.Hash("from",new Vector2(i,0),"to",new Vector2(i,1),"time",0.23f,"delay",0.43f,"onupdate","ChangeNewFishAlpha"));
			// Element 0, which TargetInitialization leaves opaque, fades out.
			iTween.ValueTo(gameObject,iTween.Hash("from",new Vector2(0,1),"to",new Vector2(0,0),"time",0.23f,"delay",0.56f,"onupdate","ChangeAlpha"));	
		}
		// Element 1 flashes in over 0.1 s and fades out over the next 0.23 s, while element 2
		// fades in and stays.
		iTween.ValueTo(gameObject,iTween.Hash("from",new Vector2(1,0),"to",new Vector2(1,1),"time",0.1f,"delay",0.0f,"onupdate","ChangeAlpha"));
		iTween.ValueTo(gameObject,iTween.Hash("from",new Vector2(1,1),"to",new Vector2(1,0),"time",0.23f,"delay",0.1f,"onupdate","ChangeAlpha"));
		iTween.ValueTo(gameObject,iTween.Hash("from",new Vector2(2,0),"to",new Vector2(2,1),"time",0.1f,"delay",0.0f,"onupdate","ChangeAlpha"));
		
		if (_isNew)
		{	
		// MoveFrom starts each target 150 units lower in local y and eases it back to the position
		// taken from _initCoinBucksPos.
		for (int i =0 ; i <_CoinBucksTransformTarget.Length; i++)
			iTween.MoveFrom(_CoinBucksTransformTarget[i],iTween.Hash("y",-150f,"time",0.2f,"delay",0.63f,"easetype","easeOutBack","islocal",true));
		
		// New fish markers shrink from the 3.26 set in TargetInitialization down to 1.
		for (int i =0 ; i <_NewFishTransformTarget.Length; i++)
			iTween.ScaleTo(_NewFishTransformTarget[i],iTween.Hash("x",1f,"y",1f,"time",0.23f,"delay",0.43f,"easetype","easeOutBack","islocal",true));
		iTween.ScaleTo(_TransformTarget[0],iTween.Hash("x",8f,"y",8f,"time",0.23f,"delay",0.56f,"islocal",true));
		}
		
		// iTween RotateBy counts full turns, so this spins one turn every 10 s in a loop.
		// Meanwhile the scale pops from 0 to 2.82 and settles at 1.
		iTween.RotateBy(_TransformTarget[1],iTween.Hash("z",-1f,"time",10f,"delay",0f,"islocal",true,"looptype","loop","easetype","linear"));
		iTween.ScaleTo(_TransformTarget[1],iTween.Hash("x",2.82f,"y",2.82f,"time",0.10f,"delay",0.0f,"islocal",true,"easetype","easeOutQuad"));
		iTween.ScaleTo(_TransformTarget[1],iTween.Hash("x",1f,"y",1f,"time",0.23f,"delay",0.1f,"islocal",true,"easetype","easeOutBack"));
		
		_SFXvol = SettingData.Instance().soundVolume;
		if (_isNew)
			iTween.Stab(gameObject,iTween.Hash("delay",0.46f,"audioclip",_SFXclip[1],"pitch",1f,"volume",_SFXvol));
		iTween.Stab(gameObject,iTween.Hash("delay",0.0f,"audioclip",_SFXclip[0],"pitch",1f,"volume",_SFXvol));
		_isNew = false;
	}
	}
	
	
	public void RF2OnEnable()
	{
		TargetInitialization();
		
		_isOnEnable = true;
		_isNew = true;
	}
	
	void OnDisable()
	{
		if(gameObject.GetComponent<iTween>() != null)
			iTweenStop();
		
		TargetInitialization();
		try{
		// Errors from the camera fade are swallowed.
		iTween.CameraFadeTo(0,0);
		}catch{}
		// iTween.Stab adds an AudioSource when none exists, and it is removed here so it does not
		// stay on the object.
		if (GetComponent<AudioSource>() != null)
			Destroy(GetComponent<AudioSource>());
	}
	
	private void ChangeAlpha(Vector2 _AlphaValue)
	{
		_AlphaTarget[(int)_AlphaValue.x].GetComponent<UISprite>().alpha = _AlphaValue.y;
	}
	
	private void ChangeCoinBucksAlpha(Vector2 _AlphaValue)
	{
		// Elements 0 and 2 are sprites and 1 and 3 are labels; any other index is ignored.
		switch((int)_AlphaValue.x)
		{
		case 0 : case 2 :
		_CoinBucksAlphaTarget[(int)_AlphaValue.x].GetComponent<UISprite>().alpha = _AlphaValue.y;
			break;
		case 1 : case 3 :
		_CoinBucksAlphaTarget[(int)_AlphaValue.x].GetComponent<UILabel>().alpha = _AlphaValue.y;
			break;
		}
	}
	
	private void ChangeNewFishAlpha(Vector2 _AlphaValue)
	{
		_NewFishAlphaTarget[(int)_AlphaValue.x].GetComponent<UISprite>().alpha = _AlphaValue.y;
	}
	
	
	private void TargetInitialization()
	{
		
		for (int i =0 ; i < _CoinBucksAlphaTarget.Length; i++)
		{
		switch(i)
		{
		case 0 : case 2 :
		_CoinBucksAlphaTarget[i].GetComponent<UISprite>().alpha = 0;
			break;
		case 1 : case 3 :
		_CoinBucksAlphaTarget[i].GetComponent<UILabel>().alpha = 0;
			break;
		}
		}
		
		for (int i =0 ; i < _NewFishAlphaTarget.Length; i++)
		{
			_NewFishAlphaTarget[i].GetComponent<UISprite>().alpha = 0;
		}
		
		
		// Element 0 starts fully visible so the intro can fade it out, and the rest start hidden.
		_AlphaTarget[0].GetComponent<UISprite>().alpha = 1;
		for (int i =1 ; i < _AlphaTarget.Length; i++)
		{
			_AlphaTarget[i].GetComponent<UISprite>().alpha = 0;
		}
		
		// Reads _initCoinBucksPos by index, so at most four coin and buck targets are supported.
		for (int i =0 ; i <_CoinBucksTransformTarget.Length; i++)
			_CoinBucksTransformTarget[i].transform.localPosition = _initCoinBucksPos[i];
		
		_initValue.Set(3.26f,3.26f,3.26f);
		for (int i =0 ; i <_NewFishTransformTarget.Length; i++)
			_NewFishTransformTarget[i].transform.localScale = _initValue;		
		_TransformTarget[0].transform.localScale = Vector3.zero;
		_TransformTarget[1].transform.localScale = Vector3.zero;
		_TransformTarget[1].transform.localEulerAngles = Vector3.zero;
	}
	
	private void iTweenStop()
	{
		iTween.Stop(gameObject);
		for (int i =0 ; i < _TransformTarget.Length; i++)
			iTween.Stop(_TransformTarget[i]);
	}
	
	/// <summary>
	/// Calling this after RF2OnEnable and before the next Update turns off the new-item animations
	/// for that run, because RF2OnEnable sets the flag to true.
	/// </summary>
	public void SetIsNew(bool isNew)
	{
		_isNew = isNew;
	}
}
