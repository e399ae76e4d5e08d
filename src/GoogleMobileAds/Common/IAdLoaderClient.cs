/*
 * Defines the ad loader contract: subscribe to both events, then call LoadAd with a request.
 */
namespace GoogleMobileAds.Common
{
  using System;
  using GoogleMobileAds.Api;

  /// <summary>
  /// AdLoader client
  /// </summary>
  public interface IAdLoaderClient
  {
    event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

    event EventHandler<CustomNativeEventArgs> OnCustomNativeTemplateAdLoaded;

    void LoadAd(AdRequest request);
  }
}
