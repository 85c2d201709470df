// Stand-ins for the AdMob script (GoogleMobileAdsDemoScript) and the RX start counter (RXAccount):
// no ad network or counting server here, so they remember and print.
using UnityEngine;

public class GoogleMobileAdsDemoScript : MonoBehaviour
{
	string interstitial, banner;

	public void RequestInterstitial(string unitId) { interstitial = unitId; }

	public void RequestBanner(string unitId, string top) { banner = unitId; }

	public bool ShowInterstitial()
	{
		if (interstitial == null) return false;
		Debug.Log("interstitial " + interstitial);
		return true;
	}

	public void ShowBanner()
	{
		if (banner != null) Debug.Log("banner " + banner);
	}
}

public class RXAccount
{
	public static void StartCount(string appKey, string appSecret, string channel)
	{
		Debug.Log("start counted for " + appKey + " on " + channel);
	}
}
