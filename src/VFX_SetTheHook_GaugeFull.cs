/*
 * Plays the gauge-full sequence whenever another component sets `_isFull`. While the flag is set,
 * Update loops the blink sound, shows the blink sprites on the first frame, and starts their
 * colour tweens one after another, `_interVal` seconds apart. After 0.7 s it swaps the blinks for
 * the overlight tween, shot sound and sparkle particles, then clears `_isFull` and its counters so
 * a later full replays the sequence. `StartFeverTime` cancels a sequence in progress.
 * `EndOverLight` shows the battle's hook slider.
 */
using UnityEngine;

public class VFX_SetTheHook_GaugeFull : MonoBehaviour {
	
	/// <summary>
	/// `_FTime` is the time since the sequence began; `_isPlayAble` counts blink tweens started (0
	/// to 5) and gates which one starts next.
	/// </summary>
	private float		_FTime;							// Animation Time
	public bool		 	_isFull;
	public float		_interVal 		=	0.1f;
	private int 		_isPlayAble;
	
	/// <summary>
	/// Update indexes entries 0 to 4, so this needs at least five tweens.
	/// </summary>
	public TweenColor[]		_Blink_Sprite;					// Blink_Sprite
	public TweenColor		_OverLight_Sprite;				// OverLight_Sprite Sprite
	private float			_SFXvol;						// SFX Volumn
	public AudioSource		_SoundGO_Blink;					// SFX Sound GameObject 1
	public AudioSource 		_SoundGO_ParticleShot;			// SFX Sound GameObject 2
	public ParticleSystem	_SparkleShot_ParticleSystem;	// Sparkle Shot Particle.
	
	
	/// <summary>
	/// Hides every sprite and stops sounds and particles without looping or auto-play, so nothing
	/// shows until `_isFull` is set.
	/// </summary>
	private void Awake(){
		// GameObject Set Disable
		for(int i=0;i < _Blink_Sprite.Length ; i++){
			_Blink_Sprite[i].gameObject.SetActive(false);
			_Blink_Sprite[i].enabled = false;
		}
		_OverLight_Sprite.gameObject.SetActive(false);
		_OverLight_Sprite.enabled = false;
		
		_SoundGO_Blink.Stop();
		_SoundGO_Blink.playOnAwake = false;
		_SoundGO_Blink.loop = false;
		_SoundGO_ParticleShot.Stop();
		_SoundGO_ParticleShot.playOnAwake = false;
		_SoundGO_ParticleShot.loop = false;
		
		_SparkleShot_ParticleSystem.Stop();
		_SparkleShot_ParticleSystem.playOnAwake = false;
		_SparkleShot_ParticleSystem.loop = false;
	}
	
	
	
	private void Update(){
	
		if(_isFull)
		{

			// The blink sound restarts each time it finishes while full, taking the current
			// settings volume on each play.
			if(!_SoundGO_Blink.isPlaying){ // play
				
				_SFXvol = SettingData.Instance().soundVolume;
				_SoundGO_Blink.volume = _SFXvol;
				_SoundGO_Blink.Stop();
				_SoundGO_Blink.Play();
			} // play
			
			// `_FTime` is exactly 0 only on the first frame after a reset, so the sprites are
			// switched on once per sequence.
			if(_FTime == 0){
				for(int i =0; i < _Blink_Sprite.Length ; i++){
					_Blink_Sprite[i].gameObject.SetActive(true);
				}
			}
			
			_FTime += Time.deltaTime;
			
			// Blink Effect
			if(_isPlayAble == 0){
				
				_Blink_Sprite[0].ResetToBeginning();
				_Blink_Sprite[0].enabled = true;
				_Blink_Sprite[0].PlayForward();
				_isPlayAble += 1;
			}
			
			if(_isPlayAble == 1 && _FTime > _interVal){
				
				_Blink_Sprite[1].ResetToBeginning();
				_Blink_Sprite[1].enabled = true;
				_Blink_Sprite[1].PlayForward();
				_isPlayAble += 1;
			}
			
			if(_isPlayAble == 2 && _FTime > _interVal * 2){
				
				_Blink_Sprite[2].ResetToBeginning();
				_Blink_Sprite[2].enabled = true;
				_Blink_Sprite[2].PlayForward();
				_isPlayAble += 1;
			}
			
			if(_isPlayAble == 3 && _FTime > _interVal * 3){
				
				_Blink_Sprite[3].ResetToBeginning();
				_Blink_Sprite[3].enabled = true;
				_Blink_Sprite[3].PlayForward();
				_isPlayAble += 1;
			}
			
			if(_isPlayAble == 4 && _FTime > _interVal * 4){
				
				_Blink_Sprite[4].ResetToBeginning();
				_Blink_Sprite[4].enabled = true;
				_Blink_Sprite[4].PlayForward();
				_isPlayAble += 1;
			}
			
			
			// OverLight & ParticleShot Effect
			if(_FTime > 0.7f){
				
				// OverLight
				for(int i=0;i < _Blink_Sprite.Length ; i++){
					_Blink_Sprite[i].gameObject.SetActive(false);
					_Blink_Sprite[i].enabled = false;
				}
				
				_OverLight_Sprite.gameObject.SetActive(true);
				_OverLight_Sprite.ResetToBeginning();
				_OverLight_Sprite.enabled = true;
				_OverLight_Sprite.PlayForward();
				
				// Sound
				_SFXvol = SettingData.Instance().soundVolume;
				_SoundGO_ParticleShot.volume = _SFXvol;
				_SoundGO_ParticleShot.Stop();
				_SoundGO_ParticleShot.Play();
				
				//Sparkle Shot Effect
				_SparkleShot_ParticleSystem.Clear();
				_SparkleShot_ParticleSystem.Play();
				
				// Init
				_isFull = false;
				_FTime = 0;
				_isPlayAble = 0;
				
			} // OverLight & ParticleShot Effect END
			
			
		} // Full END

	}
	
	/// <summary>
	/// Hides the blinks and clears the flags mid-sequence; the overlight tween, sounds and
	/// particles are left alone.
	/// </summary>
	public void StartFeverTime(){
		// Sparkling Effect 가 실행중 일때 Timescale 이 100배에 달해서 피버 타임 시작때 Blink 실행되면서 잠깐 번개 모양이 보이는 문제가 있음.
		// Sparkling Effect 가 종료되면 정상적으로 hide 됨.
		//February 20. 2015 꺼버림 
		for(int i =0; i < _Blink_Sprite.Length ; i++){
			_Blink_Sprite[i].gameObject.SetActive(false);
			_Blink_Sprite[i].enabled = false;
		}
		
		
		_isFull  		= false;
		_FTime 			= 0;
		_isPlayAble = 0;
	}
	
	
	public void EndOverLight(){
		// Acts only in the battle state, and only activates the slider and shows its hook button
		// when the slider is not already active.
		if(StateManager.Instance() != null && StateManager.Instance().gameState == eState.state_Battle){
			if(BattleUI.Instance().transform.parent.Find("UI Root_prefab_Reel").Find("SetTheHook_Slider").gameObject.activeSelf)
				return;

			BattleUI.Instance().transform.parent.Find("UI Root_prefab_Reel").Find("SetTheHook_Slider").gameObject.SetActive(true);
			BattleUI.Instance().transform.parent.Find("UI Root_prefab_Reel").Find("SetTheHook_Slider").gameObject.GetComponent<BattleSliderEvent>().ShowSetTheHookBtn(true);
		}
	}
	
} //Class END
