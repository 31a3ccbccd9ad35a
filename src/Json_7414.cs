/*
 * Request body with a battle index, a user index and a type code.
 */
using UnityEngine;

public class Json_7414 : UnityJsonDataHeader
{
    public long battleIndex { get; set; }
    public int bUserIndex { get; set; }
    public int type { get; set; }
}
