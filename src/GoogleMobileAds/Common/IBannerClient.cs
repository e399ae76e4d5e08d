namespace GoogleMobileAds.Common
{
  using System;
  using UnityEngine;
  using GoogleMobileAds.Api;

  /// <summary>
  /// Defines the interface to communicate with the plugin related to a banner.
  /// </summary>
  public interface IBannerClient
  {
    /// <summary>
    /// Banner lifecycle events in order of use: load, load failure, open, close, leaving the app.
    /// </summary>
    event EventHandler<EventArgs> OnAdLoaded;

    /// <summary>
    /// The only banner event that carries data beyond plain EventArgs.
    /// </summary>
    event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

    event EventHandler<EventArgs> OnAdOpening;

    event EventHandler<EventArgs> OnAdClosed;

    event EventHandler<EventArgs> OnAdLeavingApplication;

    /// <summary>
    /// Creates a banner view using the specified ad unit id, ad size and position.
    /// </summary>
    void CreateBannerView(
        string adUnitId, AdSize adSize, AdPosition position);

    /// <summary>
    /// Creates a banner view using the specified ad unit id and ad size at the given coordinates.
    /// </summary>
    void CreateBannerView(
        string adUnitId, AdSize adSize, int x, int y);

    /// <summary>
    /// Requests an ad for the banner view.
    /// </summary>
    void LoadAd(AdRequest request);

    /// <summary>
    /// Shows the banner view.
    /// </summary>
    void ShowBannerView();

    /// <summary>
    /// Hides the banner view.
    /// </summary>
    void HideBannerView();

    /// <summary>
    /// Destroys the banner view.
    /// </summary>
    void DestroyBannerView();
  }
}
