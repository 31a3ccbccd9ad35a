/// <summary>
/// Sell-the-caught-fish request (6005): the coin price, the fish id and its weight as text.
/// </summary>
public class Json_6005 : UnityJsonDataHeader
{
	public int getSC { get; set; }
	public string fishid { get; set; }
	public string fishwe { get; set; }
}
