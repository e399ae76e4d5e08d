using GoogleMobileAds.Api;
using System;

namespace GoogleMobileAds.Common
{
  /// <summary>
  /// Native express ad client.
  /// </summary>
  public interface INativeExpressAdClient
  {
    /// <summary>
    /// Same lifecycle events as IBannerClient, raised for the native express ad view.
    /// </summary>
    event EventHandler<EventArgs> OnAdLoaded;

    /// <summary>
    /// Load failure is the only event here with its own argument type.
    /// </summary>
    event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

    event EventHandler<EventArgs> OnAdOpening;

    event EventHandler<EventArgs> OnAdClosed;

    event EventHandler<EventArgs> OnAdLeavingApplication;

    /// <summary>
    /// Creates the native express ad view using the specified ad size, Ad Unit Id and position.
    /// </summary>
    void CreateNativeExpressAdView(string adUnitId, AdSize adSize, AdPosition position);

    /// <summary>
    /// Creates the native express ad view using the specified ad size and Ad Unit Id at the given coordinates.
    /// </summary>
    void CreateNativeExpressAdView(string adUnitId, AdSize adSize, int x, int y);

    /// <summary>
    /// Requests an ad for the native express ad view.
    /// </summary>
    void LoadAd(AdRequest request);

    /// <summary>
    /// Shows the native express ad view.
    /// </summary>
    void ShowNativeExpressAdView();

    /// <summary>
    /// Hides the native express ad view.
    /// </summary>
    void HideNativeExpressAdView();

    /// <summary>
    /// Destroys the native express ad view.
    /// </summary>
    void DestroyNativeExpressAdView();
  }
}
