/*
 * Declares the package shop's data shapes: a package listing, a purchase count, a package content
 * entry, the request and result types named 8008, whose result carries a reset time and the three
 * lists, and the inspector group for a level package popup.
 */
using UnityEngine;
using System.Collections.Generic;

public class PackageListData
{
	public int 				pIndex;
	public int 				pType;
	public string			pURL;
	public int				price;
	public int				useLv;
	public int				maxCount;
	public int				buyCount;
}

public class BuyListData
{
	public int 				pIndex;
	public int 				buyCount;
}

public class PackageItemData
{
	public int 				pIndex;
	public int 				pID;
	public int				pCount;
}

public class Json_8008 : UnityJsonDataHeader
{
	public int type
	{
		get;
		set;
	}	
}

public class Result_8008 : Result_JsonBase
{	
	public Result_8008_Data data;
	public class Result_8008_Data
	{
		public long				resetTime;
		public List<PackageListData>		package_list;
		public List<PackageItemData>		pItemList;
		public List<BuyListData>			buyList;
	}
}

[System.Serializable]
public class LevelPackage_Grp
{
	public	GameObject				root;
	public  TweenScale				Tween_scale_panel;
	public	UITexture				mTexture;
	public	UILabel					labClose;
	public	UILabel					labPrice;
	public	UILabel					labPrice_org;
	public	GameObject				goSoldOut;
	public	UILabel					labSoldOut;
}
