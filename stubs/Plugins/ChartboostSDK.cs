// Stand-in for the Chartboost ads SDK: each call writes one line to the engine's event log.
using UnityEngine;

namespace ChartboostSDK {
	public class CBLocation {
		public static readonly CBLocation Default = new CBLocation ("Default");
		readonly string name;

		CBLocation (string name) {
			this.name = name;
		}

		public override string ToString () {
			return name;
		}
	}

	public class CBExternal {
		public static void showInterstitial (CBLocation location) {
			Host.Log ("ad Chartboost.showInterstitial " + location);
		}
	}
}
