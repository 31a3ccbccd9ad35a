/// <summary>
/// Special package purchase result (8004): the new currency totals with the amounts added, and the
/// gear granted (an id of 0 means none of that kind).
/// </summary>
public class Result_8004 : Result_JsonBase
{
	public Result_8004_Data data;

	public class Result_8004_Data
	{
		public int bucks;
		public int add_bucks;
		public int coin;
		public int add_coin;
		public int energy;
		public int add_energy;
		public int rodID;
		public long rodIndex;
		public int rodCount;
		public int lineID;
		public long lineIndex;
		public int lineCount;
		public int lureID;
		public long lureIndex;
		public int lureCount;
	}
}
