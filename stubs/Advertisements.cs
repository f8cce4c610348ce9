// Stand-in for Unity Ads (an ad service, not rebuilt): ready once initialised; Show answers the
// callback with Engine.adResult (Finished unless a test sets another).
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
		internal static bool ready;
		public static bool isShowing => false;
		public static void Initialize(string gameId, bool testMode) => ready = true;
		public static bool IsReady(string placementId) => ready;
		public static void Show(string placementId, ShowOptions options) => options?.resultCallback?.Invoke(Engine.adResult);
	}
}
