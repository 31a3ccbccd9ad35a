/*
 * Data class with fish id, grade, grow type, base price, f_base_we and base experience, alongside
 * the shared header.
 */
using UnityEngine;
using JsonFx.Json;

public class Json_9002 : UnityJsonDataHeader
{
	public Json_9002()
	{
	}

	public int f_id { get; set; }
	public int f_grade { get; set; }
	public int f_grow_type { get; set; }
	public int f_base_price { get; set; }
	public string f_base_we { get; set; }
	public int f_base_exp { get; set; }
}
