/*
 * Holds the state of one fishing fight: the map's distance limits and gear ratio, the cast
 * distance, tension, lure position and the fish being fought. SetFishData rolls size and stats for
 * a fish by rank and copies the result into the FishData on this same GameObject, which Awake
 * finds. SetMapData and CastDistance030 take their limits from MapManager's current mapSetting and
 * the chosen line. Reset clears the per-cast values between casts, and Instance finds the single
 * scene object and caches it.
 */
using UnityEngine;
using WellRandom;
using CodeStage.AntiCheat.ObscuredTypes;

public class GameData : MonoBehaviour {
	public float reduceTensonStart = 0.03f;
	public float reduceTensonEnd = 0.05f;
	
	public float statusSTR = 1f;
	public float statusREG = 1f;
	public float statusHP = 1f;
	public float statusGUARD = 1f;
	
	public int mapIndex;
	
	ObscuredFloat tension = 0;
	
	ObscuredFloat fishSize = 0;
	ObscuredFloat distance = 0;
	ObscuredFloat bite_distance = 0;
	ObscuredInt exp = 0;
	ObscuredFloat playerPower = 0;
	ObscuredFloat maxDistance = 0;
	ObscuredFloat maxTension = 0;
	ObscuredFloat maxFishHP = 0;
	ObscuredFloat gearRatio = 0;
	ObscuredFloat forceCatchDistance = 0;
	
	Vector3 lurePosition = Vector3.zero;
	ObscuredFloat castPower = 0;
	
	ObscuredInt fishDir = 0;
	
	ObscuredInt m_iCheckRareFishCount = 0;
	
	public float statusInitStart = 40;
	public float statusInitEnd = 60;
	
	FishData fishdata = null;
	static GameData s_Instance = null;

	public float Distance {
		get {
			return distance;
		}
		
		set {
			distance = value;
		}
	}
	
	public float ForceCatchDistance {
		get {
			return forceCatchDistance;
		}
	}

	public float BiteDistance {
		get {
			return bite_distance;
		}
		
		set {
			bite_distance = value;
		}
	}

	public float Tension {
		get {
			return tension;
		}
		set {
			tension = value;
		}
	}

	public FishData fishData {
		get {
			return this.fishdata;
		}
	}
	
	public float FishSize {
		get {
			return fishSize;
		}
		set {
			fishSize = value;
		}
	}

	public Vector3 LurePos {
		get {
			return lurePosition;
		}
		set {
			lurePosition  = value;
		}
	}

	public float CastPower {
		get {
			return castPower;
		}
		set {
			castPower = value;
		}
	}

	public int CheckRareFishCount {
		get {
			return m_iCheckRareFishCount;
		}
		set {
			m_iCheckRareFishCount = value;
		}
	}
	
	public float MaxTension {
		get {
			return maxTension;
		}
	}

	public float MaxDistance {
		get {	
			return maxDistance;
		}
		set {
			maxDistance = value;
		}
	
	}
	
	public float MaxFishHp {
		get {	
			return maxFishHP;
		}
	}

	public float PlayerPower {
		get {	
			return playerPower;
		}
	}	
	
	public float GearRatio {
		get {	
			return gearRatio;
		}
	}	
	
	public int FishDir {
		get {	
			return fishDir;
		}
		set {
			fishDir = value;
		}
	}	
	bool powerFishMode ;
	
	public bool PowerFishMode {
		get {
			return powerFishMode;
		}
		set {
			powerFishMode = value;
		}
	}

	public int ExpPoint {
		get {
			return exp;
		}
		set {
			exp = value;
		}
	}

	float fishStatus;
	public float FishStatus {
		get {
			return fishStatus;
		}
		set {
			fishStatus = value;
		}
	}

	/// <summary>
	/// Searches the scene only while the cache is null. If no GameData exists it returns null and
	/// searches again on the next call.
	/// </summary>
	public static GameData Instance( )
	{ 
		if( s_Instance == null ) 
		{ 
			s_Instance = (GameData)FindObjectOfType( typeof( GameData ) ); 
		} 

		return s_Instance; 
	}

	void Awake()
	{
		// SetFishData copies into this component, so a FishData must be on the same GameObject
		// before any roll.
		fishdata = this.gameObject.GetComponent<FishData>();
	}
	
	
	long battleTime;
	public long BattleTime {
		get {
			return battleTime;
		}
		set {
			battleTime = value;
		}
	}
	
	public void SetFishData( FishData data, int fishRank)
	{
		// Both arrays have 7 entries, so fishRank must be 0 to 6. The size factor is drawn between
		// the rank's two bounds; for example, rank 2 gives 1.12 to 1.181.
		float[] baseFish = {1f, 1.07f, 1.12f, 1.19f, 1.26f, 1.32f, 1.42f};
		float[] baseFishS = {1.061f, 1.111f, 1.181f, 1.251f, 1.311f, 1.391f, 1.501f};
		float plusSizeF = Random.Range(baseFish[fishRank], baseFishS[fishRank]);
		data.level = fishRank;
		// Below id 900, the factor scales size, str, ccStr, hp and speed, and speed is then cut to
		// 80%: speed 10 at factor 1.15 becomes 9.2. Ids 900 and up keep their base size and stats.
		if( (int)data.id < 900 ) {
			//일반 물고기
			data.Size = (float)data.baseSize*plusSizeF;
			// Stats are scaled in place on data, so rolling the same object twice compounds them.
			data.str = (ObscuredFloat)((float)data.str * plusSizeF);
			data.ccStr = (ObscuredFloat)((float)data.ccStr * plusSizeF);
			data.hp =  (ObscuredFloat)((float)data.hp * plusSizeF);
			
			data.speed = (ObscuredFloat)((float)data.speed*plusSizeF);
			
			data.speed =  (ObscuredFloat)((float)data.speed * 0.8f);
		}  else {
			//전설 물고기
			data.Size = (float)data.baseSize ;
		}
		
		// fullHp is taken after scaling, so it matches the rolled hp.
		data.fullHp = data.hp;
		data.CloneData(fishdata);	
		// FishSize mirrors the copy's rolled size.
		fishSize = fishdata.Size;
	}
	
	public void SetFishData_bak( FishData data, int fishRank) {
		
        float[] arr_addHP = { 30f, 41.5f, 61.5f, 78.5f, 87.5f, 75f, 75f };


		float[] arr_addHealth = new float[arr_addHP.Length];
		for(int q = 0; q < arr_addHealth.Length; q++) {
            arr_addHealth[q] = arr_addHP[q] / 35;
		}
		
		// dif is how many ranks the fish moves from its table level. Each step adds 35% to
		// baseSize, so dif 2 multiplies it by 1.7.
		int dif = fishRank - (int)data.level;
		float baseSize = (float)data.baseSize;
		int lvNum = (int)data.level;
	    float BASE_SIZE_RATE = 0.35f;
	    float ONE_LEVELUP_RATE = dif * BASE_SIZE_RATE;
		float statusValue = 0;
	    float sizeUpValue = 1;
		
		data.baseSize = (ObscuredFloat)((float)data.baseSize * (1f + ONE_LEVELUP_RATE));
		data.level = fishRank;

		int rotten = 5;
		// Below player rank 2, no roll gets the bonus. Otherwise rolls under 5, or under 55 with
		// UseOnePeromon, add 0.05 to 0.15, and the later bands subtract. With the 55 threshold,
		// the band under 20 is never reached.
		if(Player.Instance().Rank < 2){
		    rotten = 0;
		} else if (Player.Instance().UseOnePeromon){
			rotten += 50;
		}
		int rundomValue = (int)WellRandom.Well512.Next(0, 100);
		if(rundomValue < rotten) {
			statusValue += Random.Range(0.05f, 0.15f);
		}else if(rundomValue < 20) {
		    statusValue -= Random.Range(0f, 0.05f);
		}else if(rundomValue < 80) {
		    statusValue -= Random.Range(0.05f, 0.15f);
		}else {
			statusValue -= Random.Range(0.15f, 0.2f);
		}
		
		if( (int)data.id < 900 ) {

			float resultVit = (float)data.ccStr;

			// Adds the HP step of each rank crossed: level 1 to rank 3 adds entries 1 and 2, 41.5
			// + 61.5 = 103. A drop from 3 to 1 subtracts entries 2 and 1 instead. lvNum plus dif
			// must stay within the 7 entries.
			if(dif > 0){
				for(int i = 0; i < dif; i++){
                    resultVit += arr_addHP[lvNum + i];
				}
			}else if(dif <0) {
				int favs = Mathf.Abs(dif);
				for(int i = favs; i > 0; i--){
                    resultVit -= arr_addHP[lvNum - (favs - i + 1)];
				}
			}
			
			float[] vitMin = {70f,98f,131f,182f,255f,339f,460f};
			float[] vitMax = {94f,126f,176f,248f,332f,423f,99999f};
			
			// Clamped to the new level's band; at level 3, for example, it stays within 182 to
			// 248.
			if(resultVit < vitMin[(int)data.level]){
				resultVit = vitMin[(int)data.level];
			}else if (resultVit > vitMax[(int)data.level]){
				resultVit = vitMax[(int)data.level];
			}

			sizeUpValue = 1f + ONE_LEVELUP_RATE + statusValue;

			// Size uses the baseSize read before the 35% step scaling, with the steps added to the
			// factor here instead.
			data.Size = baseSize * sizeUpValue ;
		
			// statusValue -0.1 at level 3 adds -10 * 78.5 / 35, about -22.4.
			resultVit += (statusValue * 100) * arr_addHealth[(int)data.level];
			
			float resultRatio = (float)data.ccStr;
			data.ccStr =  (ObscuredFloat)resultVit;
			
			// hp follows the same ratio as ccStr. str gets that ratio too, times 1 + statusValue,
			// after the rank-dependent adjustments below.
			float vitRatio = resultVit / resultRatio;
			
			data.hp =  (ObscuredFloat)((float)data.hp * vitRatio);
			
			float pastStr = (float)data.str;
			
			if( dif < 0) {
				//하락시
				if(lvNum == 6 ) {
					vitRatio *= 0.9f;
				}else {
					vitRatio *= 1.05f;
				}
			}else if( dif == 1) {
				if(lvNum < 5 ) {
					vitRatio *= 0.95f;
				}
			}else if( dif == 2) {
				if(lvNum < 4 ) {
					vitRatio *= 0.85f;
				}else {
					vitRatio *= 0.95f;
				}
			}
			
			data.str =  (ObscuredFloat)(pastStr * (1f+statusValue) * vitRatio );
			
		} else {
			//전설 물고기
			statusValue = 1f + statusValue;
			// Legend size uses data.baseSize, which is already scaled by the rank step above.
			data.Size = (float)data.baseSize * statusValue ;
			data.hp =  (ObscuredFloat)((float)data.hp * statusValue);
			
			data.str =  (ObscuredFloat)((float)data.str * statusValue);
			data.ccStr =  (ObscuredFloat)((float)data.ccStr * statusValue);

			float[] vitMin2 = {70f,98f,131f,182f,255f,339f,460f};
			float[] vitMax2 = {94f,126f,176f,248f,332f,423f,99999f};
			
			if((float)data.ccStr < vitMin2[(int)data.level]){
				data.ccStr =  (ObscuredFloat)vitMin2[(int)data.level];
			}else if ((float)data.ccStr > vitMax2[(int)data.level]){
				data.ccStr =  (ObscuredFloat)vitMax2[(int)data.level];
			}
		}
		
		data.CloneData(fishdata);	
		fishSize = fishdata.Size;

	}
	
	public void SetFishData(FishData data)
	{
		// Re-rolls at the fish's own stored level.
		SetFishData(data, (int)data.level);
	}
	
	public void Reset()
	{
		// Clears only the per-cast values. Map limits, gear ratio, fish data and exp are kept.
		tension = 0;
		
		distance = 0;
		lurePosition = Vector3.zero;
		castPower = 0;
		
		fishDir = 0;
	}
	
	public void SetMapData(int index)
	{
		
		// index is only stored; the limits come from whatever mapSetting MapManager holds at this
		// moment.
		maxDistance = MapManager.Instance().mapSetting.maxDistance;
		gearRatio = MapManager.Instance().mapSetting.gearRatio; 
		mapIndex = index;
	}
	
	public void CastDistance()
	{
		MapSetting setting = MapManager.Instance().mapSetting;
		
		// The cast distance is random between the map's min and max. The min is also kept as
		// ForceCatchDistance.
		distance = Random.Range(setting.minDistance, setting.maxDistance);
		
		forceCatchDistance = setting.minDistance;
		
	}
	
	public void CastDistance030(LineData selectedLine)
	{
		MapSetting setting = MapManager.Instance().mapSetting;
		// Writes the line's limits into the mapSetting it reads. Snap distance is the line's value
		// plus Player.PlusLimit plus 1, so 20 + 3 + 1 = 24.
		setting.minDistance = selectedLine.minDistance;
		setting.maxDistance = selectedLine.maxDistance;
		setting.lineSnapDistance = selectedLine.SnapDistance;
		setting.lineSnapDistance = setting.lineSnapDistance + Player.Instance().PlusLimit +1;
		
		// The gear ratio comes from the line and is set both in the map setting and here.
		gearRatio = setting.gearRatio = selectedLine.gearRatio;
		
		distance = Random.Range(setting.minDistance, setting.maxDistance);
		
		forceCatchDistance = setting.minDistance;
		
	}
}
