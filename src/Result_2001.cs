/// <summary>
/// Response holding a version number and a list of single-word entries under data.
/// </summary>
public class Result_2001 : Result_JsonBase
{
	public Result_2001_Inner data;
	public class Result_2001_Inner
	{
		public int version;
		public System.Collections.Generic.List<Result_2001_InnerInner> WordList;

		public class Result_2001_InnerInner
		{
			public string word;
		};
	}
}
