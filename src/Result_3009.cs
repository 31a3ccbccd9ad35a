/// <summary>
/// Response to request 3009, holding the returned gamefriendCount.
/// </summary>
public class Result_3009 : Result_JsonBase
{
    public Result_3009_Data data;

    public class Result_3009_Data
    {
        public int gamefriendCount;
    }
}
