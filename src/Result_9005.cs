/*
 * Reply whose totals OnResultDone compares with Player's current balances to derive the gain.
 */
using UnityEngine;
using JsonFx.Json;

public class Result_9005 : Result_JsonBase
{
    public Result_9005_Data data;
    #region inner class
    public class Result_9005_Data
    {
        public int SC;
        public int bucks;
    }
    #endregion

}
