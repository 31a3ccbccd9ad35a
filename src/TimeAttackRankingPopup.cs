/*
 * Ranking popup for time-attack results, with current and last-season tabs, rank labels and a
 * draggable list. Language setup fills six label slots. A static helper loads the championship
 * popup prefab and attaches it.
 */
using UnityEngine;



public class TimeAttackRankingPopup : MonoBehaviour {

    public static TimeAttackRankingPopup Instance { get; private set; }
    public GameObject goCurrentActive;
    public GameObject goLastActive;
    public GameObject goLastDeactive;

    public GameObject goTimeAttackRankPanel;

    public UILabel labMyRanking;
    public UILabel labMyRankTxt;
    public UILabel labMyScore;

    public UILabel labExpireTimeActive;
    public UILabel labExpireTimeDeActive;

    public GameObject goInfo;

    public UILabel[] localLabel;

    TimeAttackRank_Type rankType;

    public UIDraggablePanel2 mDraggablePanel;

    void Awake()
    {
    }


    void Start()
    {
    }


    /// <summary>
    /// Fills localLabel slots 0 to 5, so the array needs at least six entries or an
    /// IndexOutOfRangeException is thrown. Slots 0 and 1 get the same text, and so do slots 2 and
    /// 3.
    /// </summary>
    void ChangeLang()
    {
        localLabel[0].text = "현재랭킹";
        localLabel[1].text = "현재랭킹";

        localLabel[2].text = RF2UI_Control.instance().m_UI_SystemFont.GetChamp(7);
        localLabel[3].text = RF2UI_Control.instance().m_UI_SystemFont.GetChamp(7);

        localLabel[4].text = RF2UI_Control.instance().m_UI_SystemFont.GetLang_Tournament(7);
        localLabel[5].text = RF2UI_Control.instance().m_UI_SystemFont.GetLang_Tournament(14);

    }

    public void ShowRanking(bool isCurrent)
    {
    }

    /// <summary>
    /// Static, so it needs no Instance. It loads the ChampionShipPopup prefab from the asset bundle
    /// path and adds a copy under the shared popup root.
    /// </summary>
    public static void OpenChampionShip()
    {
        GameObject go = AssetBundleMgr.LoadAsset<GameObject>("Assets/AB_Prefab/Popup2/", "ChampionShipPopup");
        NGUITools.AddChild(RF2UI_Control.instance().UI_Root_prefab_Popup, go);
    }

    /// <summary>
    /// Current is 0 and Last is 1.
    /// </summary>
    public enum TimeAttackRank_Type
    {
        TimeAttackRank_Type_Current = 0,
        TimeAttackRank_Type_Last
    }


    public void SetTab(TimeAttackRank_Type cType)
    {
    }

    public void RankItemChanged(UIListItem item, int index)
    {

    }

    public void OnClickButton(GameObject go)
    {
    }

    public void ClosePopup()
    {
    }
}
