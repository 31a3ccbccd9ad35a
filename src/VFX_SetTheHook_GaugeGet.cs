/*
 * One pooled "points gained" effect, started by `ShowGetPointEffect` and finished by Update. The
 * show call activates and resets the object, records the start position, writes "+N" labels and
 * turns the points into bar units (0.01 each). Update first pops the point sprite, then flies it
 * toward `_EndPos` between `_TargetMoveTime` and `_GetTime`. Past `_GetTime` it plays the flare,
 * label tweens and sound, and adds to the player's bar, capping it at 1 and raising the full
 * effect. Past `_EndTime` it resets everything and deactivates itself.
 */
using UnityEngine;

public class VFX_SetTheHook_GaugeGet : MonoBehaviour {

	private float 		_FTime;						// Animation Time
	public float 		_TargetMoveTime = 0.2f;		// Gauge 획득 후 획득 포인트 소실 될때 까지의 시간 
	/// <summary>
	/// With the defaults, the pop happens at 0 s, the flight runs from 0.2 to 0.4 s, the award
	/// comes just after 0.4 s and cleanup after 1 s.
	/// </summary>
	public float 		_GetTime = 0.4f;			// Gauge에 획득 포인트 들어가는 시간
	public float 		_EndTime = 1f;				// 완전히 사라질때 시간
	
	
	public Transform[]	_StartPos;					// 획득 포인트 생성 위치
	public Transform	_EndPos;					// 도착 위치
	/// <summary>
	/// World position captured when shown; all movement and the final reset use it.
	/// </summary>
	private Vector3 	mStartPos;					// 획득 포인트 시작 위치를 저장함
	
	public TweenPosition		_GetPoint_Label_Position;	// Position Tween GetPoint_Label
	public TweenAlpha			_GetPoint_Label_Alpha;		// Alpha Tween GetPoint_Label
	public TweenScale			_GetPoint_Label_Scale;		// Scale Tween GetPoint_Label
	public TweenColor			_LightFlare_Sprite;			// LightFlare Sprite Tween
	public TweenScale			_Point_Sprite;				// Point Sprite Tween
	public TweenPosition 		_EndPos_Position;			// EndPoint Position Tween
	public GameObject 			_Point_Sprite_GO;			// Point Sprite GameObject
	
	private float		 		_SFXvol;					// SFX Volumn
	public AudioSource			_SoundGO_pointPop;			// Sound GameObject 1 (GetPoint_Sytem)
	public AudioSource 			_SoundGO_pointGet;			// Sound GameObject 2 (Gauge Get Point)

	
	
	/// <summary>
	/// `_BetweenTime` is the flight duration (0.4 - 0.2 = 0.2 s with the defaults); `_MoveValue` is
	/// the flight progress from 0 to 1.
	/// </summary>
	private float		 	_MoveValue;
	private float		 	_BetweenTime;
	
	/// <summary>
	/// `_isPop` true means a pop is pending; it is set in Awake and again at cleanup so each show
	/// pops exactly once.
	/// </summary>
	private bool			_isPop;		// Point Spark?
	private bool			_isMov;		// Point Moving?
	private bool			_isGet;		// 도착?
	
	/// <summary>
	/// Gates all of Update; it is set by `ShowGetPointEffect` and cleared at `_EndTime`.
	/// </summary>
	public bool				_isGetPoint;		// Getting point?

	/// <summary>
	/// Example: 3 points become 0.03 of the bar.
	/// </summary>
	float	fGetPointValue;//획득포인트의 실제값 0.01~ 0.05

	public GameObject GetPointGauge;
	
	private void Awake(){
		_Point_Sprite.gameObject.SetActive(false);
		_LightFlare_Sprite.gameObject.SetActive(false);
		_GetPoint_Label_Position.gameObject.SetActive(false);
		
		_GetPoint_Label_Position.enabled 	= false;
		_GetPoint_Label_Alpha.enabled 		= false;
		_GetPoint_Label_Scale.enabled 		= false;
		_LightFlare_Sprite.enabled 			= false;
		_Point_Sprite.enabled 				= false;
		_EndPos_Position.enabled 			= false;
		
		_SoundGO_pointPop.Stop();
		_SoundGO_pointPop.playOnAwake = false;
		_SoundGO_pointPop.loop = false;
		
		_SoundGO_pointGet.Stop();
		_SoundGO_pointGet.playOnAwake = false;
		_SoundGO_pointGet.loop = false;
		
		_isPop = true;
		GetPointGauge.SetActive(false);
	}
	
	public void ShowGetPointEffect( int getPoint , Transform startTrans )
	{

		gameObject.SetActive(true);
		// Unity runs Awake only once per object, so this explicit call is what resets tweens and
		// sounds when the pooled object is reused.
		Awake();

		_isGetPoint = true;
		
		// Copied as a value, so later movement of `startTrans` does not shift the effect.
		mStartPos = startTrans.position;
		
		fGetPointValue = getPoint*0.01f;//획득포인트의 실제값 0.01~ 0.05
		transform.Find("GetPoint_Label_pos").Find("GetPoint_Label").gameObject.GetComponent<UILabel>().text = "+"+getPoint;

		GetPointGauge.transform.position = mStartPos;
		GetPointGauge.transform.Find("GetPoint_Gauge_Label").gameObject.GetComponent<UILabel>().text = "+"+getPoint;
		GetPointGauge.SetActive(true);

		
		//Facebook Circle
		RF2UI_Control.instance().facebook_json.BattleLogGetFeverPoint( getPoint );	
	}
	
	
	private void Update(){
		if(_isGetPoint){
			
			_FTime += Time.deltaTime;
			
			// Point Pop
			if(_isPop){
				_isPop = false;
				_Point_Sprite.transform.position = mStartPos;
				_Point_Sprite.gameObject.SetActive(true);
				_Point_Sprite.ResetToBeginning(); 
				_Point_Sprite.enabled = true;
				_Point_Sprite.PlayForward();
				
				// Sound
				_SFXvol = SettingData.Instance().soundVolume;
				_SoundGO_pointPop.volume = _SFXvol;
				_SoundGO_pointPop.Stop();
				_SoundGO_pointPop.Play();
				
				// The end-position tween lasts exactly as long as the flight window.
				_BetweenTime = _GetTime - _TargetMoveTime;
				_EndPos_Position.duration = _BetweenTime;
				
				_isMov = true;
				_isGet = true;
			}
			
			// Point Move
			if(_FTime > _TargetMoveTime && _FTime < _GetTime){
				if(_isMov){ // fly to target
					_isMov = false;
					
					_EndPos_Position.ResetToBeginning();
					_EndPos_Position.enabled = true;
					_EndPos_Position.PlayForward();
				} // fly to target END
				
				// Example: at `_FTime` 0.3 the progress is (0.3 - 0.2) / 0.2 = 0.5; `TargetMov`
				// squares it to 0.25, so the sprite starts slowly and speeds up.
				_MoveValue = (_FTime - _TargetMoveTime) / _BetweenTime;
				TargetMov(_Point_Sprite_GO, _MoveValue);
				_isGet = true;
				
			} // Point Move END
			
			// Point Get!
			if(_FTime > _GetTime && _isGet){
				_isGet = false;
				
				// Point Gauge
				_Point_Sprite.gameObject.SetActive(false);
				_LightFlare_Sprite.gameObject.SetActive(true);
				_LightFlare_Sprite.ResetToBeginning(); 
				_LightFlare_Sprite.enabled = true;
				_LightFlare_Sprite.PlayForward();
				

				_GetPoint_Label_Position.gameObject.SetActive(true);
				_GetPoint_Label_Position.ResetToBeginning();
				_GetPoint_Label_Position.enabled = true;
				_GetPoint_Label_Position.PlayForward();
				
				_GetPoint_Label_Alpha.ResetToBeginning();
				_GetPoint_Label_Alpha.enabled = true;
				_GetPoint_Label_Alpha.PlayForward();
				
				_GetPoint_Label_Scale.ResetToBeginning();
				_GetPoint_Label_Scale.enabled = true;
				_GetPoint_Label_Scale.PlayForward();
				
				//Sound
				_SFXvol = SettingData.Instance().soundVolume;
				_SoundGO_pointGet.volume = _SFXvol;
				_SoundGO_pointGet.Stop();
				_SoundGO_pointGet.Play();
				
				// Gauge Grow~
				if(Player.Instance().SetTheHookBarValue < 1){
					 
					Player.Instance().SetTheHookBarValue += fGetPointValue;
					if(Player.Instance().SetTheHookBarValue >= 1)
					{
						Player.Instance().SetTheHookBarValue = 1;
						if(RF2UI_Control.instance().TensionGague_grp.FeverGaugeFullGrp._isFull == false)
							RF2UI_Control.instance().TensionGague_grp.FeverGaugeFullGrp._isFull = true;
					}
					// The gauge display gets the already-capped value.
					RF2UI_Control.instance().TensionGague_grp.FeverGauge.SetChangeValue( Player.Instance().SetTheHookBarValue );
				}
			} // Point Get! END
			
			// Cleanup re-arms `_isPop`, hides every part and deactivates the object, which also
			// stops Update.
			if(_FTime > _EndTime){
				_isGetPoint = false;
				_FTime = 0;
				_MoveValue = 0;
				_isPop = true;
				
				// Returns the flying sprite to the start so the next flight does not begin at the
				// target.
				_Point_Sprite_GO.transform.position = mStartPos;
				
				_Point_Sprite.gameObject.SetActive(false);
				_LightFlare_Sprite.gameObject.SetActive(false);
				_GetPoint_Label_Position.gameObject.SetActive(false);
				
				_GetPoint_Label_Position.enabled 	= false;
				_GetPoint_Label_Alpha.enabled 		= false;
				_GetPoint_Label_Scale.enabled 		= false;
				_LightFlare_Sprite.enabled 			= false;
				_Point_Sprite.enabled 				= false;
				_EndPos_Position.enabled 			= false;
				GetPointGauge.SetActive(false);
				gameObject.SetActive(false);
			}
		}
		
	}
	
	// Point Moving function
	private void TargetMov(GameObject _Point_Sprite_GO , float _MoveValue){
		_Point_Sprite_GO.transform.position = new Vector3(Mathf.Lerp(mStartPos.x, _EndPos.position.x, _MoveValue*_MoveValue), Mathf.Lerp(mStartPos.y, _EndPos.position.y, _MoveValue*_MoveValue), _Point_Sprite_GO.transform.position.z);
	}
}
