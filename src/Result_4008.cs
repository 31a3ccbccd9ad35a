/// <summary>
/// Store table reply (4008): one row per store entry with its sale rate and price.
/// </summary>
public class Result_4008 : Result_JsonBase
{
	public Result_4008_Data[] data;

	public class Result_4008_Data
	{
		public int storeIndex;
		public int sales;
		public int price;
	}

	/// <summary>
	/// Returns { sales, price } of the entry; an index the table lacks gives { 0, 0 }.
	/// </summary>
	public int[] GetStoreInfo_Sales_Price(int storeIndex)
	{
		if (data != null)
		{
			for (int i = 0; i < data.Length; i++)
			{
				if (data[i].storeIndex == storeIndex)
					return new int[] { data[i].sales, data[i].price };
			}
		}
		return new int[] { 0, 0 };
	}
}
