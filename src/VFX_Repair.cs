/*
 * Runs a one-shot repair effect each time its object is activated. Awake configures the parts and
 * deactivates the object. OnEnable shows a fully transparent popup backdrop, blocks store closing
 * and arms the effect. The next Update starts the smoke and spark particles and a sound, starts
 * the position animation once the timer passes _ParticleDelay, and after _EndTime deactivates the
 * object and calls ShopInven.Instance.EndRepairEff. OnDisable stops and clears everything so the
 * sequence can replay on the next activation.
 */
using UnityEngine;

public class VFX_Repair : MonoBehaviour {

    public ParticleSystem	_SmokeParticle;
    public ParticleSystem	_SparkParticle;
    public Animation		_ParticlePosAni;
    public float			_ParticleDelay;
    public float			_EndTime = 2f;

    private float			_FTime;
    private bool			_isEnable;
    private bool			_isTween;
    private bool			_isAnimationPlayed;

    private float			_SFXvol;
    public AudioClip		_SFXclip;
	
	private void Awake () {
        gameObject.SetActive(false);

        _isEnable = false;
        
        // Both particle systems are made non-looping and stopped, so they play only when Update
        // starts them after an enable.
        _SmokeParticle.playOnAwake = false;
        _SmokeParticle.loop = false;
        _SmokeParticle.Stop();
        _SmokeParticle.startDelay = _ParticleDelay;

        _SparkParticle.playOnAwake = false;
        _SparkParticle.loop = false;
        _SparkParticle.Stop();
        _SparkParticle.startDelay = _ParticleDelay;

        _ParticlePosAni.playAutomatically = false;
        _ParticlePosAni.wrapMode = WrapMode.Once;
        _ParticlePosAni.Stop();

        _FTime = 0;
    }

    // Update is called once per frame
    void Update() {
        // _FTime counts seconds since the last enable, and this frame's time is added before the
        // checks, so with _ParticleDelay 0.5 the animation starts on the first frame where the
        // total exceeds 0.5.
        if (_isEnable) {
            _FTime += Time.deltaTime;

            // _isTween is a one-frame latch set by OnEnable, so the particles and the sound start
            // once per activation.
            if (_isTween) {
                _isTween = false;

                _SmokeParticle.startDelay = _ParticleDelay;
                _SmokeParticle.Play();

                _SparkParticle.startDelay = _ParticleDelay;
                _SparkParticle.Play();

                _SFXvol = SettingData.Instance().soundVolume;
                // The clip is played at the current global sound volume; OnDisable removes any
                // AudioSource left on this object afterwards.
                iTween.Stab(gameObject, iTween.Hash("audioclip", _SFXclip, "pitch", 1f, "volume", _SFXvol));
            }

            if ((_FTime > _ParticleDelay) && (_isAnimationPlayed == false)) {
                _isAnimationPlayed = true;

                _ParticlePosAni.Play();
            }

            // Deactivating here fires OnDisable, which resets the timer and flags; the backdrop is
            // then hidden, its alpha goes back to 0.5 and the store may close again.
            if (_FTime > _EndTime) {
                gameObject.SetActive(false);

                RF2UI_Control.instance().popup_control.Popup_Back.SetActive(false);
                RF2UI_Control.instance().popup_control.Popup_Back_Sprite.alpha = 0.5f;
                ShopInvenMgr.Instance.ISCanNotCloseStore = false;

                ShopInven.Instance.EndRepairEff();
            }
        }
    }

    /// <summary>
    /// OnEnable does the UI locking at once, while the visible effect waits for the next Update.
    /// </summary>
    private void OnEnable() {
        RF2UI_Control.instance().popup_control.Popup_Back.SetActive(true);
        RF2UI_Control.instance().popup_control.Popup_Back_Sprite.alpha = 0f;
        ShopInvenMgr.Instance.ISCanNotCloseStore = true;

        _isEnable = true;
        _isTween = true;

        _FTime = 0;
    }

    private void OnDisable() {
        iTween.Stop(gameObject);

        _SmokeParticle.Stop();
        _SmokeParticle.Clear();
        _SparkParticle.Stop();
        _SparkParticle.Clear();

        _ParticlePosAni.Stop();

        _FTime = 0;

        _isEnable = false;
        _isTween = false;
        _isAnimationPlayed = false;

        // The AudioSource is looked up again after the null check and destroyed, so the object
        // holds no audio component between plays.
        if (gameObject.GetComponent<AudioSource>() != null) {
            Destroy(gameObject.GetComponent<AudioSource>());
        }
    }
}
