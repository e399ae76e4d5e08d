namespace GoogleMobileAds.Common
{
  /// <summary>
  /// Defines an interface which provides initialize method for plugin.
  /// </summary>
  public interface IMobileAdsClient
  {
    /// <summary>
    /// Takes the app id, while the other clients take ad unit ids in their create methods.
    /// </summary>
    void Initialize(string appId);
  }
}
