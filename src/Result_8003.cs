/// <summary>
/// Special package offer (8003): its product index, price and the image URL.
/// </summary>
public class Result_8003 : Result_JsonBase
{
	public Result_8003_Data data;

	public class Result_8003_Data
	{
		public int pIndex;
		public int price;
		public string URL;
	}
}
