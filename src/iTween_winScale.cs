/*
 * Pops its object up to its Awake-time scale, with an optional sound, each time it is enabled.
 * Awake records the x and y scale and collapses the object to zero. OnEnable arms a latch, and the
 * next Update starts the ScaleTo tween and the sound. OnTweenComplete clears isPlaying when the
 * tween ends. OnDisable stops the tweens, sets the scale to _InitScale and removes the
 * AudioSource.
 */
using UnityEngine;

public class iTween_winScale : MonoBehaviour {

    public float _Time = 0.5f;
    public float _Delay;
    public float _DelaySFX;
    public Vector3 _InitScale = Vector3.zero;
    [Range(0f, 1f)]
    public float _AdjustSFXVol = 1f;
    public iTween.EaseType _EaseType = iTween.EaseType.easeOutElastic;
    public AudioClip _SFXclip = null;

    private GameObject _Go;
    /// <summary>
    /// Only x and y of the starting scale are stored, and the tween is given no z value.
    /// </summary>
    private Vector2 _ScaleValue = Vector3.one;
    private float _SFXvol;
    private bool _isEnabel;
    bool isPlaying = false;


    void Awake() {
        _Go = gameObject;

        _ScaleValue.x = _Go.transform.localScale.x;
        _ScaleValue.y = _Go.transform.localScale.y;

        _Go.transform.localScale = Vector3.zero;
    }

    // Update is called once per frame
    void Update() {
        if (_isEnabel) {
            _isEnabel = false;

            isPlaying = true;

            iTween.ScaleTo(_Go, iTween.Hash("x", _ScaleValue.x, "y", _ScaleValue.y, "time", _Time, "Delay", _Delay, "islocal", true, "easetype", _EaseType, "oncomplete", "OnTweenComplete"));

            if (_SFXclip != null) {
                // Volume is the global sound volume times _AdjustSFXVol; 0.8 and 0.5 give 0.4.
                _SFXvol = SettingData.Instance().soundVolume * _AdjustSFXVol;
                iTween.Stab(_Go, iTween.Hash("audioclip", _SFXclip, "pitch", 1f, "volume", _SFXvol, "Delay", _DelaySFX));
            }
        }
    }

    void OnEnable() {
        _isEnabel = true;
    }

    void OnDisable() {
        iTween.Stop(gameObject);

        _Go.transform.localScale = _InitScale;

        try {
            if (_Go.GetComponent<AudioSource>() != null) {
                Destroy(_Go.GetComponent<AudioSource>());
			}
        }
        catch {
        }
    }

    /// <summary>
    /// Restarts the effect without changing the active state: the scale resets to _InitScale and
    /// the latch is armed for the next Update.
    /// </summary>
    public void AniPlay() {
        OnDisable();
        OnEnable();
    }

    /// <summary>
    /// iTween calls this by name through "oncomplete"; OnDisable does not clear isPlaying, so a
    /// tween stopped early leaves it true until a later tween completes.
    /// </summary>
    public void OnTweenComplete()
    {
        isPlaying = false;
    }

    public bool IsPlaying()
    {
        return isPlaying;
    }
}
