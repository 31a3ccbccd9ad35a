using UnityEngine;

 
/// <summary>
/// Request naming the star quest to claim.
/// </summary>
public class Json_6026 : UnityJsonDataHeader
{
    /// <summary>
    /// 별퀘스트ID 
    /// </summary>
    public int qID { get; set; }
}
