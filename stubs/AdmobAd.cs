// Stand-in for the ad plugin's AdmobAd: it counts loads and shows; no ad is fetched or shown.
using UnityEngine;

public class AdmobAd
{
	static AdmobAd instance;
	public int loads, shows;

	public static AdmobAd Instance() { return instance ?? (instance = new AdmobAd()); }

	public void LoadInterstitialAd(bool isTest)
	{
		loads++;
		Engine.Log("ad: interstitial load asked (none fetched)");
	}

	public void ShowInterstitialAd()
	{
		shows++;
		Engine.Log("ad: interstitial show asked (no ad shown)");
	}
}
