// Stand-in for the AdMob ads plug-in: each call writes one line to the engine's event log.
using UnityEngine;

public class AdMob {
	public static void showInterstitial () {
		Host.Log ("ad AdMob.showInterstitial");
	}
}
