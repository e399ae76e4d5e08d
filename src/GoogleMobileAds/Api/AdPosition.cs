namespace GoogleMobileAds.Api
{
  using UnityEngine;

  /// <summary>
  /// Describes the options for AdView positioning. 
  /// </summary>
  public enum AdPosition
  {
    /// <summary>
    /// Values are set explicitly, so reordering members does not change them.
    /// </summary>
    Top=0,
    Bottom=1,
    TopLeft=2,
    TopRight=3,
    BottomLeft=4,
    BottomRight=5,
    Center=6
   }
}
