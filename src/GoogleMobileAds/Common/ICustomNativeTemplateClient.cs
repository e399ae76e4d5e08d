namespace GoogleMobileAds.Common
{
  using System.Collections.Generic;
  using UnityEngine;
  using GoogleMobileAds.Api;

  /// <summary>
  /// Custom native template client.
  /// </summary>
  public interface ICustomNativeTemplateClient
  {
    /// <summary>
    /// Gets the template id of this custom native template ad.
    /// </summary>
    /// <returns>The template identifier.</returns>
    string GetTemplateId();

    /// <summary>
    /// Gets the byte[] array of the image.
    /// </summary>
    /// <returns>The image bytes.</returns>
    /// <param name="key">Key.</param>
    byte[] GetImageByteArray(string key);

    /// <summary>
    /// Gets the available asset names of this ad.
    /// </summary>
    /// <returns>List of available asset names.</returns>
    List<string> GetAvailableAssetNames();

    /// <summary>
    /// Gets the text which is keyed by given parameter.
    /// </summary>
    /// <returns>The string value which is linked by key.</returns>
    /// <param name="key">Key.</param>
    string GetText(string key);

    /// <summary>
    /// Performs the ad click with the given asset name.
    /// </summary>
    /// <param name="assetName">Asset name.</param>
    void PerformClick(string assetName);

    /// <summary>
    /// Records the impression of this ad.
    /// </summary>
    void RecordImpression();
  }
}
