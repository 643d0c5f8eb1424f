// Stand-ins, not the real packages: the EVP vehicle-physics and SWS waypoint classes that src/ uses
// (fields only), and the ad networks (AdMob, Unity Ads, Chartboost), which show nothing.
using System;
using UnityEngine;

namespace EVP {

	public class VehicleCameraController : MonoBehaviour {
		public Transform target;
		public SmoothFollowSettings smoothFollowSettings = new SmoothFollowSettings ();

		public class SmoothFollowSettings {
			public bool followVelocity = true;
		}
	}

	public class RigidbodyPause : MonoBehaviour {
		public bool pause;
	}
}

namespace SWS {

	public class splineMove : MonoBehaviour {
	}
}

/// <summary>
/// The ad networks: each ad asked for is logged. A rewarded video ends as watched unless a test
/// sets videoWatched to false.
/// </summary>
public static class AdNetwork {
	public static bool videoWatched = true;

	public static void Show (string network, string ad) {
		Debug.Log (network + ": " + ad);
	}

	public static void ShowRewardedVideo (string network, Action<bool> finished) {
		Show (network, "rewarded video");
		finished (videoWatched);
	}
}
