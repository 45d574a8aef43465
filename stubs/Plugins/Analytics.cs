// Stand-in for the Google Analytics plugin (GoogleAnalyticsV3, EventHitBuilder): keeps and logs
// each event hit instead of sending it.
using System.Collections.Generic;
using UnityEngine;

public class GoogleAnalyticsV3 {
	public List<string> hits = new List<string>();

	public void LogEvent (EventHitBuilder builder) {
		hits.Add(builder.ToString());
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
