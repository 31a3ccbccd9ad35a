/*
 * Data shapes for the gacha exchange. Json_5015 is the request built from GotchaUI's current
 * state. Result_5015 and Result_5019 both carry a GotchaResultInner, whose items list
 * GotchaResultUI shows one entry at a time.
 */
using System;
using System.Collections.Generic;

public class GotchaResultInner {

	/// <summary>
	/// The id decides which handler GotchaResultUI uses by range, value is the count granted, and
	/// index is passed to the inventory when equipment is added.
	/// </summary>
	public class Result_5015_Inner_Inner {
		public int gacha_get_id;
		public int gacha_get_value;
		public string gacha_get_name;
		public Int64 gacha_get_index = 0;
	}
	
	public int SC = 0;
	public int bucks; //동전 골드
	public int pPoint;
	public Int64 t1000_time;
	public Int64 t1001_time;
	public int gaPoint;
	public int token;

	public List<Result_5015_Inner_Inner> items;
}

public class Json_5015 : UnityJsonDataHeader {
	
	public int shopindex; //상점번호
	public int today;
	public int free; //free상점 참이면 1 아니면 0
	
	/// <summary>
	/// free is copied from GotchaUI only for NORMAL and SPECIAL; every other gacha type sends 0.
	/// </summary>
	public Json_5015() {
		this.shopindex = (int)GotchaUI.Instance.currentGotchaType;
		this.today = RF2Facebook_Json.nowDateToInt();
		if(GotchaUI.Instance.currentGotchaType == GotchaUI.GOTCHA_TYPE.NORMAL || GotchaUI.Instance.currentGotchaType == GotchaUI.GOTCHA_TYPE.SPECIAL) {
			this.free = GotchaUI.Instance.m_bIsFree;
		} else {
			this.free = 0;
		}
	}
	
}

public class Result_5015 : Result_JsonBase {
	public GotchaResultInner data;
	public Result_5015() {
	}
}

public class Result_5019 : Result_JsonBase {
	public GotchaResultInner data;
	public Result_5019() {
	}
}
