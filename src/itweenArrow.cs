using UnityEngine;

public class itweenArrow : MonoBehaviour {
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		iTween.FadeTo(gameObject, iTween.Hash("alpha", 0.5f, "time", 0.9f, "looptype", iTween.LoopType.loop, "easetype", iTween.EaseType.easeOutBack));
	}
}
