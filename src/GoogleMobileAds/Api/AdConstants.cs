namespace GoogleMobileAds.Api {
  /// <summary>
  /// Represents the predefined constants for setting the BannerView's
  /// position on the screen.
  /// </summary>
  public enum AdPosition {
    /// <summary>
    /// Places the banner at the top or the bottom of the screen.
    /// </summary>
    Top,
    Bottom,
  }

  /// <summary>
  /// Represents the possible gender values for NetworkExtras.
  /// </summary>
  public enum Gender {
    /// <summary>
    /// Gender value sent with NetworkExtras; Unknown is the default.
    /// </summary>
    Unknown,
    Male,
    Female,
  }
}
