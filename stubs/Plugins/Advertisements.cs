// Stand-in for the Unity Ads plugin (legacy UnityEngine.Advertisements API): an ad service whose ad is always ready
// and, once shown, reports Finished at once. A test may set Advertisement.TestReady = false (no ad ready) or
// Advertisement.TestResult = ShowResult.Skipped / Failed.
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback { get; set; }
	}

	public static class Advertisement
	{
		public static bool TestReady = true;
		public static ShowResult TestResult = ShowResult.Finished;

		public static bool isSupported { get { return true; } }
		public static void Initialize(string gameId, bool testMode) { Debug.Log("Advertisement.Initialize " + gameId + " test=" + testMode); }
		public static bool IsReady(string placementId) { return TestReady; }

		public static void Show(string placementId, ShowOptions options)
		{
			Debug.Log("Advertisement.Show " + placementId + ": " + TestResult);
			options?.resultCallback?.Invoke(TestResult);
		}
	}
}
