/*
 * Runs the casting phase of a fishing round as a game state. Start launches the lure, shows any
 * casting-spot or pheromone bonus and wears down the equipped rod and line. Update draws the line
 * and counts the cast distance each frame. End resets the camera and lure. Update depends on
 * startTime and castfeet, which Start resets, and sndPlay is cleared only in End.
 */
using UnityEngine;

public class cSystemCast : GameSystem
{
    string[] castBonusStr = { "+ 10%", "+ 25%", "+ 20%", "+ 50%", "+ 5%", "+ 15%", "+ 5%", "+ 15%" };

    /// <summary>
    /// Time.time when Start ran. Update uses it to move the line point after 1.5 seconds.
    /// </summary>
    float startTime;
    /// <summary>
    /// Running distance shown on screen, in the same unit as GameData.Distance, rebuilt from zero
    /// in each Start.
    /// </summary>
    float castfeet;

    /// <summary>
    /// Makes sure the lure-shot sound is played only once per cast. End clears it for the next
    /// cast.
    /// </summary>
    bool sndPlay;

    public override void Start()
    {
        if (TutorialMgr.Instance().IsPlayingTutorial(4))
        {
            TutorialMgr.Instance().NextStep();
        }
        GameData gameData = GameData.Instance();
        Player player = Player.Instance();
        // Works out GameData.Distance from the equipped line before the lure is shot. Update reads
        // Distance for the counter.
        gameData.CastDistance030(player.Inventory.GetEquipLineData());

        LureManager.Instance().LureShot();
        CameraManager.Instance().TrackingStart();

        BattleUI.Instance().ShowCastPanel(true);
        RF2UI_Control.instance().facebook_json.Game_Start();

        if (BattleUI.Instance().castSpot != null)
        {
            BattleUI.Instance().castSpot.transform.GetChild(0).gameObject.GetComponent<VFX_CastingSpotMgr>().setRotation(false);
            // Takes the bonus kind of the casting spot picked when the cast began. A value of -1
            // or lower means no bonus, and then the else branch stores -1 so later code sees one
            // fixed value.
            BattleUI.Instance().castBonusType = BattleUI.Instance().castSpot.transform.GetChild(0).gameObject.GetComponent<VFX_CastingSpotMgr>().getSelectSpotKind();
            int num = BattleUI.Instance().castBonusType;
            if (num > -1)
            {
                Transform t = BattleUI.Instance().iTween_TXT_Bonus.transform.GetChild(0).GetChild(0);
                t.Find("Bonus_Number").gameObject.GetComponent<UILabel>().text = "+ 10%";
                // The bonus kind becomes part of a child name, for example kind 3 turns on the
                // "Bonus_3" label under the bonus text.
                t.Find("Bonus_" + num).gameObject.SetActive(true);
                BattleUI.Instance().iTween_TXT_Bonus.SetActive(true);
                BattleUI.Instance().castSpot.transform.GetChild(0).gameObject.GetComponent<VFX_CastingSpotMgr>().IsAllPoint = false;
            }
            else
            {
                BattleUI.Instance().castBonusType = -1;
            }
        }
        else
        {
            BattleUI.Instance().castBonusType = -1;
        }

        if (player.UsePeromon)
        {
            // Element 1 of Buff_Middle_grp is the pheromone buff marker. The idle state turns all
            // of these off again.
            RF2UI_Control.instance().Buff_Middle_grp[1].SetActive(true);
            Transform t = BattleUI.Instance().iTween_TXT_PermonBonus.transform.GetChild(0).GetChild(0);
            t.Find("Bonus_Number").gameObject.GetComponent<UILabel>().text = "+50%";
            BattleUI.Instance().iTween_TXT_PermonBonus.SetActive(true);
        }

        castfeet = 0f;
        startTime = Time.time;

        GameCenterData.fishingCount++;
        RF2UI_Control.instance().ShowBattleCast();

        RodData rod = player.Inventory.GetEquipRodData();
        LineData line = player.Inventory.GetEquipLineData();

        // Durability is spent once per cast, and only when IsDecreaseDur allows it. Any value
        // below 1 after the decrement is set to 0, for example 0 becomes -1 and then 0. The idle
        // state's equipment check compares against exactly 0.
        if (RF2UI_Control.instance().IsDecreaseDur())
        {
            rod.CurDuration--;
            line.CurDuration--;
            if (rod.CurDuration < 1) rod.CurDuration = 0;
            if (line.CurDuration < 1) line.CurDuration = 0;
        }
    }

    public override void Update()
    {
        // Waits until no other sound is playing, then plays the lure-shot sound once.
        if (!sndPlay && !SoundManager.Instance().IsPlaySnd())
        {
            SoundManager.Instance().PlaySnd(SoundManager.eSoundIndex.LureShot, false);
            sndPlay = true;
        }

        Vector3 lurePos = CameraManager.Instance().transform.position;
        // For the first 1.5 seconds line point 2 follows the camera, and after that line point 3
        // does.
        if ((Time.time - startTime) < 1.5f)
        {
            FishLineManager.Instance().SetLinePoint(2, lurePos);
        }
        else
        {
            FishLineManager.Instance().SetLinePoint(3, lurePos);
        }

        // Adds Distance/2.2 per second, so the counter reaches Distance after about 2.2 seconds.
        // For example, with Distance 44 and a 0.02 s frame it adds 0.4 each frame.
        castfeet += (Time.deltaTime * GameData.Instance().Distance / 2.2f);
        RF2UI_Control.instance().SetLineFeetMeter((int)castfeet);
        RF2UI_Control.instance().SetLineFeet((int)GameData.Instance().Distance);
    }

    public override void End(eState nextState)
    {
        CameraManager.Instance().CameraReset();
        LureManager.Instance().DisableObject();
        sndPlay = false;
        startTime = 0;
        RF2UI_Control.instance().ShowBattleCast();
    }
}
