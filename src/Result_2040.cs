using System.Collections.Generic;

/// <summary>
/// The player's belongings and progress, asked for after the quest list at login: owned gear with
/// its server index, upgrade level, durability and spare count; lures and consumables with their
/// counts; reels; what is equipped (by server index); the best size of each fish caught; the
/// finished tutorials; and each map's spot album quest with its count of distinct fish caught.
/// </summary>
public class Result_2040 : Result_JsonBase
{
	public Result_2040_Data data;

	public class GearInfo
	{
		public int id;
		public long index;
		public int upgrade;
		public float duration;
		public int count;
	}

	public class FishRecord
	{
		public int fishid;
		public float size;
	}

	public class Result_2040_Data
	{
		public List<GearInfo> rodList = new List<GearInfo>();
		public List<GearInfo> lineList = new List<GearInfo>();
		public List<GearInfo> lureList = new List<GearInfo>();
		public List<GearInfo> itemList = new List<GearInfo>();
		public List<GearInfo> reelList = new List<GearInfo>();
		public long rodIndex;
		public long lineIndex;
		public long lureIndex;
		public long reelIndex;
		public List<FishRecord> fishList = new List<FishRecord>();
		public List<int> helpEnd = new List<int>();
		public List<SpotAlbumQuestData> spotQuest = new List<SpotAlbumQuestData>();	// one per map, from map 101
		public int[] spotCount = new int[0];
	}
}
