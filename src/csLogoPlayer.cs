/*
 * Starts the logo scene. Awake sets 40 fps, disables screen sleep and caps very tall screens to
 * 16:9. Start stores FIRST_START as 0 and runs a coroutine that initialises Support, waits one
 * frame, then waits as long as the two flags block it. It then reports a first-time-experience
 * step to Adbrix and calls nextScene, which loads Title_New.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;

public class csLogoPlayer : MonoBehaviour
{
    private bool isPlayMoveGman = false;
    private bool m_bIsInitFB = false;
    private bool m_bIsUseOBB = false;

    private string expPath;

    public UISprite m_SpriteLogo;
    public UISprite m_SprFadeOut;
    private string logtxt;

    bool downloadStarted = false;

    void Awake()
    {
        Application.targetFrameRate = 40;

        Screen.sleepTimeout = SleepTimeout.NeverSleep;

        float width = (float)Screen.width;
        float length = (float)Screen.height;

        // For a 1080x2340 screen the ratio is about 2.17, so the resolution becomes 1080 by 1080 *
        // 16 / 9 = 1920, full screen.
        if (length / width >= 1.8f)
        {
            Screen.SetResolution(Screen.width, Screen.width * 16 / 9, true);
        }
    }

    void Start() {
        EncryptedPlayerPrefs.SetInt("FIRST_START", 0);

        StartCoroutine(FadeInOut());
    }

    void CallFBInit() {


    }

    void OnInitComplete() {

    }

    IEnumerator FadeInOut()
    {
        int permissionState = 0;

        Support.InitSupport();

        m_bIsInitFB = true;
        isPlayMoveGman = false;

        // The do-while always yields at least one frame; with the flags as set just above it exits
        // after that frame.
        do
        {
            yield return null;
        } while (m_bIsInitFB == false || isPlayMoveGman == true);

        MonoSingleton<Analytics.Adbrix>.Instance.AdbrixFirstTimeExperience("Logo_Loading");

        nextScene();
    }

    private void nextScene()
    {

        // In the macOS editor the title scene loads without the second Support.InitSupport call.
        if (Application.platform == RuntimePlatform.OSXEditor)
        {
            SceneManager.LoadScene("Title_New");
            return;
        }

        Support.InitSupport();

        // m_bIsUseOBB is only false in this class, so the title scene loads here; if it were true
        // the method would return without loading a scene.
        if (m_bIsUseOBB == false)
        {
            SceneManager.LoadScene("Title_New");
            return;
        }
        
    }

    void OnApplicationPause(bool bPause) {
        Debug.Log("csLogoPlayer Pause:" + bPause);

        if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer) {
            // On a mobile resume, clearing isPlayMoveGman lets the wait loop in FadeInOut finish.
            if (bPause == false) {
                if (isPlayMoveGman == true) {
                    isPlayMoveGman = false;
                }
            }
        }
    }
}
