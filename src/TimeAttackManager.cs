/*
 * Holds the state of one time-attack run: the fish list from the entry reply, the current round
 * and time, and the last round that was cleared. TimeAttackPopup calls SetTimeAttackBattleInfo and
 * then InitBattle before the run starts. During the run, CatchTimeAttackFish or
 * FailTimeAttackBattleFish sends a 9011 log for each fish. GetResultPacket builds the 9012 fields
 * from the last cleared round, and the 9012 reply updates the player's level, experience, energy
 * and points.
 */
using UnityEngine;

public class TimeAttackManager : MonoBehaviour {

    private bool m_bisTimeAttackBattle = false;

    private long challengeIDX = 0;
    public int currentBattle_Round = 0;
	public int currentBattleLogTime = 0;
    /// <summary>
    /// -1 means no fish was caught yet, so GetResultPacket then reports a count of 0.
    /// </summary>
    public int currentBattleLastRound = -1;
    public int currentBattleLastTime = 0;
    /// <summary>
    /// Parallel arrays indexed by round; null until SetTimeAttackFish runs, so the getters below
    /// need it called first.
    /// </summary>
    private int[] currentBattlFishList;
    private int[] currentBattlFishGradeList;

    public bool OpenAfterLoading = false;

    public bool IsTimeAttackBattle{
        set {m_bisTimeAttackBattle = value;}
        get {return m_bisTimeAttackBattle;}
    }

    public int GetTimeAttackFishID(){
        // A round past the list's end falls back to fish id 1 here and to grade 0 in
        // GetTimeAttackFishGrade.
        if(currentBattle_Round < currentBattlFishList.Length){
            return currentBattlFishList[currentBattle_Round];
        }else{
            return 1;
        }
    }

    public int GetTimeAttackFishGrade(){
        if(currentBattle_Round < currentBattlFishGradeList.Length){
            return currentBattlFishGradeList[currentBattle_Round];
        }else{
            return 0;
        }
    }

    public void SetTimeAttackBattleInfo(long idx, string fishList){
        challengeIDX = idx;
        SetTimeAttackFish(fishList);
    }

    public void SetTimeAttackFish(string fishList){
        currentBattlFishList = null;
        currentBattlFishGradeList = null;

        // Example: "12,3,40,1,7" splits into 5 items, giving 2 rounds (fish 12 grade 3, fish 40
        // grade 1) and dropping the odd trailing item; an empty string gives 0 rounds, and a
        // non-numeric item makes int.Parse throw.
        string[] fishArray = fishList.Split(',');

        int arrLength = fishArray.Length / 2;
        int arrKey = 0;

        currentBattlFishList = new int[arrLength];
        currentBattlFishGradeList = new int[arrLength];

        for(int i=0; i<arrLength; i++) {
            arrKey = i * 2;
            currentBattlFishList[i] = int.Parse(fishArray[arrKey]);

            currentBattlFishGradeList[i] = int.Parse(fishArray[arrKey + 1]);
        }
    }


	public void CatchTimeAttackFish() {

        GameData gameData = GameData.Instance();
        currentBattleLogTime = BattleUI.Instance().timeAttackBattleUI.GetBattleTime();
        // Records the cleared round and its time so the result packet counts it even if a later
        // fish fails; the failure path updates only the log time.
        currentBattleLastRound = currentBattle_Round;
        currentBattleLastTime = currentBattleLogTime;

        // The last argument is 1 when the fish is larger than its base size.
        RF2UI_Control.instance().facebook_json.RivalBattle_Fish_Catch(0, 0, (int)gameData.fishData.id, gameData.FishSize, 0, 0, 0, 0, 
                                                                      (int)gameData.fishData.level, (gameData.fishData.baseSize < gameData.fishData.Size ? 1 : 0));

        SendTimeAttackBattleLog();
    
    }

    
	public void FailTimeAttackBattleFish()
	{
        currentBattleLogTime = BattleUI.Instance().timeAttackBattleUI.GetBattleTime();

        SendTimeAttackBattleLog();
    }

    public void SendTimeAttackBattleLog() {

        RF2UI_Control.instance().facebook_json.SetJsonData(9011, true , new RF2Facebook_Json.OnServerReturn(OnReceiveBattleLog));

    }

    void OnReceiveBattleLog(string wwwdata)
	{
        Result_JsonBase retData = JsonFx.Json.JsonReader.Deserialize<Result_JsonBase>(wwwdata);
    }

    public void InitBattle() {
        currentBattle_Round = 0;
        currentBattleLastRound = -1;
        currentBattleLastTime = 0;
        currentBattleLogTime = 0;
    }


    public long GetTimeAttackBattleIndex() {

        return challengeIDX;
    }

    public Json_9012 GetResultPacket() {
        Json_9012 result = new Json_9012();
        result.challengeIDX = challengeIDX;
        // Example: clearing rounds 0, 1 and 2 leaves currentBattleLastRound at 2, so fishCount is
        // 3.
        result.fishCount = currentBattleLastRound + 1;
        result.battleTime = currentBattleLastTime;
        return result;
    }

    public void SendResult() {

        RF2UI_Control.instance().facebook_json.SetJsonData(9012, true, new RF2Facebook_Json.OnServerReturn(OnReceiveResult));
    }

    void OnReceiveResult(string wwwdata)
	{
        Result_9012 retData = JsonFx.Json.JsonReader.Deserialize<Result_9012>(wwwdata);
        if(retData.ret == 1){
            Player player = Player.Instance();

            // Rank is compared to myLv - 1, the same value passed to SetCurRank, so a higher
            // server level marks a level-up and cancels alarm 0.
            if(player.Rank < retData.data.myLv - 1){
                player.IsLevelUp = true;
                Support.cancelAlarm(0);
            }else{
                player.IsLevelUp = false;
            }
            player.rankMan.SetCurRank(retData.data.myLv-1, 0, 0);

            player.CurExp = retData.data.uExp;
            player.NextExp = retData.data.nExp;
            player.TotalExp = retData.data.tExp;
            player.Energy = retData.data.myEnergy;
            player.EnergyTime = retData.data.myEnergyTime;
            player.SetEnergyAlarm();

            player.GotchaPoint = retData.data.myRP;

            BattleUI.Instance().timeAttackBattleUI.SendResultDone();

        }else if(retData.ret == 0 || retData.ret > 1){
            BattleUI.Instance().timeAttackBattleUI.SendResultFail(retData.ret);
        }
    }

}
