/*
 * Reply whose f_lock OnResultLockSlot stores on the slot and passes to item and detail.
 */
using UnityEngine;
using JsonFx.Json;

public class Result_9007 : Result_JsonBase
{
    public Result_9007_Data data;
    #region inner class
    public class Result_9007_Data
    {
        public int f_lock;
    }
    #endregion

}
