/*
 * Sell-all reply: new SC and bucks totals, plus the remaining position entries handed to every
 * AquariumItem.
 */
using UnityEngine;
using System.Collections.Generic;
using JsonFx.Json;


public class Result_9015 : Result_JsonBase
{
    public Result_9015_Data data;
    #region inner class
    public class Result_9015_Data
    {
        public int SC;
        public int bucks;
        public List<RemainPositionData> aqua_list;
    }
    #endregion
}
