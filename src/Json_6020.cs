/*
 * JSON data holding a quest ID, count and end value plus a today field.
 */
using UnityEngine;

 
public class Json_6020 : UnityJsonDataHeader
{
    /// <summary>
    /// 퀘스트ID 
    /// </summary>
    public int qID { get; set; }
    public int qCount { get; set; }
    public int qEnd { get; set; }

    public int today;
}
