/*
 * Request body whose constructor copies SelectedPosition, which ClickOpenSlot sets before sending.
 */
using UnityEngine;
using JsonFx.Json;

public class Json_9006 : UnityJsonDataHeader
{
    public Json_9006()
    {
        position = AquariumUI.Instance.SelectedPosition;
    }

    public int position { get; set; }
}
