/// <summary>
/// Request 3003, filled at construction with the friend panel's target user index and today's date
/// as an integer; Result_3003 returns fPoint and sendCount.
/// </summary>
public class Json_3003 : UnityJsonDataHeader
{
    public Json_3003()
    {
        fuserIndex = Friend_Panel.Instance.ADDREQUEST_USERINDEX;
       
        today = RF2Facebook_Json.nowDateToInt();
    }
   
    public int fuserIndex { get; set; }
    public int today { get; set; }
}

public class Result_3003 : Result_JsonBase
{
    public Result_3003_Data data;

    public class Result_3003_Data
    {
        public int fPoint;
        public int sendCount;
    }
}
