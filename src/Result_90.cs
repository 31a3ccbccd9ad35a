/// <summary>
/// Server state reply shown by the maintenance window: ret 80/81/90 with its messages, link and
/// the maintenance period (epoch ms).
/// </summary>
public class Result_90 : Result_JsonBase
{
	public Result_90_Data data;

	public class Result_90_Data
	{
		public string server_msg;
		public string server_long_msg;
		public string URL;
		public long start_time;
		public long end_time;
	}
}
