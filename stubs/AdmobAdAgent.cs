// Stand-in for the AdMob ad plug-in, not the ad service: an interstitial loads at once, and showing
// it raises OnPresentScreenInterstitial as the real one does when the ad covers the game.
using System;
using UnityEngine;

public class AdmobAdAgent {
	public static event Action OnReceiveAdInterstitial;
	public static event Action OnPresentScreenInterstitial;

	public static void LoadInterstitialAd () {
		Debug.Log("Ad: interstitial loaded");
		if (OnReceiveAdInterstitial != null) OnReceiveAdInterstitial();
	}

	public static void ShowInterstitialAd () {
		Debug.Log("Ad: interstitial shown");
		if (OnPresentScreenInterstitial != null) OnPresentScreenInterstitial();
	}
}
