using UnityEngine;

public class GAProxy
{
	/// <summary>
	/// The analytics client, ready in every scene without a scene object.
	/// </summary>
	public static GoogleAnalyticsV3 googleAnalytics = new GoogleAnalyticsV3 ();
}
