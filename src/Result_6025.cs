/*
 * Response payload holding a star count, a token and one StarQuestData entry.
 */
using UnityEngine;

public class Result_6025 : Result_JsonBase
{
    public Result_6025_Data data;

    public class Result_6025_Data
    {
        public int starCount;
        public int token;
        public StarQuestData questInfo;
    }
}
