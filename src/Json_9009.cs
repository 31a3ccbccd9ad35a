/*
 * Request body whose constructor copies UserAquaUindex set by OpenUserAquarium.
 */
using UnityEngine;
using JsonFx.Json;

public class Json_9009 : UnityJsonDataHeader
{
    public Json_9009()
    {
        otherUserIndex = AquariumUI.Instance.UserAquaUindex;
    }

    public int otherUserIndex { get; set; }
}
