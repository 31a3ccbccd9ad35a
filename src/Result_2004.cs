/// <summary>
/// Profile reply for request 2004: the nickname and whether one has been made yet (0 = not yet).
/// </summary>
public class Result_2004 : Result_JsonBase
{
	public Result_2004_Data data;

	public class Result_2004_Data
	{
		public string nickName;
		public int make_nick;
	}
}
