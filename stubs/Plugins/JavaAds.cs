// Stand-in for the Java side of the ad bridge that AMenu calls through AndroidJavaClass (gamelib.GameApi and the two
// TopOn ad classes): an ad network that shows at once. A rewarded video answers AMenu as the Java side does, by sending
// onRewardSuccess to the "AMenu" object; a test may set GameApi.RewardSucceeds = false (onRewardFailed),
// GameApi.AdsCtr (getAdsCtr) or GameApi.RateShow (rateShowAds).
using UnityEngine;

namespace gamelib
{
	[JavaClass("gamelib.GameApi")]
	public static class GameApi
	{
		public static int AdsCtr = 1;
		public static bool RateShow = true;
		public static bool RewardSucceeds = true;

		public static int getAdsCtr() { return AdsCtr; }
		public static bool rateShowAds(int adPoint) { Debug.Log("GameApi.rateShowAds " + adPoint); return RateShow; }
		public static void postShowInter() { Debug.Log("GameApi.postShowInter"); }
		public static void postShowVedio() { Reward(); }
		public static void postShowVedioMsg(string msg) { Debug.Log("GameApi.postShowVedioMsg " + msg); Reward(); }
		public static void postRemoveBanner() { Debug.Log("GameApi.postRemoveBanner"); }
		public static void postReShowBanner() { Debug.Log("GameApi.postReShowBanner"); }
		public static void postHideLoading() { Debug.Log("GameApi.postHideLoading"); }

		static void Reward()
		{
			string answer = RewardSucceeds ? "onRewardSuccess" : "onRewardFailed";
			Debug.Log("GameApi video shown: " + answer);
			GameObject.Find("AMenu").SendMessage(answer);
		}
	}
}

namespace com.google.toponsdk
{
	[JavaClass("com.google.toponsdk.InterstitialAd")]
	public static class InterstitialAd
	{
		public static void post_show_ad(long delay) { Debug.Log("InterstitialAd.post_show_ad " + delay); }
	}

	[JavaClass("com.google.toponsdk.InterstitialVideoAd")]
	public static class InterstitialVideoAd
	{
		public static void post_show_ad(long delay) { Debug.Log("InterstitialVideoAd.post_show_ad " + delay); }
	}
}
