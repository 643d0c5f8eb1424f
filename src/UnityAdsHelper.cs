/*
 * Asks Unity Ads for a rewarded video, whose result goes to AdsController's RewardedVideoFinished.
 */
using UnityEngine;

public class UnityAdsHelper : MonoBehaviour {

	public static UnityAdsHelper instance;

	void Awake () {
		instance = this;
	}

	public void ShowRewardedAd () {
		AdNetwork.ShowRewardedVideo ("Unity Ads", AdsController.instance.RewardedVideoFinished);
	}
}
