/*
 * Plays the intro video on start, then loads LogoScene2 once the player reports the end of
 * playback. The clip is chosen by screen shape, and the volume is the lower of the device-side
 * value and the saved in-game settings, so either one at zero silences it. Update polls the player
 * each frame until the end flag appears.
 */
using UnityEngine;
using UnityEngine.Video;
using UnityEngine.SceneManagement;

public class Splash : MonoBehaviour {

    const string AUDIO_SERVICE = "audio";
    const int STREAM_VOICE_CALL = 0;
    const int STREAM_SYSTEM = 1;
    const int STREAM_RING = 2;
    const int STREAM_MUSIC = 3;
    const int STREAM_ALARM = 4;
    const int STREAM_NOTIFICATION = 5;
    const int STREAM_DTMF = 8;

    public MyVideoPlayer mVideoPlayer;
    /// <summary>
    /// Index 0 for ordinary screens, index 1 for tall ones, so at least two clips are needed.
    /// </summary>
    public VideoClip[] clips_and;

    bool bCheckEnd;

	// Use this for initialization
    void Start () {

        bCheckEnd = false;

        int mNum = 0;

        float mScreenWidth = Screen.width;
        float mScreenHeight = Screen.height;

        // Example: 1080x2340 gives 2.17, so clip 1; 1080x1920 gives 1.78, so clip 0.
        if (mScreenHeight / mScreenWidth >= 1.8f)
        {
            mNum = 1;
        }
        else
        {
            mNum = 0;
        }


        float mVol = GetMusicVolume();
        float mSavedVol = GetSavedVolume();
        // Both inputs lie between 0 and 1, so muting either side plays the video silently.
        float mFinalVol = Mathf.Min(mVol, mSavedVol);

        mVideoPlayer.StartVideoPlay(clips_and[mNum], mFinalVol);

        bCheckEnd = true;



	}


    /// <summary>
    /// Queries Android's AudioManager through JNI and only works on an Android device; it returns 0
    /// unless the ringer mode is 2, and 1 otherwise.
    /// </summary>
    public float GetMusicVolume() {

        AndroidJavaClass ajc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject joCurActivity = ajc.GetStatic<AndroidJavaObject>("currentActivity");




        int ringerMode;
        int streamMaxVolume;
        int streamVolume;

        using (AndroidJavaObject am = joCurActivity.Call<AndroidJavaObject>("getSystemService", AUDIO_SERVICE))
        {
            ringerMode = am.Call<int>("getRingerMode");

            if(ringerMode != 2) {
                return 0.0f;
            }

            streamMaxVolume = am.Call<int>("getStreamMaxVolume", STREAM_MUSIC);
            streamVolume = am.Call<int>("getStreamVolume", STREAM_MUSIC);

            return 1.0f;
        }
    
    }
    
    public float GetSavedVolume() {
        
         // Both keys default to 1 when never saved, so a first launch plays at full volume.
         float tSound = EncryptedPlayerPrefs.GetFloat("T_SOUND_VOL", 1f);
         float tMusic = EncryptedPlayerPrefs.GetFloat("T_MUSIC_VOL", 1f);
         float mFinalVol = Mathf.Min(tSound, tMusic);

        return mFinalVol;

        

    }

    // Update is called once per frame
	void Update () {
	    // bCheckEnd is cleared before loading so the scene load is requested only once.
	    if(bCheckEnd) {
            if(mVideoPlayer.bEndPlay) {
                bCheckEnd = false;
                SceneManager.LoadScene("LogoScene2");
            }
        }
	}
}
