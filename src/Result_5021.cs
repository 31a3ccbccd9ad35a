/*
 * Result whose nested data object holds a single integer ratio.
 */
using UnityEngine;

public class Result_5021 : Result_JsonBase
{
    public Result_5021_Data data;
    #region Nested type: Result_5021_Data

    public class Result_5021_Data
    {
        public int ratio;
    }

    #endregion
}
