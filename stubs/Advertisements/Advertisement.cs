// Stand-in for Unity Ads (UnityEngine.Advertisements; no ad service here): an ad is never ready.
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		public static bool isSupported { get { return true; } }
		public static void Initialize(string gameId) { }

		public static bool IsReady(string placementId) { return false; }

		/// <summary>No ad can be shown: the callback hears Failed.</summary>
		public static void Show(string placementId, ShowOptions options)
		{
			if (options != null && options.resultCallback != null)
				options.resultCallback(ShowResult.Failed);
		}
	}
}
