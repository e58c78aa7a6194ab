// Stand-in for the Flurry analytics agent: each call writes one line to the engine's event log.
using UnityEngine;

public class FlurryAgent {
	public static readonly FlurryAgent Instance = new FlurryAgent ();

	public void onStartSession (string apiKey) {
		Host.Log ("ad Flurry.onStartSession " + apiKey);
	}

	public void onEndSession () {
		Host.Log ("ad Flurry.onEndSession");
	}

	public void logEvent (string eventName) {
		Host.Log ("ad Flurry.logEvent " + eventName);
	}
}
