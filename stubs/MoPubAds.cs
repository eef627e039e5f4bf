// Stand-in for the MoPub ads plug-in (MoPubAds, MoPubAdPosition): it shows no ad, and writes what was
// asked of it.
using System;

public enum MoPubAdPosition { TopLeft }

public static class MoPubAds
{
	public static string _bannerAdUnitId = "banner", _interstitialOnStartId = "start", _interstitialOnPauseId = "pause";
	public static string _interstitialOnGpEndId = "gameplay-end", _interstitialOnExitId = "exit";

	public static void createBanner (string adUnitId, MoPubAdPosition position)
	{
		Console.WriteLine ("Ads: banner " + adUnitId + " created at " + position);
	}

	public static void hideBanner (bool hide)
	{
		Console.WriteLine ("Ads: banner " + (hide ? "hidden" : "shown"));
	}

	public static void requestInterstitalAd (string adUnitId)
	{
		Console.WriteLine ("Ads: interstitial " + adUnitId + " asked");
	}
}
