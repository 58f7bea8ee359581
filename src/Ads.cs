/*
 * Publishes the last awoken instance as ad, and shows one ad on request.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class Ads : MonoBehaviour {

	public static Ads ad;

	void Awake() {
		ad = this;
	}

	public void ShowInterstitialAds(){
		Advertisement.Show ();
	}
}
