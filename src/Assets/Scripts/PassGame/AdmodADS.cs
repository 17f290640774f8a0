/*
 * Sets up one Google Mobile Ads interstitial and one rewarded video. Both load in Start. Each ad
 * is loaded again right after it is shown or pays its reward. The reward is passed on to
 * UIManaer.Instance.RewardedCoinVideo. Awake publishes the component through the static instance
 * field.
 */
using System;
using GoogleMobileAds.Api;
using UnityEngine;

public class AdmodADS : MonoBehaviour
{
	/// <summary>
	/// Set in Awake, so it stays null until an AdmodADS wakes, and the last one to wake wins.
	/// </summary>
	public static AdmodADS instance;
	public string idFullBaner;
	public string idRewardVideo;
	public RewardBasedVideoAd rewardBasedVideo;
	private InterstitialAd interstitial;

	void Awake()
	{
		instance = this;
	}

	void Start()
	{
		interstitial = new InterstitialAd(idFullBaner);
		interstitial.LoadAd(new AdRequest());
		rewardBasedVideo = new RewardBasedVideoAd();
		rewardBasedVideo.OnAdRewarded += HandleRewardBasedVideoRewarded;
		rewardBasedVideo.LoadAd(new AdRequest(), idRewardVideo);
	}

	public void ShowFullBaner()
	{
		if (interstitial.IsLoaded())
		{
			interstitial.Show();
			// Loads the next interstitial right away, so a later ShowFullBaner finds one ready.
			interstitial.LoadAd(new AdRequest());
		}
	}

	void HandleRewardBasedVideoRewarded(object sender, EventArgs args)
	{
		UIManaer.Instance.RewardedCoinVideo();
		rewardBasedVideo.LoadAd(new AdRequest(), idRewardVideo);
	}
}
