/*
 * Models one network exchange: the request copies the current sell type, ID and count from the
 * ShopInven singleton when constructed, and the result carries a data block with two integer
 * fields.
 */
using UnityEngine;
using JsonFx.Json;

//──────────────────────────────────────────────────────────────────────────

public class Json_5020 : UnityJsonDataHeader
{
	/// <summary>
	/// The values are read once here, so ShopInven's sell fields must be set before the request
	/// object is built.
	/// </summary>
	public Json_5020()
	{
		this.type 	= ShopInven.Instance.SellItemType;
		this.rID	= ShopInven.Instance.SellItemID;
		this.scount	= ShopInven.Instance.SellItemCount;
	}

	public int type{ get; set; }
	public int rID{ get; set; }
	public int scount{ get; set; }
}

//──────────────────────────────────────────────────────────────────────────

public class Result_5020 : Result_JsonBase
{
	public Result_5020_Data data;
	
	//──────────────────────────────────────────────────────────────────────────
	
	public class Result_5020_Data
	{
		public int	rCount;
		public int	SC;
	}
}
