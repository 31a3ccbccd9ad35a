/*
 * Request body whose constructor copies the slot that ClickDone stored in SelectedPosition.
 */
using UnityEngine;
using JsonFx.Json;

public class Json_9005 : UnityJsonDataHeader
{
    public Json_9005()
    {
        position = AquariumUI.Instance.SelectedPosition;
    }

    public int position { get; set; }
}
