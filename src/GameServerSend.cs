/// <summary>
/// Holds server responses keyed by numeric result codes. Each class derives from Result_JsonBase,
/// and most wrap a nested serializable payload whose fields are plain properties or public fields
/// with no behavior, read by callers once filled. Only Result_6006 has copy logic, through SetData,
/// and the Log methods do nothing beyond a null check. The last class pairs a user id with a day
/// count for a stored friend list.
/// </summary>
[System.Serializable]
public class Result_6023 : Result_JsonBase
{
	/// <summary>
	/// The payload is created up front, so a fresh instance holds an empty payload object rather
	/// than null.
	/// </summary>
	public Result_6023_Data data = new Result_6023_Data();

	[System.Serializable]
	public class Result_6023_Data
	{
		public int myLv {get;set; }
		public int uExp {get;set; }
		public int nExp {get;set; }
		public int tExp {get;set; }
		public int SC {get;set; }
		public int bucks {get;set; }
		public int myRing {get;set; }
		public int album {get;set; }
		public int item408 {get;set; }
		public int item409 {get;set; }
		public int item410 {get;set; }
		public int myEnergy {get;set; }
		/// <summary>
		/// Typed as object, so any assigned value form is kept without conversion to a number.
		/// </summary>
		public object myEnergyTime {get;set; }
		public int worldRank {get;set; }
		public int rivalRank {get;set; }
		public int rivalPoint {get;set; }
		public int curRivalPoint {get;set; }
		/// <summary>
		/// Unlike the int properties, which default to zero, this array starts null, so readers
		/// must check it before indexing.
		/// </summary>
		public int[] itemAmount = null;
	}
}

[System.Serializable]
public class Result_6005 : Result_JsonBase
{
	public Result_6005_Data data = new Result_6005_Data();

	[System.Serializable]
	public class Result_6005_Data
	{
		public int SC {get; set; }
	}
}


[System.Serializable]
public class Result_6006 : Result_JsonBase
{
	public Result_6006_Data[] GetData = null;

	public void Log()
	{

	}

	/// <summary>
	/// Builds a new array of the same length and fills it element by element; a null argument
	/// throws on Length, and an empty one leaves GetData empty.
	/// </summary>
	public void SetData( Result_6006_Data[] _getData)
	{
		GetData = new Result_6006_Data[_getData.Length];

		for( int i = 0 ; i < _getData.Length ; i++)
		{
			GetData[i] = new Result_6006_Data();
			// Elements are shared with the source array, so changes made through either array are
			// seen by both.
			GetData[i] = _getData[i];
		}
	}


	[System.Serializable]
	public class Result_6006_Data
	{
		/// <summary>
		/// Every string starts non-null; so_userid and soType start at -1 rather than at empty or
		/// zero.
		/// </summary>
		public Result_6006_Data()
		{
			userid = string.Empty;
			firstname = string.Empty;
			fishrecord = string.Empty;
			so_userid = "-1";
			soType = -1;
			profileURL = string.Empty;	// 2015.02.03 사진 추가 요구
		}
		
		public Result_6006_Data( string mID, string mName, string mLbs, string mSo_userid, int mSoType,string imgURL )
		{
			userid = mID;
			firstname = mName;
			fishrecord = mLbs;
			so_userid = mSo_userid;
			soType = mSoType;
			profileURL = imgURL;		// 2015.02.03 사진 추가 요구
		}
		
		public string userid { get; set;}
		public string firstname { get; set;}
		public string fishrecord { get; set;}
		public string so_userid { get; set;}
		public int soType { get; set;}
		public string profileURL { get; set;}		// 2015.02.03 사진 추가 요구
	}		
}

[System.Serializable]
public class Result_6007 : Result_JsonBase
{
	public Result_6007_Data data = new Result_6007_Data();

	/// <summary>
	/// Returns early when data is null and otherwise does nothing.
	/// </summary>
	public void Log()
	{
		if( data == null)
		{
			return;
		}



	}

	[System.Serializable]
	public class Result_6007_Data
	{
		public Result_6007_Data()
		{

		}

		public string fishid { get; set; }
		public string fishwe { get; set; }		
	}		
}

[System.Serializable]
public class Result_6008 : Result_JsonBase
{
	public Result_6008_Data data = new Result_6008_Data();
	
	public void Log()
	{
		if( data == null)
		{
			return;
		}
	}
	
	[System.Serializable]
	public class Result_6008_Data
	{
		public Result_6008_Data()
		{
			
		}

		public int item408 { get; set; }	
	}		
}

[System.Serializable]
public class Result_6009 : Result_JsonBase
{
	public Result_6009_Data data = new Result_6009_Data();
	
	public void Log()
	{
		if( data == null)
		{
			return;
		}
	}
	
	[System.Serializable]
	public class Result_6009_Data
	{
		public Result_6009_Data()
		{
			
		}
		
		public int rCount { get; set; }		
	}		
}

[System.Serializable]
public class Result_6012 : Result_JsonBase
{
	public Result_6012_Data data = new Result_6012_Data();
	
	public void Log()
	{
		if( data == null)
		{
			return;
		}
	}
	
	[System.Serializable]
	public class Result_6012_Data
	{
		public Result_6012_Data()
		{
			
		}
		
		/// <summary>
		/// Progress and reward values come in seven numbered pairs, followed by one overall pair.
		/// </summary>
		public int mProgress1 { get; set; }	
		public int getReward1 { get; set; }	
		public int mProgress2 { get; set; }	
		public int getReward2 { get; set; }	
		public int mProgress3 { get; set; }	
		public int getReward3 { get; set; }	
		public int mProgress4 { get; set; }	
		public int getReward4 { get; set; }	
		public int mProgress5 { get; set; }	
		public int getReward5 { get; set; }	
		public int mProgress6 { get; set; }	
		public int getReward6 { get; set; }	
		public int mProgress7 { get; set; }	
		public int getReward7 { get; set; }	

		public int allChallengeProgress { get; set; }	
		public int getRewardAll { get; set; }	
	}		
}

[System.Serializable]
public class Result_6013 : Result_JsonBase
{
	/// <summary>
	/// Starts null until assigned, alongside a single index value.
	/// </summary>
	public int[] itemAmounts = null;
	public int itemIndex;	
}

[System.Serializable]
public class Result_6014 : Result_JsonBase
{
	public int isMember;
	public long memberEndTime;
	public long memberFreeEndTime;
}

//친구 boost 리스트 저장
public class Save_Friends_List
{
	/// <summary>
	/// userid is a long here, while Result_6006 stores userid as a string.
	/// </summary>
	public long userid { get; set; }
	public int day { get; set; }

	public Save_Friends_List(){}
}
