/*
 * Reply whose bucks balance OnResultOpenSlot writes to Player before opening the slot.
 */
using UnityEngine;
using JsonFx.Json;

public class Result_9006 : Result_JsonBase
{
    public Result_9006_Data data;
    #region inner class
    public class Result_9006_Data
    {
        public int bucks;
    }
    #endregion

}
