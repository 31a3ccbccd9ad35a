/// <summary>
/// Request carrying the friend panel's target user index, read at construction; Result_3010 returns
/// a gamefriendCount for that request.
/// </summary>
public class Json_3010 : UnityJsonDataHeader
{
    public int fuserIndex;

    public Json_3010()
    {
        fuserIndex = Friend_Panel.Instance.ADDREQUEST_USERINDEX;
    }
}

public class Result_3010 : Result_JsonBase
{
    public Result_3010_Data data;
    public class Result_3010_Data
    {
        public Result_3010_Data()
        {
        }
        public int gamefriendCount { get; set; }
    }
}
