/*
 * Endlessly repeats a one-second iTween fade of this object to half alpha.
 */
using UnityEngine;

public class Arrowanimation : MonoBehaviour {


	// Use this for initialization
	void Start () {
		iTween.FadeTo(this.gameObject,iTween.Hash("alpha" ,0.5f,"time",1.0f,"looptype",iTween.LoopType.loop));
	}

}
