// Stand-in for the LeadBolt ads wrapper: each call writes one line to the engine's event log.
using UnityEngine;

public class LeadBoltWrapper {
	public static void LoadInterstitial () {
		Host.Log ("ad LeadBolt.LoadInterstitial");
	}
}
