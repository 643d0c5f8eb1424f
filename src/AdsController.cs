using UnityEngine;

/// <summary>
/// Lives on the ad object of the first scene, kept across scene loads, and hands each ad to its
/// network: banner and interstitial to AdMob, videos to Unity Ads, the level list's ad to Chartboost.
/// </summary>
public class AdsController : MonoBehaviour {

	public static AdsController instance;

	void Awake () {
		instance = this;
		DontDestroyOnLoad (gameObject);
	}

	public void ShowBannerTR () {
		AdNetwork.Show ("AdMob", "banner top right");
	}

	public void ShowIntertestial () {
		AdNetwork.Show ("AdMob", "interstitial");
	}

	public void ShowUnityAds () {
		AdNetwork.Show ("Unity Ads", "video");
	}

	public void ShowChartBoost () {
		AdNetwork.Show ("Chartboost", "interstitial");
	}

	/// <summary>
	/// The end of a rewarded video from either network: a watched one pays the garage's reward.
	/// </summary>
	public void RewardedVideoFinished (bool watched) {
		if (watched) {
			BusSelectionScriptNew.instance.givereward ();
			BusSelectionScriptNew.instance.RewardSuccess.SetActive (true);
		} else {
			BusSelectionScriptNew.instance.RewardFailed.SetActive (true);
		}
	}
}
