// Stand-in for the Google Mobile Ads plugin: the types its interfaces in src name (parameter and event types only),
// and AdMob, the type of UnityAdsScript's unused field.
using System;

namespace GoogleMobileAds.Api
{
	public class AdRequest { }
	public class AdSize { }
	public class AdFailedToLoadEventArgs : EventArgs { public string Message; }
	public class CustomNativeEventArgs : EventArgs { }
}

public class AdMob : UnityEngine.MonoBehaviour { }
