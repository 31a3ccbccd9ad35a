/// <summary>
/// Gift inbox reply: getCount is how many gifts were taken today (the gauge is out of 50) and
/// GetData lists the waiting gifts.
/// </summary>
public class Result_3005 : Result_JsonBase
{
	public int getCount;
	public Result_3005_Data[] GetData;

	public class Result_3005_Data
	{
		public long pIndex;
		public string sender;
		public long endTime;		// ms
		public long socialID;
		public string socialID2;
		public int socialType;
	}
}
