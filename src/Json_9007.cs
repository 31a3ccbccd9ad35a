/*
 * Request body whose constructor copies SelectedPosition and SendLock, both set by ClickLockSlot
 * just before sending.
 */
using UnityEngine;
using JsonFx.Json;

public class Json_9007 : UnityJsonDataHeader
{
    public Json_9007()
    {
        position = AquariumUI.Instance.SelectedPosition;
        f_lock = AquariumUI.Instance.SendLock;
    }

    public int position { get; set; }
    public int f_lock { get; set; }
}
