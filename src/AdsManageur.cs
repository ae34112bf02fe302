using UnityEngine;
using GoogleMobileAds.Api;

/// <summary>
/// One ad unit ID is shared by the rewarded video, the interstitial and the banner.
/// </summary>
class AdsManageur {

	protected RewardBasedVideoAd rewardBasedVideo;
	protected InterstitialAd interstitial;
	protected BannerView bannerView;

	protected bool lastRewardBasedVideoRewarded = false;

	protected bool needCallRewardAdWatched = false;

	public string adUnitID = "YOUR_AD_UNIT_ID";

	public event System.Action RewardAdWached;


	/// <summary>
	/// Each request is tagged for child-directed treatment, as every ad in this game is.
	/// </summary>
	AdRequest CreateAdRequest()
	{
		return new AdRequest.Builder()
			.AddKeyword ("game")
			.TagForChildDirectedTreatment(true)
				.Build();
	}

	public void RequestPrerollAd ()
	{
		// The flag is cleared before every load and show, and no shown handler sets it.
		lastRewardBasedVideoRewarded = false;
		initrewardBasedVideo ();
		if (rewardBasedVideo != null) 
		{
			rewardBasedVideo.LoadAd (CreateAdRequest (), adUnitID);
		}
			
	}

	void initrewardBasedVideo ()
	{
		// The rewarded video object is a shared instance, and handlers are attached only once so
		// events do not fire twice.
		if (rewardBasedVideo == null) {
			rewardBasedVideo = RewardBasedVideoAd.Instance;

			// Called when an ad request has successfully loaded.
			rewardBasedVideo.OnAdLoaded += HandleRewardBasedVideoLoaded;
			// Called when an ad request failed to load.
			rewardBasedVideo.OnAdFailedToLoad += HandleRewardBasedVideoFailedToLoad;
			// Called when an ad is shown.
			rewardBasedVideo.OnAdOpening += HandleRewardBasedVideoOpened;
			// Called when the ad starts to play.
			rewardBasedVideo.OnAdStarted += HandleRewardBasedVideoStarted;
			// Called when the user should be rewarded for watching a video.
			rewardBasedVideo.OnAdRewarded += HandleRewardBasedVideoRewarded;
			// Called when the ad is closed.
			rewardBasedVideo.OnAdClosed += HandleRewardBasedVideoClosed;
			// Called when the ad click caused the user to leave the application.
			rewardBasedVideo.OnAdLeavingApplication += HandleRewardBasedVideoLeftApplication;

		}
	}

	/// <summary>
	/// If no video is loaded this does nothing, and RewardAdWached is not raised.
	/// </summary>
	public void ShowRewarVideoAd ()
	{
		lastRewardBasedVideoRewarded = false;
		if(rewardBasedVideo != null && rewardBasedVideo.IsLoaded()){
			rewardBasedVideo.Show();
		}
	}

	void callRewardAdWatched ()
	{
		if (RewardAdWached != null) {
			// This runs when the ad is closed after the reward event fired, so listeners
			// only see fully watched videos.
			RewardAdWached ();
		}
	}

	#region reward

	public void HandleRewardBasedVideoLoaded (object sender, System.EventArgs args)
	{
		// Success and failure only set a flag on the game manager; this class never retries.
		Singleton<JalleTix>.Instance.GameManager.LoadAdsSucsess = true;
	}

	public void HandleRewardBasedVideoFailedToLoad (object sender, AdFailedToLoadEventArgs args)
	{
		Debug.LogError("UNITY : Add failed to load, " +args.Message);
		Singleton<JalleTix>.Instance.GameManager.LoadAdsSucsess = false;
	}

	public void HandleRewardBasedVideoOpened (object sender, System.EventArgs args)
	{
	}

	public void HandleRewardBasedVideoStarted (object sender, System.EventArgs args)
	{
	}

	public void HandleRewardBasedVideoClosed (object sender, System.EventArgs args) {

		if (lastRewardBasedVideoRewarded) {
			lastRewardBasedVideoRewarded = false;
			callRewardAdWatched ();
		}
	}

	public void HandleRewardBasedVideoRewarded (object sender, Reward args)
	{
		lastRewardBasedVideoRewarded = true;
	}

	public void HandleRewardBasedVideoLeftApplication (object sender, System.EventArgs args)
	{
	}

	#endregion

	#region interstitial



	public void RequestLoadingAd ()
	{
		// Any previous interstitial is destroyed first so its native resources and handlers are
		// released before a new one replaces it.
		if (interstitial != null) {
			interstitial.Destroy ();
			interstitial = null;
		}
		// Initialize an InterstitialAd.
		interstitial = new InterstitialAd (adUnitID);
		AdRequest request = CreateAdRequest ();

		// Called when an ad request has successfully loaded.
		interstitial.OnAdLoaded += HandleInterstitialOnAdLoaded;
		// Called when an ad request failed to load.
		interstitial.OnAdFailedToLoad += HandleInterstitialOnAdFailedToLoad;
		// Called when an ad is shown.
		interstitial.OnAdOpening += HandleInterstitialOnAdOpening;
		// Called when the ad is closed.
		interstitial.OnAdClosed += HandleInterstitialOnAdClosed;
		// Called when the ad click caused the user to leave the application.
		interstitial.OnAdLeavingApplication += HandleInterstitialOnAdLeavingApplication;  

		// Load the interstitial with the request.
		interstitial.LoadAd(request);
	}
	public void CloseLoadingAd ()
	{
		if (interstitial != null) {
			interstitial.Destroy ();
			interstitial = null;
		}
	}


	public void ShowInterstitialAd ()
	{		
		if (interstitial != null && interstitial.IsLoaded()) {
			interstitial.Show();
		}
	}

	void callInterstitialAdWatched ()
	{
	}

	public void HandleInterstitialOnAdLoaded(object sender, System.EventArgs args)
	{
	}

	public void HandleInterstitialOnAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
	{
		// A failed load is only logged, and the interstitial stays assigned but unloaded, so
		// ShowInterstitialAd does nothing.
		MonoBehaviour.print(
			"HandleInterstitialOnAdFailedToLoad event received with message: "
			+ args.Message);
	}

	public void HandleInterstitialOnAdOpening(object sender, System.EventArgs args)
	{
	}

	public void HandleInterstitialOnAdClosed(object sender, System.EventArgs args)
	{
		callInterstitialAdWatched();
	}

	public void HandleInterstitialOnAdLeavingApplication(object sender, System.EventArgs args)
	{
		// Leaving the app is handled the same way as closing the ad.
		callInterstitialAdWatched();
	}

	#endregion

	#region banner

	/// <summary>
	/// Each call creates a new banner without destroying the old one, so call HideBanner first.
	/// </summary>
	public void RequestBanner ()
	{
		// Create a 320x50 banner at the top of the screen.
		bannerView = new BannerView (adUnitID, AdSize.Banner, AdPosition.Top);
		AdRequest request = CreateAdRequest ();

		bannerView.OnAdLoaded += HandleOnAdLoaded;
		bannerView.OnAdFailedToLoad += HandleOnAdFailedToLoad;
		bannerView.OnAdClosed += HandleOnAdClosed;
		bannerView.OnAdLeavingApplication += HandleOnAdLeavingApplication;

		bannerView.LoadAd (request);
	}

	void ShowBanner ()
	{
		if (bannerView != null) {
			bannerView.Show ();
		}
	}

	public void HideBanner ()
	{
		if (bannerView != null) {
			bannerView.Hide ();
			// After hiding, the reference is dropped, so ShowBanner does nothing until
			// RequestBanner runs again.
			bannerView = null;
		}
	}




	public void HandleOnAdLoaded(object sender, System.EventArgs args)
	{
	}

	public void HandleOnAdFailedToLoad(object sender, System.EventArgs args)
	{
	}



	public void HandleOnAdClosed(object sender, System.EventArgs args)
	{
	}

	public void HandleOnAdLeavingApplication(object sender, System.EventArgs args)
	{
	}
	#endregion



}
