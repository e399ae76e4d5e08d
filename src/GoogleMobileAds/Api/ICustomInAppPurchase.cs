namespace GoogleMobileAds.Api
{
  using UnityEngine;

  /// <summary>
  /// Defines the functionality of a custom in-app purchase.
  /// </summary>
  public interface ICustomInAppPurchase
  {
    /// <summary>
    /// Gets the product id.
    /// </summary>
    string ProductId { get; }

    /// <summary>
    /// Records the resolution of the purchase.
    /// </summary>
    void RecordResolution(PurchaseResolutionType resolution);
  }
}
