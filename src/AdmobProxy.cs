/*
 * Wraps one static interstitial ad object. Init creates it for an app ID, Cache builds a
 * keyword-tagged request and starts loading, IsReady reports whether loading has finished, and
 * Display shows it. Init must run before any other call, because every other method uses the field
 * that Init sets.
 */
using UnityEngine;
using GoogleMobileAds.Api;

public class AdmobProxy
{


	private static string __appID;
	private static InterstitialAd __admob;

	public static void Init (string appID)
	{
		__appID = appID;
		__admob = new InterstitialAd (__appID);
		ElvevoAdsMediator.Log ("init Admob");
	}

	public static void Cache ()
	{

		 
		string os = "iphone";
		 os = "Android";

		ElvevoAdsMediator.Log ("caching Admob");

		// Collect data about the environment, which allows SDK to serve appropriate
		// ads.
		AdRequest request = new AdRequest.Builder()
			.AddKeyword("game")
				.AddKeyword("simulation")
				.AddKeyword(os)
				.SetGender(Gender.Male)
				.Build();
		
		// Load an interstitial ad
		__admob.LoadAd(request);

	}

	public static bool IsReady ()
	{
		ElvevoAdsMediator.Log ("Admob ready : " + __admob.IsLoaded ());
		return __admob.IsLoaded ();
	}

	public static void Display ()
	{
		ElvevoAdsMediator.Log ("Display Admob");
		__admob.Show ();
	}

}
