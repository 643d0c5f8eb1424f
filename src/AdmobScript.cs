/*
 * Sends AdMob requests to AdNetwork; a rewarded video's result goes to AdsController's
 * RewardedVideoFinished.
 */
using UnityEngine;

public class AdmobScript : MonoBehaviour {

	public static AdmobScript instance;

	void Awake () {
		instance = this;
	}

	public void ShowVideo () {
		AdNetwork.ShowRewardedVideo ("AdMob", AdsController.instance.RewardedVideoFinished);
	}

	public void HideBannerView () {
		AdNetwork.Show ("AdMob", "banner hidden");
	}
}
