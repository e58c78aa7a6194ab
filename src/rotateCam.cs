/*
 * Moves the object back and forth along x indefinitely: each 2.5 second iTween move names the
 * other method as its oncomplete callback.
 */
using UnityEngine;

public class rotateCam : MonoBehaviour {
	// Use this for initialization
	void Start () {
		MoveLeft ();
	}
	
	void Update () {
	}
	
	void MoveLeft () {
		iTween.MoveTo(gameObject, iTween.Hash("x", -20.243223f, "time", 2.5f, "oncomplete", "MoveRight", "oncompletetarget", transform.gameObject));
	}
	
	void MoveRight () {
		iTween.MoveTo(gameObject, iTween.Hash("x", -28.243223f, "time", 2.5f, "oncomplete", "MoveLeft", "oncompletetarget", transform.gameObject));
	}
}
