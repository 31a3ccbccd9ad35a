/*
 * Runs a one-shot upgrade effect each time its object is activated: two particle systems, a
 * delayed position animation, a sound and a UV sweep over a separate mesh whose tint brightens and
 * fades. OnEnable shows a fully transparent backdrop, blocks store closing and arms the effect.
 * The next Update zeroes the timer and starts everything. After _EndTime the object deactivates
 * itself and hands off to GetItemUI, GotchaUI or ShopInven depending on the two flags. OnDisable
 * stops and resets all parts for the next activation.
 */
using UnityEngine;

public class VFX_Upgrade : MonoBehaviour {

    public GameObject		_UVgeo;
    public ParticleSystem	_BlinkParticle;
    public ParticleSystem	_MagneticParticle;
    public Animation		_ParticlePosAni;
    public iTween.EaseType	_UVEaseType;
    public float			_UVTime = 0;
    public float			_UVDelay = 0;
    public float			_ParticleDelay;
    public float			_EndTime = 2f;
    public Color			_UVTextureCol;
    public bool				useInGotcha;
    public bool				useInGetItem;
    private float			_FTime;

    private bool			_isEnable;
    private bool			_isTween;
    private bool			_isAnimationPlayed;

    private float			_SFXvol;
    public AudioClip		_SFXclip;

    private void Awake() {
        gameObject.SetActive(false);

        _isEnable			= false;
        _isTween			= false;
        _isAnimationPlayed	= false;

        _BlinkParticle.playOnAwake	= false;
        _BlinkParticle.loop			= false;
        _BlinkParticle.Stop();
        _BlinkParticle.startDelay	= _ParticleDelay;

        _MagneticParticle.playOnAwake	= false;
        _MagneticParticle.loop			= false;
        _MagneticParticle.Stop();
        _MagneticParticle.startDelay	= _ParticleDelay;

        _ParticlePosAni.playAutomatically	= false;
        _ParticlePosAni.wrapMode = WrapMode.Once;
        _ParticlePosAni.Stop();

        _FTime = 0;

        // The UV mesh starts hidden with texture offset (0, 1) and a black tint until an effect
        // runs.
        _UVgeo.SetActive(false);
        _UVgeo.GetComponent<Renderer>().material.SetTextureOffset("_MainTex", new Vector2(0, 1));
        _UVgeo.GetComponent<Renderer>().material.SetColor("_TintColor", Color.black);
    }

    // Update is called once per frame
    void Update() {
        if (_isEnable) {
            _FTime += Time.deltaTime;

            if (_isTween) {
                // The timer is zeroed here rather than in OnEnable, so timing starts from the
                // frame the effect actually begins.
                _FTime = 0;
                _isTween = false;

                _BlinkParticle.startDelay = _ParticleDelay;
                _BlinkParticle.Play();

                _MagneticParticle.startDelay = _ParticleDelay;
                _MagneticParticle.Play();

                _UVgeo.SetActive(true);
                // iTween drives a value from 1 to -1 over _UVTime after _UVDelay and calls
                // ChangeUV by name with each value.
                iTween.ValueTo(gameObject, iTween.Hash("from", 1f, "to", -1f, "time", _UVTime, "delay", _UVDelay, "onupdate", "ChangeUV", "easetype", _UVEaseType));

                _SFXvol = SettingData.Instance().soundVolume;
                iTween.Stab(gameObject, iTween.Hash("audioclip", _SFXclip, "pitch", 1f, "volume", _SFXvol));
            }

            // Once _FTime passes _ParticleDelay the position animation plays once;
            // _isAnimationPlayed keeps it from restarting on later frames.
            if ((_FTime > _ParticleDelay) && (_isAnimationPlayed == false)) {
                _isAnimationPlayed = true;

                _ParticlePosAni.Play();
            }

            if (_FTime > _EndTime) {
                gameObject.SetActive(false);

                RF2UI_Control.instance().popup_control.Popup_Back.SetActive(false);
                RF2UI_Control.instance().popup_control.Popup_Back_Sprite.alpha = 0.5f;
                ShopInvenMgr.Instance.ISCanNotCloseStore = false;

                // useInGetItem wins if both flags are set; with neither set, the shop's upgrade
                // handler is called.
                if ( useInGetItem ) { // GetItemUI Upgrade 실패 처리를 위해
                    GetItemUI.Instance.result.SetUpgradePopup();
                }
                else if ( useInGotcha ) { // GotchaUI Upgrade 실패 처리를 위해
                    GotchaUI.Instance.result.SetUpgradePopup();
                }
                else{
                    ShopInven.Instance.EndUpgradeEff();
                }
            }
        }
    }
    
    /// <summary>
    /// _FTime is not reset here; Update zeroes it on the first frame after enable.
    /// </summary>
    private void OnEnable() {
        RF2UI_Control.instance().popup_control.Popup_Back.SetActive(true);
        RF2UI_Control.instance().popup_control.Popup_Back_Sprite.alpha = 0f;
        ShopInvenMgr.Instance.ISCanNotCloseStore = true;

        _isEnable = true;
        _isTween = true;
    }

    private void OnDisable() {
        iTween.Stop(gameObject);

        _BlinkParticle.Stop();
        _BlinkParticle.Clear();
        _MagneticParticle.Stop();
        _MagneticParticle.Clear();

        _ParticlePosAni.Stop();
		
		
        _FTime = 0;

        _isEnable = false;
        _isTween = false;
        _isAnimationPlayed = false;

        _UVgeo.SetActive(false);
        // The texture offset goes back to its start of (0, 1) so the next sweep begins from the
        // same place.
        _UVgeo.GetComponent<Renderer>().material.SetTextureOffset("_MainTex", new Vector2(0, 1));

        if (gameObject.GetComponent<AudioSource>() != null) {
            Destroy(gameObject.GetComponent<AudioSource>());
        }
    }

    /// <summary>
    /// Moves the texture vertically and sets the tint from the offset: brightness peaks at offset 0
    /// and fades toward ±1. For offset 0.5, ColVal is (1 - 0.5) * 0.5 = 0.25, so the tint is
    /// _UVTextureCol * 0.25 with alpha 0.25; at 0 the alpha is 0.5, and at ±1 it is 0.
    /// </summary>
    void ChangeUV(float _UVOffset) {
        _UVgeo.GetComponent<Renderer>().material.SetTextureOffset("_MainTex", new Vector2(0, _UVOffset));

        float ColVal = 1f - Mathf.Abs(_UVOffset);
        ColVal *= 0.5f;

        Color AddColor = _UVTextureCol * ColVal;
        _UVgeo.GetComponent<Renderer>().material.SetColor("_TintColor", new Color(AddColor.r, AddColor.g, AddColor.b, ColVal));
    }
}
