namespace GoogleMobileAds.Api
{
  using UnityEngine;

  /// <summary>
  /// Describes the types of native ads supported.
  /// </summary>
  public enum NativeAdType
  {
    /// <summary>
    /// The only member, so it has the value 0 and is the type's default.
    /// </summary>
    CustomTemplate
  }
}
