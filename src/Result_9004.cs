/*
 * Reply read by OnResultReward: the b_reward flag plus new bucks and SC totals.
 */
using UnityEngine;
using JsonFx.Json;

public class Result_9004 : Result_JsonBase
{
    public Result_9004_Data data;
    #region inner class
    public class Result_9004_Data
    {
        public int b_reward;
        public int bucks;
        public int SC;
    }
    #endregion
}
