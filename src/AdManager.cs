using UnityEngine;
using GoogleMobileAds.Api;
using UnityEngine.UI;

public class AdManager : MonoBehaviour {

	private string adUnitId = "ca-app-pub-0000000000000000/0000000000";
	private string adUnitIdBanner = "ca-app-pub-0000000000000000/1111111111";

	private BannerView bannerView;
	private InterstitialAd interstitial;
	public Text Error;
	private bool isfirst = false;

	// Use this for initialization
	void Start () {
	
		LoadAds ();

		LoadBanner ();

	}
	
	// Update is called once per frame
	void Update () {

		// Shows the first interstitial as soon as it has loaded, then never again from here,
		// because isfirst stays true for this component's lifetime.
		if (!isfirst && interstitial != null) {

			if (interstitial.IsLoaded ()) {

				interstitial.Show ();
				LoadAds ();

				Error.text = "Show.";

				isfirst = true;

			} else {
				Error.text = "0";
				Error.text = "Interstitial is not ready yet.";
			}

		}
	
	}

	public void LoadAds(){
		// Initialize an InterstitialAd.
		this.interstitial = new InterstitialAd(adUnitId);
		// Load the interstitial with the request.
		this.interstitial.LoadAd(new AdRequest.Builder().Build());
	}

	public void LoadBanner(){
		// Create a smart banner at the bottom of the screen.
		this.bannerView = new BannerView(adUnitIdBanner, AdSize.SmartBanner, AdPosition.Bottom);
		// Create an empty ad request.
		AdRequest request = new AdRequest.Builder()
			.Build();
		// Load the banner with the request.
		this.bannerView.LoadAd(request);
	}

	public void ShowAds(){

		if (this.interstitial != null) {
			if (interstitial.IsLoaded ()) {

				interstitial.Show ();
				LoadAds ();

				// Resets the TimeShowAds counter in PlayerPrefs each time an interstitial is
				// actually shown.
				PlayerPrefs.SetInt ("TimeShowAds", 0);

				Error.text = "Show.";

			} else {
				Error.text = "0";
				Error.text = "Interstitial is not ready yet.";
			}
		} else {

			Error.text = "ShowInterstitial() ignored because interstitial ad is not requested";

			// No interstitial has been requested yet, so start a load; a later call can then show
			// it.
			LoadAds ();
		}
	}

	public void ShowBanner(){

		if (this.bannerView != null) {
			
			Error.text = "Show.";

			bannerView.Show();

		} else {

			Error.text = "ShowInterstitial() ignored because interstitial ad is not requested";

			LoadBanner ();
		}

	}

	void OnDestroy(){
		if (this.bannerView != null)
			bannerView.Destroy();
		if (this.interstitial != null)
			interstitial.Destroy();
	}

}
