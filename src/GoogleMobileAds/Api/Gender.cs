namespace GoogleMobileAds.Api
{
  using UnityEngine;

  /// <summary>
  /// Describes the gender of the user requesting an Ad.
  /// </summary>
  public enum Gender
  {
    /// <summary>
    /// Unknown is 0, so an unset Gender field reads as Unknown.
    /// </summary>
    Unknown,
    Male,
    Female
  }
}
