namespace GoogleMobileAds.Common
{
  using System;
  using GoogleMobileAds.Api;

  /// <summary>
  /// The object used to request and display interstitials.
  /// </summary>
  public interface IInterstitialClient
  {
    /// <summary>
    /// Occurs when the ad is received from the ad server.
    /// </summary>
    event EventHandler<EventArgs> OnAdLoaded;

    /// <summary>
    /// Occurs when the Ad is not received from the ad server.
    /// </summary>
    event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

    /// <summary>
    /// Occurs when the ad is opened.
    /// </summary>
    event EventHandler<EventArgs> OnAdOpening;

    /// <summary>
    /// Occurs when the ad is closed and control is returned to the consumer
    /// application.
    /// </summary>
    event EventHandler<EventArgs> OnAdClosed;

    /// <summary>
    /// Occurs when the user leaves the application after an ad has been
    /// clicked.
    /// </summary>
    event EventHandler<EventArgs> OnAdLeavingApplication;

    /// <summary>
    /// Creates an interstitial ad with the specified ad unit id.
    /// </summary>
    void CreateInterstitialAd(string adUnitId);

    /// <summary>
    /// Loads the interstitial with the specified request.
    /// </summary>
    void LoadAd(AdRequest request);

    /// <summary>
    /// Determines if the loaded interstitial is ready to display.
    /// Returns true if the ad has been loaded and is ready to display.
    /// </summary>
    bool IsLoaded();

    /// <summary>
    /// Display an interstitial that has been loaded.
    /// </summary>
    void ShowInterstitial();

    /// <summary>
    /// Destroys the interstitial ad.
    /// </summary>
    void DestroyInterstitial();
  }
}
