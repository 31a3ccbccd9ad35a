/// <summary>
/// Sends the saved MSG_ONOFF preference, which defaults to 1 when never stored.
/// </summary>
public class Json_4007 : UnityJsonDataHeader
{
    public Json_4007()
    {
        msg = UnityEngine.PlayerPrefs.GetInt("MSG_ONOFF" , 1);
    }
    public int msg { get; set; }
}
