// Plain stand-ins for the analytics and ad services (Google Analytics, AdMob, Unity Ads and the ads
// handler), not those services: each call prints one line of what it was asked. No network.
using System;

public class GoogleAnalytics
{
	public static readonly GoogleAnalytics instance = new GoogleAnalytics();
	public void LogScreen(string title) { Console.WriteLine("analytics: screen " + title + " logged"); }
}

public class AdmobAd
{
	static readonly AdmobAd instance = new AdmobAd();
	public static AdmobAd Instance() { return instance; }
	public void LoadInterstitialAd(bool value) { Console.WriteLine("admob: interstitial loaded (" + value + ")"); }
	public void ShowInterstitialAd() { Console.WriteLine("admob: interstitial shown"); }
}

public static class UnityAdsHelper
{
	public static void ShowAd() { Console.WriteLine("unity ads: ad shown"); }
}

public class AdsHandler
{
	public static readonly AdsHandler Instance = new AdsHandler();
	public void LoadAd() { Console.WriteLine("ads handler: ad loaded"); }
}
