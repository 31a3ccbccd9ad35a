/*
 * Plain data classes for the aquarium: per-slot state plus the request and response bodies of the
 * numbered calls. AquaSlotData's time fields are millisecond timestamps that AquaDetail and
 * AquariumItem compare with GotchaUI.UtcNowMilliseconds.
 */
using UnityEngine;
using System.Collections.Generic;

public class Aqua_Slot_Price
{
	public int position;
	public int bucks;
}

public class RemainPositionData
{
	public int position;
}
//한 슬롯 데이터
public class AquaSlotData
{
	public int position;
	public int f_id;
	public int f_grade;
	public string f_base_we;
	public int f_grow_type;
	public int f_base_price;
	public int f_grow_price;
	/// <summary>
	/// start_time and end_time bound the growing period, and the b1 pair bounds the window in which
	/// gift buttons appear. A b_reward below 1 keeps those buttons offered.
	/// </summary>
	public long start_time;
	public long end_time;
	public int b1_type;
	public int b1_value;
	public long b1_start_time;
	public long b1_end_time;
	public int b_reward;
	public int f_lock;// 1@아쿠아 잠김
}

//Aqua Info TxData Received
public class AquaInfoData : Result_JsonBase
{
	public Result_9001_Data data;
	public class Result_9001_Data
	{
		public int aquaMax;//수족관 최대 개수
		public int aquaLimit;//기본 슬롯 개수
		public List<Aqua_Slot_Price> aqua_extension_price_list;
		public List<AquaSlotData> aqua_list;//슬롯 정보
	}
}

public class Json_9003 : UnityJsonDataHeader
{
	/// <summary>
	/// The position is read from AquariumUI.Instance.SelectedPosition when the object is built, so
	/// the selection must be set first. Later selection changes do not alter it.
	/// </summary>
	public Json_9003() { position = AquariumUI.Instance.SelectedPosition; }
	public int position { get; set; }			//어항 위치 값
}

public class Result_9003 : Result_JsonBase
{
	public Result_9003_Data data;
	public class Result_9003_Data
	{
		public int useBucks;
		public int bucks;
	}
}

public class Json_9004 : UnityJsonDataHeader
{
	public Json_9004() { position = AquariumUI.Instance.SelectedPosition; }
	public int position { get; set; }			//어항 위치 값
}
