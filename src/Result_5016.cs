/// <summary>
/// Gacha prices and grade ranges (5016): bucks and token prices of the normal ("no") and special
/// ("ad") draws, the star range of each, and list_on 1 to show the odds list buttons.
/// </summary>
public class Result_5016 : Result_JsonBase
{
	public Result_5016_Data data;

	public class Result_5016_Data
	{
		public int token;
		public int no_bucks;
		public int ad_bucks;
		public int no_token;
		public int ad_token;
		public int a_type1;
		public int a_type2;
		public int n_type1;
		public int n_type2;
		public int list_on;
	}
}
