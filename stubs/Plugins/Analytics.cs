// Stand-in for the Google Analytics plugin (GoogleAnalyticsV3, EventHitBuilder): logs each event
// hit instead of sending it.
using UnityEngine;

public class GoogleAnalyticsV3 {
	public void LogEvent (EventHitBuilder builder) {
		Debug.Log("Analytics: " + builder);
	}
}

public class EventHitBuilder {
	string category = string.Empty;
	string action = string.Empty;
	string label = string.Empty;

	public EventHitBuilder SetEventCategory (string value) {
		category = value;
		return this;
	}

	public EventHitBuilder SetEventAction (string value) {
		action = value;
		return this;
	}

	public EventHitBuilder SetEventLabel (string value) {
		label = value;
		return this;
	}

	public override string ToString () { return category + " / " + action + " / " + label; }
}
