using UnityEngine;
using ChartboostSDK;

public class ChartboostProxy
{
	/// <summary>
	/// Each call adds the handlers again, so calling Init twice logs every event twice.
	/// </summary>
	public static void Init ()
	{
		ElvevoAdsMediator.Log ("init Chartboost");
		
		// Listen for callbacks that tell us an interstitial has finished loading
		Chartboost.didCacheInterstitial += didCacheInterstitial;

		// Listen for failure callbacks that tell us an interstitial has failed to load
		Chartboost.didFailToLoadInterstitial += didFailToLoadInterstitial;
	}

	/// <summary>
	/// Cache, IsReady and Display all use CBLocation.Default, so they refer to the same
	/// interstitial.
	/// </summary>
	public static void Cache ()
	{
		ElvevoAdsMediator.Log ("caching chartboost");
		CBExternal.cacheInterstitial(CBLocation.Default);
	}

	/// <summary>
	/// The callbacks only log; readiness is found by polling IsReady.
	/// </summary>
	public static void didCacheInterstitial (CBLocation location)
	{
		ElvevoAdsMediator.Log("didCacheInterstitial: " + location);
	}
	
	public static void didFailToLoadInterstitial (CBLocation location, CBImpressionError error)
	{
		ElvevoAdsMediator.Log( string.Format("didFailToLoadInterstitial: {0} at location {1}", error, location));
	}
	
	public static bool IsReady ()
	{
		
		ElvevoAdsMediator.Log ("chartboost ready : " + CBExternal.hasInterstitial(CBLocation.Default));
		return CBExternal.hasInterstitial(CBLocation.Default);
	}

	public static void Display ()
	{
		ElvevoAdsMediator.Log ("Display Chartboost");
		CBExternal.showInterstitial(CBLocation.Default);
	}
}
