namespace GoogleMobileAds.Api
{
  using UnityEngine;

  /// <summary>
  /// Constants for the resolution of a purchase.
  /// </summary>
  public enum PurchaseResolutionType
  {
    /// <summary>
    /// Failure is 0 and so the default of an unset field; the other values follow as 1 to 3.
    /// </summary>
    Failure,
    Success,
    Cancelled,
    InvalidProduct
  }
}
