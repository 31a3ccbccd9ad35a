/*
 * Plays the timed catch-result animation: a screen fade-in, a particle burst, sliding panels,
 * badge icons for each set flag, and sounds, mostly scheduled as iTween delays from a single
 * Update. FirstAwake caches the coin positions, creates the fade camera and resets the targets.
 * RF2OnEnable clears all flags and arms the sequence. Flags set after that call and before the
 * next Update decide which parts play, and SetIconPos lays the badges out from them. OnDisable
 * stops the tweens and returns the targets to their start values so the sequence can run again.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTween_Result_Fish : MonoBehaviour
{
	public ParticleSystem _ParticleSystem;
	public GameObject[] _CoinBucksTransformTarget;
	public GameObject[] _CoinBucksAlphaTarget;
	public GameObject[] _NewFishTransformTarget;
	public GameObject[] _NewFishAlphaTarget;
	public GameObject[] _AlphaTarget;
	public GameObject[] _TransformTarget;

	public AudioClip[] _SFXclip;
	public GameObject _Sound_GO;
	bool _isOnEnable;
	float _SFXvol;

	// fade 연출
	public Texture2D cameraTexture;	
	private GameObject mFadeCamera;
	bool _isfaded;

	public bool _isNew;
	public bool _isBig;
	public bool _isRare;
	public bool _isBoss;
	public bool _isEpic;
	public bool _isQuest;
	public bool _isTournament;
	public bool _isDaily;
	public bool _isEvent;
	public bool _isEventBingo;
	
	private Vector3 _initValue = Vector3.zero;
	/// <summary>
	/// Start positions of the coin and bucks targets, recorded in FirstAwake. It has four slots, so
	/// _CoinBucksTransformTarget must have no more than four elements.
	/// </summary>
	private Vector3[] _initCoinBucksPos = new Vector3[4];
	/// <summary>
	/// Seconds taken off the later delays when no new fish is shown. It is 1.4 by default and 0 for
	/// a new fish, so the closing panel moves at 3.5 - 1.4 = 2.1 s without a new fish and at 3.5 s
	/// with one.
	/// </summary>
	private float _OffsetNotNew = 1.4f;

    public void FirstAwake()
    {
        // The fade camera doubles as a run-once guard, so a repeated call neither adds another
        // fade nor records positions again.
        if (null == mFadeCamera)
        {
            for (int i = 0; i < _CoinBucksTransformTarget.Length; i++)
            {
                _initCoinBucksPos[i] = _CoinBucksTransformTarget[i].transform.localPosition;
            }

            // Creates iTween's full-screen fade from cameraTexture at depth 200. It is hidden
            // right away until SetShowFaceCamera(true) is called.
            mFadeCamera = iTween.CameraFadeAdd(cameraTexture, 200);
            TargetInitialization();
            SetShowFaceCamera(false);
        }
    }

    public void SetShowFaceCamera(bool bShow)
    {
        try
        {
            // Falls back to finding the fade object by the name iTween gives it. Any exception is
            // swallowed, so the caller continues either way.
            if (null == mFadeCamera)
                mFadeCamera = GameObject.Find("iTween Camera Fade");

            if (mFadeCamera != null)
            {
                mFadeCamera.SetActive(bShow);
            }
        }
        catch
        { }
    }

    float mDelay = 2.3f;
    float mTime = 0.4f;
    public void WhiteOut()
    {
        iTween.CameraFadeTo(iTween.Hash("delay", mDelay, "amount", 1f, "time", mTime));
    }

	void Update()
	{
		// _isOnEnable is a one-shot trigger, so the whole sequence starts once per RF2OnEnable, on
		// the first Update after it.
		if(_isOnEnable)
		{
			_isOnEnable = false;

			// Fades the cover back to clear after 0.2 s over 0.466 s, once per arm.
			if(!_isfaded)
			{
				iTween.CameraFadeTo(iTween.Hash("delay",.2f, "amount",0f, "time", 0.466f));	
				_isfaded = true;
			}
			
			// No.1
			_ParticleSystem.Play();
			
			
			// No.2
			if(_isNew)
			{
				_OffsetNotNew = 0.0f;
				for(int i = 0; i < _CoinBucksAlphaTarget.Length; i++)
				{
					// Each ValueTo animates a Vector2: x stays fixed as the target index and y
					// runs from 0 to 1, which tells the callback which element to fade. Here coin
					// and bucks element i fades in over 0.2 s after 2.866 s, matching its MoveFrom
					// below.
					iTween.ValueTo(gameObject, iTween.Hash("from", new Vector2(System.Convert.ToSingle(i), 0f), "to", new Vector2(System.Convert.ToSingle(i), 1f), "time", 0.2f, "delay", 2.866f, "onupdate", "ChangeCoinBucksAlpha"));
				}
				
				for(int i = 0; i < _NewFishAlphaTarget.Length; i++)
				{
					iTween.ValueTo(gameObject, iTween.Hash("from", new Vector2(System.Convert.ToSingle(i), 0f), "to", new Vector2(System.Convert.ToSingle(i), 1f), "time", 0.23f, "delay", 2.666f, "onupdate", "ChangeNewFishAlpha"));
				}
					
				// Index 0 starts fully visible (see TargetInitialization) and fades out while
				// index 5 fades in, both at 2.8 s.
				iTween.ValueTo(gameObject, iTween.Hash("from", new Vector2(0f, 1f), "to", new Vector2(0f, 0f), "time", 0.23f, "delay", 2.8f, "onupdate", "ChangeAlpha"));
				iTween.ValueTo(gameObject, iTween.Hash("from", new Vector2(5f, 0f), "to", new Vector2(5f, 1f), "time", 0.166f, "delay", 2.8f, "onupdate", "ChangeAlpha"));				
			}			
			
			// Alpha indices 1 and 2 fade in for every result. The flag-gated indices 3, 4 and 6 to
			// 10 below use the same delays as their badge scale tweens in No.4.
			iTween.ValueTo(gameObject, iTween.Hash("from", new Vector2(1f, 0f), "to", new Vector2(1f, 1f), "time", 0.1f, "delay", 0.566f, "onupdate", "ChangeAlpha"));
			iTween.ValueTo(gameObject, iTween.Hash("from", new Vector2(2f, 0f), "to", new Vector2(2f, 1f), "time", 0.133f, "delay", 0.533f, "onupdate", "ChangeAlpha"));
			
			if(_isTournament)
				iTween.ValueTo(gameObject, iTween.Hash("from", new Vector2(3f, 0f), "to", new Vector2(3f, 1f), "time", 0.166f, "delay", 1.8f, "onupdate", "ChangeAlpha"));
			
			if(_isQuest)
				iTween.ValueTo(gameObject, iTween.Hash("from", new Vector2(4f, 0f), "to", new Vector2(4f, 1f), "time", 0.166f, "delay", 1.933f, "onupdate", "ChangeAlpha"));
			
			if(_isRare || _isBoss || _isEpic)
				iTween.ValueTo(gameObject, iTween.Hash("from", new Vector2(6f, 0f), "to", new Vector2(6f, 1f), "time", 0.166f, "delay", 2.066f, "onupdate", "ChangeAlpha"));
			
			if(_isBig)
				iTween.ValueTo(gameObject, iTween.Hash("from", new Vector2(7f, 0f), "to", new Vector2(7f, 1f), "time", 0.166f, "delay", 2.199f, "onupdate", "ChangeAlpha"));
			
			if(_isDaily)
				iTween.ValueTo(gameObject, iTween.Hash("from", new Vector2(8f, 0f), "to", new Vector2(8f, 1f), "time", 0.166f, "delay", 2.199f, "onupdate", "ChangeAlpha"));
			
			if(_isEvent)
				iTween.ValueTo(gameObject, iTween.Hash("from", new Vector2(9f, 0f), "to", new Vector2(9f, 1f), "time", 0.166f, "delay", 2.199f, "onupdate", "ChangeAlpha"));			
			
			if(_isEventBingo)
				iTween.ValueTo(gameObject, iTween.Hash("from", new Vector2(10f, 0f), "to", new Vector2(10f, 1f), "time", 0.166f, "delay", 2.199f, "onupdate", "ChangeAlpha"));
			
			if(_isNew)
			{				
				for(int j = 0; j < _CoinBucksTransformTarget.Length; j++)
				{
					// MoveFrom starts each coin target 150 units lower and eases it back to its
					// current position, which TargetInitialization restores from
					// _initCoinBucksPos.
					iTween.MoveFrom(_CoinBucksTransformTarget[j], iTween.Hash("y", -150f, "time", 0.2f, "delay", 2.866f, "easetype", "easeOutBack", "islocal", true));
				}			
			
				for(int k = 0; k < _NewFishTransformTarget.Length; k++)
				{
					iTween.ScaleTo(_NewFishTransformTarget[k], iTween.Hash("x", 1f, "y", 1f, "time", 0.23f, "delay", 2.666f, "easetype", "easeOutBack", "islocal", true));
				}

				// 블러 떄문에 
				iTween.ScaleTo(_TransformTarget[0], iTween.Hash("x", 8f, "y", 8f, "time", 0.23f, "delay", 2.8f, "islocal", true, "easetype", "linear"));
				// Turns the crosshair one full turn every 15 s in a loop, and scales it from 1.8
				// down to 1 at 2.933 s.
				iTween.RotateBy(_TransformTarget[11], iTween.Hash("z", -1f, "time", 15f, "delay", 0f, "islocal", true, "looptype", "loop", "easetype", "linear"));
				iTween.ScaleTo(_TransformTarget[11], iTween.Hash("x", 1f, "y", 1f, "time", 0.133f, "delay", 2.933f, "islocal", true, "easetype", "linear"));
			}
			
			// Part1 spins a turn every 10 s and scales from 0 to 2.82, then back to 1. The second
			// ScaleTo starts at 0.666 s, just as the first (0.566 + 0.1) ends.
			iTween.RotateBy(_TransformTarget[1], iTween.Hash("z", -1f, "time", 10f, "delay", 0f, "islocal", true, "looptype", "loop", "easetype", "linear"));
			iTween.ScaleTo(_TransformTarget[1], iTween.Hash("x", 2.82f, "y", 2.82f, "time", 0.1f, "delay", 0.566f, "islocal", true, "easetype", "linear"));
			iTween.ScaleTo(_TransformTarget[1], iTween.Hash("x", 1f, "y", 1f, "time", 0.23f, "delay", 0.666f, "islocal", true, "easetype", "linear"));
			iTween.ScaleTo(_TransformTarget[3], iTween.Hash("x", 1f, "y", 1f, "time", 0.133f, "delay", 0.533f, "islocal", true, "easetype", "linear"));
			
			//fade ?  눈부심 part1 		
			iTween.RotateBy(_TransformTarget[4], iTween.Hash("x", -1f, "time", 10f, "delay", 0f, "islocal", true, "looptype", "loop", "easetype", "linear"));
			iTween.ScaleTo(_TransformTarget[4], iTween.Hash("x", 300f, "y", 300f, "z", 300f, "time", 0.3f, "delay", 0.5f, "islocal", true, "easetype", "easeOutBack"));
			
			// No.3				
			for(int l = 5; l < 9; l++)
			{						
				// Panels 5 to 8 slide from x 600 to 0, staggered by 0.066 s (1.133, 1.199, 1.265
				// and 1.331 s). Each reports its index to onMoveTargetEnd.
				iTween.MoveTo(_TransformTarget[l], iTween.Hash("x", 0f, "time", 0.333f, "delay", 1.133f + (0.066f * (l - 5)), "islocal", true, "easetype", "easeOutExpo", "oncomplete", "onMoveTargetEnd", "oncompleteparams", l, "oncompletetarget", gameObject));
			}		
			
			// No.4			
			if(_isTournament)
				iTween.ScaleTo(_TransformTarget[19], iTween.Hash("x", 1f, "y", 1f, "time", 0.433f, "delay", 1.8f, "islocal", true, "easetype", "easeOutBack"));
			if(_isQuest)
				iTween.ScaleTo(_TransformTarget[18], iTween.Hash("x", 1f, "y", 1f, "time", 0.433f, "delay", 1.933f, "islocal", true, "easetype", "easeOutBack"));
				
			if(_isRare || _isBoss || _isEpic)				
				iTween.ScaleTo(_TransformTarget[10], iTween.Hash("x", 1f, "y", 1f, "time", 0.433f, "delay", 2.066f, "islocal", true, "easetype", "easeOutBack"));
				
			if(_isBig)								
				iTween.ScaleTo(_TransformTarget[9], iTween.Hash("x", 1f, "y", 1f, "time", 0.433f, "delay", 2.199f, "islocal", true, "easetype", "easeOutBack"));
			
			if(_isDaily)
				iTween.ScaleTo(_TransformTarget[20], iTween.Hash("x", 1f, "y", 1f, "time", 0.433f, "delay", 2.199f, "islocal", true, "easetype", "easeOutBack"));
			
			if(_isEvent)
				iTween.ScaleTo(_TransformTarget[21], iTween.Hash("x", 1f, "y", 1f, "time", 0.433f, "delay", 2.199f, "islocal", true, "easetype", "easeOutBack"));
			
			if(_isEventBingo)
				iTween.ScaleTo(_TransformTarget[22], iTween.Hash("x", 1f, "y", 1f, "time", 0.433f, "delay", 2.199f, "islocal", true, "easetype", "easeOutBack"));
			
			// No.5
			if(!_TransformTarget[14].gameObject.activeSelf)
				_TransformTarget[14].gameObject.SetActive(true);
				
			iTween.MoveTo(_TransformTarget[14], iTween.Hash("x", 0f, "time", 0.733f, "delay", 3.5f - _OffsetNotNew, "islocal", true, "easetype", "easeInOutExpo"));
			
			//튜토리얼
			if (!RF2UI_Control.instance().m_bIsBattleQuest)
			{
				iTween.MoveTo(_TransformTarget[17], iTween.Hash("y", -510f, "time", 0.333f, "delay", 3.9f - _OffsetNotNew, "islocal", true, "easetype", "easeOutBack", "oncomplete", "OnBtnMoveEnd", "oncompletetarget", gameObject));
			}
			else
			{
				
				m_fDelayBtn = 3.9f - _OffsetNotNew;
				StartCoroutine(MoveBtn());
				
			}
			
			// The volume is read on each play, so a changed setting applies to the next result.
			_SFXvol = SettingData.Instance().soundVolume;
			
			// sfx
			iTween.Stab(gameObject, iTween.Hash("delay", .633f, "audioclip", _SFXclip[0], "pitch", 1f, "volume", _SFXvol));
			
			// Clip 1 plays for any badge flag and sounds from _Sound_GO. Clips 0, 2 and 3 sound
			// from this object, so _SFXclip needs four entries.
			if(_isBig || _isRare || _isBoss || _isEpic || _isTournament || _isQuest || _isDaily || _isEvent || _isEventBingo)
				iTween.Stab(_Sound_GO, iTween.Hash("delay", 1.733f, "audioclip", _SFXclip[1], "pitch", 1f, "volume", _SFXvol));
				
			if(_isNew)
				iTween.Stab(gameObject, iTween.Hash("delay", 2.7f, "audioclip", _SFXclip[2], "pitch", 1f, "volume", _SFXvol));
			
			iTween.Stab(gameObject, iTween.Hash("delay", 3.8f - _OffsetNotNew, "audioclip", _SFXclip[3], "pitch", 1f, "volume", _SFXvol));
		}
	}
	float m_fDelayBtn;
	bool m_bStartMoveBtn;
	IEnumerator MoveBtn()
	{
	
		yield return new WaitForSeconds(m_fDelayBtn);
	
		// Polls every frame until SetBtnMove is called. Until then the button stays at y -670.
		while (!m_bStartMoveBtn)
		{
			yield return new WaitForEndOfFrame();
		}
	
		iTween.MoveTo(_TransformTarget[17], iTween.Hash("y", -510f, "time", 0.333f, "delay", 0, "islocal", true, "easetype", "easeOutBack", "oncomplete", "OnBtnMoveEnd", "oncompletetarget", this.gameObject));
		
	}
	public void SetBtnMove()
	{
		m_bStartMoveBtn = true;
	}

    public void RF2OnEnable()
    {
		//튜토리얼 체크
		m_bStartMoveBtn = false;
		
        // Arms Update, re-enables the fade-in and clears every flag. Flags therefore take effect
        // only when set after this call.
        _isOnEnable = true;
        _isfaded = false;
        _ParticleSystem.Stop();
        _OffsetNotNew = 1.4f;
        _isNew = false;
        _isBig = false;
        _isRare = false;
        _isBoss = false;
        _isEpic = false;
        _isTournament = false;
        _isQuest = false;
        _isDaily = false;
        _isEvent = false;
        _isEventBingo = false;
    }

    void OnDisable()
    {
        // Stops the tweens on this object and on each non-null _TransformTarget, but only when
        // this object has an iTween component.
        if (null != gameObject.GetComponent<iTween>())
        {
            iTweenStop();
        }
        
        TargetInitialization();
		try
		{
        	// Sets the fade to clear at once; any exception is swallowed.
        	iTween.CameraFadeTo(0, 0);
		}
		catch
		{}

        _ParticleSystem.Stop();

        // iTween.Stab plays through an AudioSource on its target. Removing it here means the next
        // play starts without one on this object.
        if (null != GetComponent<AudioSource>())
        {
            DestroyObject(GetComponent<AudioSource>());
        }
    }


	void onMoveTargetEnd(int val)
	{
		// Panel 8 has the latest start of the staggered slide, so BattleResultTournament runs
		// after the last panel arrives.
		if(val == 8)
			RF2UI_Control.instance().BattleResultTournament();
	}
	
	void OnBtnMoveEnd()
	{
		// 리절트 패널의 움직임이 끝나고 Exp 등의 활성화가 끝난 후 버튼이 움직임.
		RF2UI_Control.instance().EndResultButtonMove();
	}
	
	void ChangeAlpha(Vector2 _AlphaValue)
	{
		// Convert.ToInt32 turns the x carried by ValueTo back into the _AlphaTarget index, and y
		// is the alpha. Each target needs a UISprite.
		_AlphaTarget[Convert.ToInt32(_AlphaValue.x)].GetComponent<UISprite>().alpha = _AlphaValue.y;
	}
	
	void ChangeCoinBucksAlpha(Vector2 _AlphaValue)
	{
		// Elements 0 and 2 are sprites and 1 and 3 are labels. Any other index is ignored, so it
		// never changes alpha.
		switch(Convert.ToInt32(_AlphaValue.x))
		{
		case 0:
		case 2:
			_CoinBucksAlphaTarget[Convert.ToInt32(_AlphaValue.x)].GetComponent<UISprite>().alpha = _AlphaValue.y;
			break;
		case 1:
		case 3:
			_CoinBucksAlphaTarget[Convert.ToInt32(_AlphaValue.x)].GetComponent<UILabel>().alpha = _AlphaValue.y;
			break;
		}
	}
	
	void ChangeNewFishAlpha(Vector2 _AlphaValue)
	{
		_NewFishAlphaTarget[Convert.ToInt32(_AlphaValue.x)].GetComponent<UISprite>().alpha = _AlphaValue.y;
	}
	
	void TargetInitialization()
	{	
        // simulation start
        _ParticleSystem.Simulate(0f, false, true);
        _ParticleSystem.startDelay = 0.666f;

		for(int i = 0; i < _CoinBucksAlphaTarget.Length; i++)
		{
			switch(i)
			{
			case 0:
			case 2:
				_CoinBucksAlphaTarget[i].GetComponent<UISprite>().alpha = 0.0f;
				break;
			case 1:
			case 3:
				_CoinBucksAlphaTarget[i].GetComponent<UILabel>().alpha = 0.0f;
				break;
			}

		}
		
		for(int i = 0; i < _NewFishAlphaTarget.Length; i++)
		{
			_NewFishAlphaTarget[i].GetComponent<UISprite>().alpha = 0.0f;
		}
		
		// fade 와 십자선 alpha
		for(int i = 0; i < _AlphaTarget.Length; i++)
		{
			// Only index 0 starts visible, because the new-fish path fades it out rather than in.
			if(i == 0)
			{
				_AlphaTarget[0].GetComponent<UISprite>().alpha = 1f;
			}
			else
			{
				_AlphaTarget[i].GetComponent<UISprite>().alpha = 0.0f;
			}
		}
		
		for(int i = 0; i < _CoinBucksTransformTarget.Length; i++)
		{
			// Puts the coin targets back where FirstAwake found them, so the next MoveFrom rises
			// to the same place.
			_CoinBucksTransformTarget[i].transform.localPosition = _initCoinBucksPos[i];
		}
		
		_initValue.Set(3.26f, 3.26f, 3.26f);
		for(int i = 0; i < _NewFishTransformTarget.Length; i++)
		{
			_NewFishTransformTarget[i].transform.localScale = _initValue;
		}
		
		// fade 블러 scale
		_TransformTarget[0].transform.localScale = Vector3.zero;
		
		// part1
		_TransformTarget[1].transform.localScale = Vector3.zero;
		_TransformTarget[1].transform.localEulerAngles = Vector3.zero;
		
		// part2
		_initValue.Set(0f, 210f, 3.26f);
		_TransformTarget[2].transform.localPosition = _initValue;
		
		// part3
		_initValue.Set(2.68f, 2.68f, 1f);
		_TransformTarget[3].transform.localScale = _initValue;
		
		// fade 눈부심 part1
		_TransformTarget[4].transform.localScale = Vector3.one;
		_initValue.Set(90f, 0f, 0f);
		_TransformTarget[4].transform.localEulerAngles = _initValue;
		
		// part4
		_initValue.Set(600f, 0f, 0f);
		// These start values match the tweens' end points. Panels 5 to 8 sit at x 600 and go to 0.
		// Badges sit at 2.35 and scale to 1. Panel 14 sits at x 920 and goes to 0. The button sits
		// at y -670 and goes to -510.
		for(int i = 5; i < 9; i++)
		{
			_TransformTarget[i].transform.localPosition = _initValue;
		}
		
		_initValue.Set(2.35f, 2.35f, 1f);
		_TransformTarget[9].transform.localScale = _initValue;
		_TransformTarget[10].transform.localScale = _initValue;
		_TransformTarget[18].transform.localScale = _initValue;
		_TransformTarget[19].transform.localScale = _initValue;
		//@ 일일미션 추가
		_TransformTarget[20].transform.localScale = _initValue;
		
		//십자선
		_initValue.Set(1.8f, 1.8f, 1f);
		_TransformTarget[11].transform.localScale = _initValue;
		_TransformTarget[11].transform.localEulerAngles = Vector3.zero;
		
		// part6
		_initValue.Set(920f, 0f, 0f);
		_TransformTarget[14].transform.localPosition = _initValue;
		
		// part7
		_initValue.Set(0f, -670f, 0f);
		_TransformTarget[17].transform.localPosition = _initValue;
	}

    void iTweenStop()
    {
        iTween.Stop(gameObject);

        for (int i = 0; i < _TransformTarget.Length; i++)
        {
            if (null != _TransformTarget[i])
            {
                iTween.Stop(_TransformTarget[i]);
            }
        }
    }
	
	public void SetIsNew(bool isNew)
	{
		_isNew = isNew;
	}
	
	public void SetIsBig(bool isBig)
	{
		_isBig = isBig;
	}
	
	public void SetIsRare(bool isRare)
	{
		_isRare = isRare;
	}
	
	public void SetIconPos()
	{
		// Lays the badges out left to right from the tournament badge, each shown badge pushing
		// the next one 24 units right. For example, with tournament and rare set, quest goes to
		// x+24, rare also goes to x+24 because quest is off, and new/big goes to x+48.
		Vector3 tempPos = _TransformTarget[19].transform.localPosition;
        if (_isTournament)
        {
            tempPos.x += 24f;
        }
		//quest
		_TransformTarget[18].transform.localPosition = tempPos;
	
		if(_isQuest)
		{
			int qKind = RF2UI_Control.instance().m_iIndeicateQKind;
			_TransformTarget[18].GetComponent<UISprite>().spriteName = "con_q"+qKind;
			tempPos.x += 24f;
		}
		//rare
		_TransformTarget[10].transform.localPosition = tempPos;
		
		if(_isRare || _isBoss || _isEpic)
		{
			// When several flags are set, rare wins over boss and boss wins over epic.
			if(_isRare)
			_TransformTarget[10].GetComponent<UISprite>().spriteName = "con_rare";
			else if(_isBoss)
			_TransformTarget[10].GetComponent<UISprite>().spriteName = "con_boss";
			else
			_TransformTarget[10].GetComponent<UISprite>().spriteName = "con_epic";
			tempPos.x += 24f;
		}
		
		//new
		_TransformTarget[9].transform.localPosition = tempPos;
		
		if(_isBig)
		{

			// The big flag shows either the new sprite or the big sprite, chosen by whether
			// m_iIndicateKindNew is 0.
			if(RF2UI_Control.instance().m_iIndicateKindNew == 0)
				_TransformTarget[9].GetComponent<UISprite>().spriteName = "con_new";
			else
				_TransformTarget[9].GetComponent<UISprite>().spriteName = "con_big";
			tempPos.x += 24f;
		}
		
		//daily
		_TransformTarget[20].transform.localPosition = tempPos;
		
		// The daily badge keeps its sprite and only shifts the event badge after it.
		if(_isDaily)
		{
			tempPos.x += 24f;
		}
		//event
		_TransformTarget[21].transform.localPosition = tempPos;
		
		//gf event
		if(_isEvent)
		{
			// The event badge sprite depends on whether the caught fish ID equals 801.
			if(EventManager.instance().mGoldFishEvent.mCatchFishID == 801)
			{
				_TransformTarget[21].GetComponent<UISprite>().spriteName = "con_goldfish0";
			}
			else
			{
				_TransformTarget[21].GetComponent<UISprite>().spriteName = "con_goldfish1";
			}
		}		

	}
}
