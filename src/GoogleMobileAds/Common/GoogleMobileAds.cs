namespace GoogleMobileAds.Common {
  using GoogleMobileAds.Api;

  /// <summary>
  /// An interface for interactions with a BannerView.
  /// </summary>
  internal interface IGoogleMobileAdsBannerClient {
    /// <summary>
    /// Creates a BannerView object.
    /// </summary>
    void CreateBannerView(string adUnitId, AdSize adSize, AdPosition position);

    /// <summary>
    /// Loads an ad on the BannerView.
    /// </summary>
    void LoadAd(AdRequest request);

    /// <summary>
    /// Shows the BannerView on the screen.
    /// </summary>
    void ShowBannerView();

    /// <summary>
    /// Hides the BannerView from the screen.
    /// </summary>
    void HideBannerView();

    /// <summary>
    /// Removes the BannerView from the view hierarchy and releases its memory
    /// footprint.
    /// </summary>
    void DestroyBannerView();
  }

  /// <summary>
  /// An interface for interactions with an InterstitialAd.
  /// </summary>
  internal interface IGoogleMobileAdsInterstitialClient {
    /// <summary>
    /// Creates an InterstitialAd object.
    /// </summary>
    void CreateInterstitialAd(string adUnitId);

    /// <summary>
    /// Loads an ad for the InterstitialAd.
    /// </summary>
    void LoadAd(AdRequest request);

    /// <summary>
    /// Determines whether an InterstitialAd has loaded.
    /// </summary>
    bool IsLoaded();

    /// <summary>
    /// Shows the interstitial ad.
    /// </summary>
    void ShowInterstitial();

    /// <summary>
    /// Removes the InterstitialAd from the view hierarchy and releases its
    /// memory footprint.
    /// </summary>
    void DestroyInterstitial();
  }

  /// <summary>
  /// Listens for ad notifications.
  /// </summary>
  internal interface IAdListener {
    /// <summary>
    /// Notifies the ad listener that an ad loaded.
    /// </summary>
    void FireAdLoaded();

    /// <summary>
    /// Notifies the ad listener that an ad failed to load.
    /// </summary>
    void FireAdFailedToLoad(string message);

    /// <summary>
    /// Notifies the ad listener that an ad opened.
    /// </summary>
    void FireAdOpened();

    /// <summary>
    /// Notifies the ad listener that an ad is closing.
    /// </summary>
    void FireAdClosing();

    /// <summary>
    /// Notifies the ad listener that an ad closed.
    /// </summary>
    void FireAdClosed();

    /// <summary>
    /// Notifies the ad listener that an ad issued a user event.
    /// </summary>
    void FireAdLeftApplication();
  }
}
