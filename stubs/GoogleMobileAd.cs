// Stand-in for the AdMob plug-in's GoogleMobileAd, a service that can't be had here: it never
// shows a real ad, it prints what it would do. An interstitial shows once per load.
using System;

public static class GoogleMobileAd
{
	static bool interstitialLoaded;

	public static bool IsInited { get; private set; }

	public static void Init() => IsInited = true;

	public static void LoadInterstitialAd()
	{
		interstitialLoaded = true;
		Console.WriteLine("GoogleMobileAd: interstitial loaded");
	}

	public static void ShowInterstitialAd()
	{
		if (!interstitialLoaded) return;
		interstitialLoaded = false;
		Console.WriteLine("GoogleMobileAd: interstitial shown");
	}
}
