/*
 * Moves this object to a fixed position and scale. Each mouse press that Mybutton.HitChecker
 * reports as hitting it toggles InsideCamera on or off.
 */
using UnityEngine;

public class CamerSwitch : MonoBehaviour {
	private bool FlagForCameraChange;
	public GameObject InsideCamera;
		Vector3 poss;
	// Use this for initialization
	void Start () {
		this.transform.position=new Vector3(-335.595f,-122.4728f,194.4901f);
		this.transform.localScale=new Vector3(1.5f,1.5f,1.3f);
		this.transform.GetComponent<BoxCollider>().size= new Vector3(0.66f,0.66f,0.1f);
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetMouseButtonDown(0) && Mybutton.HitChecker(this.gameObject))
           {
				// The flag mirrors InsideCamera's active state and starts false, so the first
				// press activates it.
				if(!FlagForCameraChange)
				{
					FlagForCameraChange=true;
					InsideCamera.SetActive(FlagForCameraChange);
				}
				else
				{
					FlagForCameraChange=false;
					InsideCamera.SetActive(FlagForCameraChange);
				}
			}
	}
}
