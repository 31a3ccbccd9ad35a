/*
 * Runs scene changes as a singleton component and stores the player's nickname. ChangeScene
 * records the target scene. When leaving a scene past Logo, it also spawns a loading panel that
 * survives scene loads and starts a fade-out; from Logo it calls ChangeSceneAfterFadeOut at once.
 * That method sets curScene and bChanged, and Update then works through stages on later frames:
 * start Resources.UnloadUnusedAssets, wait for it, then call LoadScene. LoadScene starts an async
 * load or a coroutine for the chosen scene. The coroutines end by clearing bLoading and starting
 * LoadingFade's fade-in when RF2UI_Control's fade flag is on; the Title load is watched in Update
 * instead.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;
using System;
using System.Text;

public class GameMain : MonoBehaviour
{
  /// <summary>
  /// Cached by Instance() on first lookup and cleared in OnDestroy, so a later call searches the
  /// scene again.
  /// </summary>
  private static GameMain inst = null;

  public enum SceneNum
  {
    /// <summary>
    /// Values run Null -1, Logo 0, Title 1, MapSelect 2, Battle 3, and NIL shares -1; the checks
    /// against curScene &gt; 0 depend on this order.
    /// </summary>
    Null = -1,
    NIL = Null,
    Logo,
    Title,
    MapSelect,
    Battle,
  };

  public GameObject loading;

  /// <summary>
  /// Starts at the enum's zero value, Logo, so the first ChangeScene skips the loading panel and
  /// fade-out.
  /// </summary>
  private SceneNum curScene;
  private SceneNum mNextScene;

  /// <summary>
  /// Set by ChangeSceneAfterFadeOut and consumed by Update, which turns it into the asset-unload
  /// stage.
  /// </summary>
  private bool bChanged;
  private int changeCount;

  private bool bLoadingEnd = true;
  private int selectMap = 0;
  public int SelectMap
  {
    get { return selectMap; }
    set { selectMap = value; }
  }

  private GameObject loadingObject;
  private AsyncOperation async;
  private AsyncOperation asyncRes;
  private bool bLoading;
  private bool bResUnload;
  private bool bEnterBucksShop = false;
  public bool EnterBucksShop
  {
    get { return bEnterBucksShop; }
    set { bEnterBucksShop = value; }
  }

  private float mLoadingTime;

  public GameMain() { }

  public static GameMain Instance()
  {
    if (inst == null)
    {
      inst = FindObjectOfType(typeof(GameMain)) as GameMain;
    }
    return inst;
  }

  /// <summary>
  /// 현재 씬
  /// </summary>
  public SceneNum CurrentScene
  {
    get { return this.curScene; }
  }

  /// <summary>
  /// 로딩 종료 ( 액션이 다 끝났는가? )
  /// </summary>
  public bool LoadingEnd
  {
    get { return this.bLoadingEnd; }
    set { this.bLoadingEnd = value; }
  }

  /// <summary>
  /// 씬게임 오브젝트들이 다 교체되었는지 체크
  /// </summary>
  public bool Changed
  {
    get { return this.bChanged; }
  }

  /// <summary>
  /// Loads the logo scene additively and asks AssetBundleMgr for the title scene before any Start
  /// runs.
  /// </summary>
  void Awake()
  {
    SceneManager.LoadScene("logo", LoadSceneMode.Additive);
    AssetBundleMgr.LoadScene("TitleScene", true);
  }

  // Use this for initialization
  void Start()
  {
  }

  void OnDestroy()
  {
    inst = null;
  }

  // Update is called once per frame
  void Update()
  {
    // When another caller sets LoadingEnd to false, it returns to true on the first frame the UI
    // fade flag is off.
    if (bLoadingEnd == false)
    {
      if (RF2UI_Control.instance().bLoadingFadeOn == false)
      {
        bLoadingEnd = true;
      }
    }

    if (bLoading)
    {
      mLoadingTime += Time.deltaTime;
      // async is only assigned for Title, so this fade-in trigger applies to the maintitle load;
      // the other scenes start their fade-in from their coroutines.
      if (async != null)
      {
        if (async.isDone)
        {
          if (RF2UI_Control.instance().bLoadingFadeOn == true)
          {
            LoadingFade.Instance().StartFadeIn();
          }
        }
      }
    }

    if (bResUnload)
    {
      if (asyncRes != null)
      {
        // Cleared before LoadScene so a finished operation from an earlier change does not count
        // as done for the new load.
        if (asyncRes.isDone)
        {
          async = null;
          bLoading = true;
          bResUnload = false;
          LoadScene();
        }
      }
      mLoadingTime += Time.deltaTime;
    }

    // 씬이 변경되면 가비지 컬렉션한다.
    if (bChanged)
    {
      // This stage runs after the bResUnload check in the same Update, so the unload's completion
      // is first checked on the next frame.
      asyncRes = null;
      asyncRes = Resources.UnloadUnusedAssets();
      bResUnload = true;

      bChanged = false;
      mLoadingTime += Time.deltaTime;
    }
  }

  // 로딩씬 활성화
  public void ChangeScene(SceneNum nextScene)
  {
    mNextScene = nextScene;
    if (curScene > 0)
    {
      // Only for scenes past Logo; the panel is renamed, kept alive across loads, and the fade-out
      // is told whether Battle is being left or entered.
      loadingObject = AssetBundleMgr.LoadABPrefab("Assets/AB_Prefab/UI/", "LoadingPanel");

      loadingObject.name = "LoadingScreen";
      // The loading screen covers the scenes being unloaded, so it must outlive them.
      DontDestroyOnLoad(loadingObject);
      LoadingFade.Instance().StartFadeOut(curScene == SceneNum.Battle, nextScene == SceneNum.Battle);
    }
    else
    {
      ChangeSceneAfterFadeOut();
    }
  }

  bool m_bReleaseBattleScene = false;

  public void ChangeSceneAfterFadeOut()
  {
    // Records whether Battle is being left, so LoadingMapSelect unloads the map and battle scenes
    // instead of the title scenes.
    m_bReleaseBattleScene = false;

    if (curScene == SceneNum.Battle)
    {
      RenderSettings.fog = false;
      m_bReleaseBattleScene = true;
    }

    if (curScene > 0)
    {
      RF2UI_Control.instance().init();
      mLoadingTime = 0.0f;
    }

    curScene = mNextScene;
    bChanged = true;
    changeCount = 10;
  }

  /// <summary>
  /// Logo and Null have no case, so bLoading stays false and nothing is loaded for them.
  /// </summary>
  void LoadScene()
  {
    bLoading = false;
    switch (curScene)
    {
      case SceneNum.Title:
        async = SceneManager.LoadSceneAsync("maintitle");
        bLoading = true;
        break;
      case SceneNum.MapSelect:
        StartCoroutine(LoadingMapSelect());
        break;
      case SceneNum.Battle:
        StartCoroutine(LoadingBattleMapScene());
        break;
    }
  }

  /// <summary>
  /// Polls async every frame, so async must be set before this starts; then frees unused assets and
  /// forces a collection.
  /// </summary>
  IEnumerator LoadingCheck()
  {
    while (!async.isDone)
      yield return null;

    Resources.UnloadUnusedAssets();
    System.GC.Collect();
  }

  IEnumerator LoadingMapSelect()
  {
    yield return new WaitForEndOfFrame();

    // Example: leaving Battle with selectMap 2 unloads "Scene_Map_2" and then "SceneBattle", one
    // frame apart.
    if (m_bReleaseBattleScene == true)
    {
      int mID = selectMap;
      SceneManager.UnloadScene("Scene_Map_" + mID);
      yield return new WaitForEndOfFrame();
      SceneManager.UnloadScene("SceneBattle");
      yield return new WaitForEndOfFrame();
    }

    AssetBundleMgr.LoadSceneAsync("SceneMapSelect_New", true);
    while (AssetBundleMgr.SceneLoadAsync.isDone == false)
    {
      yield return null;
    }

    // The title-side scenes are unloaded only after the map-select scene has finished loading.
    if (m_bReleaseBattleScene == false)
    {
      SceneManager.UnloadScene("logo");
      SceneManager.UnloadScene("Title_New");
      SceneManager.UnloadScene("TitleScene");
    }

    yield return new WaitForEndOfFrame();

    RF2UI_Control.instance().BattleResult_grp.iTween_Result_fish.FirstAwake();

    // Resets loading state before freeing assets and collecting garbage, then fades in only if the
    // UI fade is active.
    bLoading = false;
    mLoadingTime = 0.0f;
    m_bReleaseBattleScene = false;
    Resources.UnloadUnusedAssets();
    System.GC.Collect();

    if (RF2UI_Control.instance().bLoadingFadeOn == true)
    {
      LoadingFade.Instance().StartFadeIn();
    }
  }

  /// <summary>
  /// When true, LoadingBattleMapScene first unloads the current map and battle scenes and takes the
  /// map index from selectMapControl.
  /// </summary>
  bool m_bChangeBattleMap = false;

  public bool IsChagneBattleMap
  {
    get { return this.m_bChangeBattleMap; }
    set { this.m_bChangeBattleMap = value; }
  }

  IEnumerator LoadingBattleMapScene()
  {
    // Read before selectMap is replaced so the old map is unloaded; example: old map 1, new index
    // 3 unloads "Scene_Map_1" and then loads "Scene_Map_3".
    int mID = selectMap;
    if (m_bChangeBattleMap == true)
    {
      SceneManager.UnloadScene("Scene_Map_" + mID);
      yield return new WaitForEndOfFrame();
      SceneManager.UnloadScene("SceneBattle");
      yield return new WaitForEndOfFrame();

      selectMap = RF2UI_Control.instance().selectMapControl.MapIndex;
      m_bChangeBattleMap = false;
    }
    yield return new WaitForEndOfFrame();

    if (RF2UI_Control.instance().selectMapControl_old != null)
    {
      RF2UI_Control.instance().selectMapControl_old.EndUI();
      yield return new WaitForEndOfFrame();
    }
    RF2UI_Control.instance().popup_control.questPopup.ResetShowQuest();
    mID = selectMap;

    // The map scene is awaited before SceneBattle starts; both loads are polled through the same
    // SceneLoadAsync property.
    AssetBundleMgr.LoadSceneAsync("Scene_Map_" + mID, true);
    while (AssetBundleMgr.SceneLoadAsync.isDone == false)
      yield return null;

    AssetBundleMgr.LoadSceneAsync("SceneBattle", true);

    RenderSettings.fog = false;

    while (AssetBundleMgr.SceneLoadAsync.isDone == false)
      yield return null;
 
    bLoading = false;
    mLoadingTime = 0.0f;

    if (RF2UI_Control.instance().bLoadingFadeOn == true)
    {
      LoadingFade.Instance().StartFadeIn();
    }
  }

  /// <summary>
  /// Children of the battle root's fifth child are destroyed from last to first, because immediate
  /// destruction shifts the remaining indices; GetChild(4) needs at least five children. Afterwards
  /// SceneBattle is unloaded and the asset unload is stored in asyncRes.
  /// </summary>
  IEnumerator UnLoadBattleScene()
  {
    yield return new WaitForEndOfFrame();
    GameObject o = GameObject.FindGameObjectWithTag("SceneRoot");
    if (o != null)
    {
      if (o.name == "SceneRoot_Battle")
      {
        GameObject checkObj = o.transform.GetChild(4).gameObject;
        int count = checkObj.transform.childCount;
        for (int i = count - 1; i >= 0; i--)
        {
          GameObject uniqClearObj = checkObj.transform.GetChild(i).gameObject;
          DestroyImmediate(uniqClearObj);
          uniqClearObj = null;
        }
        yield return new WaitForEndOfFrame();
        DestroyImmediate(o);
        DestroyImmediate(o);
        o = null;
      }
    }
    yield return new WaitForEndOfFrame();
    SceneManager.UnloadScene("SceneBattle");
    yield return new WaitForEndOfFrame();
    asyncRes = Resources.UnloadUnusedAssets();
  }

  ////////// Name

  private const string NICKNAME_NAME = "NICKNAME";
  /// <summary>
  /// Default for the PlayerPrefs lookup and the value the getter returns when no nickname is
  /// stored.
  /// </summary>
  private const string NON_SOCIALID = "-1";

  /// <summary>
  /// The setter stores the Base64 of the UTF-8 bytes, so "Ace" is saved as "QWNl"; the getter
  /// reverses this unless the stored value equals the "-1" default.
  /// </summary>
  public string NICKNAME
  {
    set
    {
      string lValue = Convert.ToBase64String(Encoding.UTF8.GetBytes(value));

      PlayerPrefs.SetString(NICKNAME_NAME, lValue);
    }

    get
    {
      if( PlayerPrefs.GetString(NICKNAME_NAME, NON_SOCIALID).Equals(NON_SOCIALID)) {
        return NON_SOCIALID;
      }

      string lValue = Encoding.UTF8.GetString(Convert.FromBase64String(PlayerPrefs.GetString(NICKNAME_NAME, NON_SOCIALID)));

      return lValue;
  }
  }

  /// <summary>
  /// 임시닉네임 사용여부
  /// </summary>
  private bool m_bIsTempNick = false;

  public bool IsTempNickName
  {
    set { this.m_bIsTempNick = value; }
    get { return this.m_bIsTempNick; }
  }

  private string m_strNewNick;

  public string NewNickName
  {
    set { this.m_strNewNick = value; }
    get { return this.m_strNewNick; }
  }

}
