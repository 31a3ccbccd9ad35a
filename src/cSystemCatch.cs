/*
 * Game state entered when a fish or item is landed. Start resets tension, lure, line and the
 * timer, then hands the catch to the rival or time-attack manager, or to the normal experience and
 * result-panel calls, and stops reel and battle music. Update counts elapsed time so the success
 * presentation plays once after 0.2 seconds and the catch particle is cleared after one second.
 * End drops the held object references.
 */
using UnityEngine;

public class cSystemCatch : GameSystem
{
    private GameObject fishObject; //물고기 오브젝트
    private GameObject lureNode; //루어 오브젝트

    /// <summary>
    /// Seconds since Start, accumulated from Time.deltaTime in Update and reset to 0 in both Start
    /// and End.
    /// </summary>
    private float timer;
    /// <summary>
    /// Makes sure the success presentation fires on only one frame per entry into this state.
    /// </summary>
    private bool isAni = false;

    public cSystemCatch() { }

    public override void Start()
    {
        if (RF2UI_Control.instance().rival_Manager.IsRivalBattle || RF2UI_Control.instance().timeAttack_Manager.IsTimeAttackBattle)
        {
            RF2UI_Control.instance().SetTensionValue(0, false);
            LureManager.Instance().EnableLureBody();
            lureNode = LureManager.Instance().lureObject;
            LureManager.Instance().EnableObject();
            FishLineManager.Instance().ResetLinePoint();
            timer = 0;

            // Rival battle is checked before time attack, so if both flags were set only the rival
            // catch would be recorded.
            if (RF2UI_Control.instance().rival_Manager.IsRivalBattle)
            {
                RF2UI_Control.instance().rival_Manager.CatchRivalBattleFish();
            }
            else if (RF2UI_Control.instance().timeAttack_Manager.IsTimeAttackBattle)
            {
                RF2UI_Control.instance().timeAttack_Manager.CatchTimeAttackFish();
            }
		
            RF2UI_Control.instance().RemoveITWeen(RF2UI_Control.instance().BattleResult_grp.Result_Panel_grp[0]);
            isAni = false;
            SoundManager.Instance().StopSnd_ReelWind();
            BattleUI.Instance().StopBGMBattle();
            RF2UI_Control.instance().ShowOffSetTheHookSlider();
        }
        else
        {
            RF2UI_Control.instance().SetTensionValue(0, false);
            LureManager.Instance().EnableLureBody();
            lureNode = LureManager.Instance().lureObject;
            LureManager.Instance().EnableObject();
            FishLineManager.Instance().ResetLinePoint();
            timer = 0;

            float iFishSizePoint = GameData.Instance().FishSize * 100;
            double dHighScore = MonoSingleton<SocialMgr>.Instance.GetHighScore(0);
            dHighScore += iFishSizePoint;
            
            int iFishId = FishManager.Instance().fishId;
            // Fish ids of 900 and above take the item path: item experience, an item result panel,
            // and result panel 1 instead of panel 0.
            if (iFishId >= 900)
            {
                RF2UI_Control.instance().CheckNextExp_Item(iFishId);
                RF2UI_Control.instance().CreateItemResultPanel();
                RF2UI_Control.instance().RemoveITWeen(RF2UI_Control.instance().BattleResult_grp.Result_Panel_grp[1]);
            }
            else
            {
                RF2UI_Control.instance().CheckNextExp_Fish();
                RF2UI_Control.instance().RemoveITWeen(RF2UI_Control.instance().BattleResult_grp.Result_Panel_grp[0]);
            }

            isAni = false;
            SoundManager.Instance().StopSnd_ReelWind();
            BattleUI.Instance().StopBGMBattle();
            RF2UI_Control.instance().ShowOffSetTheHookSlider();
        }
    }

    public override void Update()
    {
        timer += Time.deltaTime;
        // Once past one second, this destroy call repeats on every frame for the rest of the
        // state.
        if(timer > 1.0f)
        {
            ParticleManager.Instance().catchFish.DestroyParticle(); // 파티클 죽이기
        }
        // For example, at 60 fps this condition is first met after about twelve frames; isAni then
        // blocks any repeat until Start runs again.
        if(timer>0.2f && !isAni)
        {
            isAni = true;
            if(RF2UI_Control.instance().rival_Manager.IsRivalBattle)
            {
                BattleUI.Instance().rivalBattleUI.ShowSucc();
            }
            else if(RF2UI_Control.instance().timeAttack_Manager.IsTimeAttackBattle)
            {
                BattleUI.Instance().timeAttackBattleUI.ShowSucc();
            }
            else
            {
                // Normal battles use the general success display, while the two special modes use
                // their own battle UI panels.
                RF2UI_Control.instance().ShowSuccessNew();
            }
            BattleUI.Instance().PlaySoundResult();

        }
    }

    public override void End(eState nextState)
    {
        timer = 0;
        if (fishObject != null) fishObject = null; // 물고기 오브젝트 해제
        if (lureNode != null) lureNode = null; // 루어 오브젝트 해제
    }

    public override void TouchEnded(Touch touch)
    {
    }
}
