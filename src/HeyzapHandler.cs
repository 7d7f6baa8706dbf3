using System;
using UnityEngine;
using Heyzap;

/// <summary>
/// Singleton wrapper around Heyzap. Init must run once before any ad call so the listeners are set
/// before HeyzapAds.Start.
/// </summary>
public class HeyzapHandler : MonoBehaviour
{
	public const string InterstitialAdStateShow = "show";
	public const string InterstitialAdStateHide = "hide";
	public const string InterstitialAdStateClick = "click";
	public const string InterstitialAdStateFailed = "failed";
	public const string InterstitialAdStateAvailable = "available";
	public const string InterstitialAdStateFetchFailed = "fetch_failed";
	public const string InterstitialAdStateAudioStarting = "audio_starting";
	public const string InterstitialAdStateAudioFinished = "audio_finished";
	
	public const string RewardedVideoAdStateComplete = "incentivized_result_complete";
	public const string RewardedVideoAdStateInComplete = "incentivized_result_incomplete";
	
	public const string BannerAdStateLoaded = "loaded";
	public const string BannerAdStateError = "error";
	public const string BannerAdStateClick = "click";
	
	public const string ChartBoost = "chartboost";
	
	private const string PublisherID = "YOUR_HEYZAP_PUBLISHER_ID";
	
	public enum BannerPosition
	{
		Top,
		Bottom
	}
	
	/// <summary>
	/// Set by the first Awake only. Later copies destroy themselves.
	/// </summary>
	private static HeyzapHandler _instance;
	
	public bool IsDebugging;
	public bool IsHandlingPauseApplication = false;
	
	public Action<string> OnAdAvailable;
	public Action<string> OnAdClicked;
	public Action<string> OnAdDismissed;
	public Action<string> OnAdFetchFailed;
	public Action<string> OnAdInitialized;
	
	public Action<string> OnAdShow;
	public Action<string> OnAdHide;
	
	public Action<string> OnRewardedAdComplete;
	public Action<string> OnRewardedAdInComplete;

	public Action<string> OnAudioStarted;
	public Action<string> OnAudioFinished;
	
	private bool _isInstantiated = false;
	private string _currentnetwork;
	private bool isAdShowing = false;
	
	public static HeyzapHandler Instance { get { return _instance; } }

    public void Init()
    {
		// We are listening to a few callbacks in this class
		// This function must be called during initialization in order to receive callbacks
		
		// We will reissue callbacks based on network
		HeyzapAds.SetNetworkCallbackListener (NetworkCallback);
		
		// For handling banner ad display events
		HZBannerAd.SetDisplayListener (BannerAdCallback);
		
		// For handling interstitial ad display events
		HZInterstitialAd.SetDisplayListener (InterstitialAdCallback);
		
		// For handling rewarded video ad display events
		HZIncentivizedAd.SetDisplayListener (RewardedVideoAdCallback);
		
		// For handling video ad display events
		HZVideoAd.SetDisplayListener (VideoAdCallback);
		
		// We are initializing the SDK. Make sure you use your own Publisher ID, which can be found under the API tab on dev.heyzap.com
		HeyzapAds.Start (PublisherID, HeyzapAds.FLAG_NO_OPTIONS);
		
		_isInstantiated = true;
    }

	/// <summary>
	/// Unlike ShowVideoAd and ShowRewardedVideoAd, this does not check availability first.
	/// </summary>
	public void ShowIniterstitialAd()
	{
		// Show an interstitial ad
		HZInterstitialAd.Show ();
	}

	public void PreloadInterstitialAd()
	{
		// Separate fetching ad logic from showing logic
		
		// Preload an interstitial ad
		HZInterstitialAd.Fetch ();
	}

	public void PreloadVideoAd()
	{
		HZVideoAd.Fetch ();
	}

	public void PreloadRewardedVideoAd()
	{
		HZIncentivizedAd.Fetch ();
	}

	public void ShowVideoAd()
	{
		// Shows nothing when no video is fetched yet, and does not start a fetch, so
		// PreloadVideoAd has to run beforehand.
		if(HZVideoAd.IsAvailable())
			HZVideoAd.Show ();
	}

	public void ShowRewardedVideoAd()
	{
		if(HZIncentivizedAd.IsAvailable())
			HZIncentivizedAd.Show ();
	}

	public void ShowBannerAd(BannerPosition position, string tag = null)
	{
		// To show banner ad, taga param can be null
		HZBannerShowOptions opts = new HZBannerShowOptions();
		// Any value other than Top maps to "bottom".
		opts.Position = position == BannerPosition.Top ? "top" : "bottom";
		opts.Tag = tag;
		
		HZBannerAd.ShowWithOptions (opts);
	}

	public void HideBannerAd()
	{
		// Hide the widget, you don't have to destroy it.
		HZBannerAd.Hide ();
	}

	public void DestroyBannerAd()
	{
		// Release the widget from memory.
		HZBannerAd.Destroy ();
	}

	public bool HandleBackButton()
	{
		// Override Android's back button to close/hide Heyzap ads whenever possible.
		return HeyzapAds.OnBackPressed ();
	}
	
	public bool IsInterstitialAvailable(string tag = null)
	{
		return HZInterstitialAd.IsAvailable (tag);
	}

	public bool IsVideoAvailable(string tag = null)
	{
		return HZVideoAd.IsAvailable (tag);
	}

	public bool IsRewardedVideoAvailable(string tag = null)
	{
		return HZIncentivizedAd.IsAvailable (tag);
	}
	
	void Awake()
	{
		if (Instance != null) {
			// This removes the whole duplicate GameObject, including any other components on it,
			// not just this script.
			Destroy (this.gameObject);
			return;
		}
		
		_instance = this;
	}

    private void Update()
    {
        // Escape is the key Unity reports for the Android back button.
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            if (HandleBackButton())
            {
                return;
            }
        } 
    }
	
	/// <summary>
	/// These checks are separate ifs, not else-ifs, so "show" both records the network and raises
	/// OnAdShow.
	/// </summary>
	private void NetworkCallback(string network, string callback)
	{
		if (IsDebugging)
		{
            Debug.Log("HeyzapHandler - NetworkCallback - Network : " + network + " || Callback : " + callback); 
        }
		
		// This method must be defined in order to receive callbacks

		// This is a subset of callbacks that are sent to all networks.
		if(callback.Equals(InterstitialAdStateShow))
			_currentnetwork = network;

		if(callback.Equals(InterstitialAdStateAvailable) && OnAdAvailable != null)
			OnAdAvailable(network);

		if(callback.Equals(InterstitialAdStateClick) && OnAdClicked != null)
			OnAdClicked(network);

		// "dismiss" and "initialized" have no constants, so they are matched by literal text here.
		if(callback.Equals("dismiss") && OnAdDismissed != null)
			OnAdDismissed(network);

		if (callback.Equals(InterstitialAdStateFetchFailed) && OnAdFetchFailed != null)
			OnAdFetchFailed (network);

		if(callback.Equals("initialized") && OnAdInitialized != null)
			OnAdInitialized(network);

		if (callback.Equals (InterstitialAdStateShow) && OnAdShow != null)
			OnAdShow (network);

		if (callback.Equals (InterstitialAdStateHide))
		{
			// Returning here skips only OnAdHide, because every later check matches a different
			// callback string.
			if (network.Equals (ChartBoost)) // This is done to prevent OnAdHide calling when user quitting the app with the back button.
				return;
			
			if (OnAdHide != null)
				OnAdHide (network);
		}
		
		if(callback.Equals(RewardedVideoAdStateComplete) && OnRewardedAdComplete != null)
			OnRewardedAdComplete(network);

		if(callback.Equals(RewardedVideoAdStateInComplete) && OnRewardedAdInComplete != null)
			OnRewardedAdInComplete(network);

		if(callback.Equals(InterstitialAdStateAudioStarting) && OnAudioStarted != null)
			OnAudioStarted(network);
		
		if(callback.Equals(InterstitialAdStateAudioFinished) && OnAudioFinished != null)
			OnAudioFinished(network);
	}
	
	private void BannerAdCallback(string adState, string adTag)
	{
		// This method must be defined in order to receive callbacks from banner ad display.
		if (IsDebugging)
		{
            Debug.Log("HeyzapHandler - BannerAdCallback - AdState : " + adState + " || AdTag : " + adTag); 
        }
	}

	private void InterstitialAdCallback(string adState, string adTag)
	{
		// This method must be defined in order to receive callbacks from intersitial ad display.
		if(IsDebugging)
		{
			Debug.Log("HeyzapHandler - InterstitialAdCallback - AdState : " + adState + " || AdTag : " + adTag);
		}

		// isAdShowing and the pause change only while this flag is set. Otherwise
		// OnApplicationFocus never re-pauses.
		if(IsHandlingPauseApplication)
		{
			if(adState.Equals(InterstitialAdStateShow))
			{
				isAdShowing = true;
				Time.timeScale = 0;
			}
			if(adState.Equals(InterstitialAdStateHide))
			{
				isAdShowing = false;
				// On hide, timeScale is set to 1, not to whatever it was before the show.
				Time.timeScale = 1;
			}
		}
	}

	private void RewardedVideoAdCallback(string adState, string adTag)
	{
		// This method must be defined in order to receive callbacks from rewarded video ad display.
		if(IsDebugging)
		{
			Debug.Log("HeyzapHandler - RewardedVideoAdCallback - AdState : " + adState + " || AdTag : " + adTag);
		}
	}

	private void VideoAdCallback(string adState, string adTag)
	{
		// This method must be defined in order to receive callbacks from video ad display.
		if(IsDebugging)
		{
			Debug.Log("HeyzapHandler - VideoAdCallback - AdState : " + adState + " || AdTag : " + adTag);
		}
	}

	void OnApplicationFocus(bool onFocus)
	{
		/*
		*	There is a problem with ChartBoost Ads, once they are shown and user has left the screen we are pausing
		*	Now if user is coming back to our screen we need to remove the pause status, but only in OnApplicationFocus
		*	It cannot be handled in "InterstitialAdCallback" because it will be called before and time scale will be 0 merely for 3-4 seconds
		*	As a result it suppose to use paused version it will use resume version of the game.
		*/
		Debug.Log("HeyzapHandler - OnApplicationFocus OnFocus : " + onFocus);

		// The constant is on the left, so a null _currentnetwork (no show seen yet) simply
		// compares false. This runs on both focus gain and loss. _currentnetwork holds the network
		// of the last "show" from any ad type.
		if(ChartBoost.Equals(_currentnetwork) && isAdShowing)
			Time.timeScale = 0;
	}
}
