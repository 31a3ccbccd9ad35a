/*
 * Singleton holding a fixed product catalogue as three parallel arrays (ids, display names and
 * prices, in the same order) plus the latest purchase outcome: state, transaction id, receipt and
 * error text. Getters read the catalogue at m_iBuyIndex, and ReleaseData empties the stored
 * purchase strings.
 */
using UnityEngine;
using System;

public class IapSample : MonoSingleton<IapSample> {

	public readonly string[] productIds ={
		"0910074519",
		"0910074520",
		"0910074521",
		"0910074522",
		"0910074523",
		"0910074524",
		"0910074525",
		"0910074526",
		"0910080789",
		"0910089045",
		"0910089046"
	};
	
	public readonly string[] productName = {
		"200 벅스",
		"400 벅스",
		"1200 벅스",
		"2000 벅스",
		"4000 벅스",
		"멤버십 30일",
		"멤버십 7일",
		"스페셜 패키지",
		"메가 패키지",
		"실속 패키지",
		"실속 패키지",

	};
	
	public readonly int[] productPrice = {
		5500,
		11000,
		33000,
		55000,
		110000,
		22000,
		5500,
		33000,
		110000,
		11000,
		33000
	};


	/// <summary>
	/// GetPurchaseState returns these numbers as plain ints, so callers compare against the exact
	/// values, e.g. Fail yields 4.
	/// </summary>
	public enum BuyState
	{
		Wait = 0,
		Succ = 3,
		Fail = 4,
		Canel = 6,
		Error = 101,
	}
	


	public const string AppID = "YOUR_APP_ID";
	public const bool IsDebug = false; // 실제앱은 false, 개발은 true 
	

	
	
	BuyState buyState = BuyState.Wait;
	
	
	private string Txid = "";
	private string Receipt = "";
	private string ErrorMsg = "";

	/// <summary>
	/// Uses the fixed productPrice table when mProduct is null, empty or has no entry at index,
	/// e.g. index 10 with a 5-entry list returns 33000. A negative index throws on either path.
	/// </summary>
	public int GetItemPrice(int index)
	{
		if (mProduct == null || mProduct.Count == 0 || index >= mProduct.Count)
			return productPrice[index];
		return (int)mProduct[index].price;
	}

	public int GetPurchaseState()
	{
		return (int)buyState;
	}

	public string getErrorMsg()
	{
		return ErrorMsg;
	}

	private int m_iBuyIndex = 0;
	public string getBuyItemName()
	{
		return productName[m_iBuyIndex];
	}
	public string getBuyItemID()
	{
		return productIds[m_iBuyIndex];
	}
	public string getBuyTxid()
	{
		return Txid;
	}
	public string getBuyReceipt()
	{
		return Receipt;
	}
	public string getAppID()
	{
		return AppID;
	}
	
	
	public void ReleaseData()
	{
		Txid = String.Empty;
		Receipt = String.Empty;
		ErrorMsg = String.Empty;
	}
	
	#region item

	//세팅된 정보 팝업 결과.
	public System.Collections.Generic.List<IapResponse.Product> mProduct;
	#endregion item
}
