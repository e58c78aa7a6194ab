/*
 * Each frame casts a ray up to 80 units along the object's local down axis. The first time it hits
 * an object named "PArking", it sends SetGameOverWithCrash with 2 to the GamePlay-tagged object,
 * and the complete flag stops any repeat. Start zeroes the detection bar's x scale, then sets temp
 * to 0.8 scale, records its position and hides it.
 */
using UnityEngine;

public class Parking : MonoBehaviour {
	
	protected RaycastHit hit;
	Vector3 pos;
	public GameObject DetectionBar;
	bool complete;
	public GameObject temp;
		Vector3 currentScale;
	Vector3 currentPosition;
	public Parking()
	{
	}
	
	// Use this for initialization
	private void Start () 
    {
		complete = true;
		DetectionBar.transform.localScale = new Vector3(0,DetectionBar.transform.localScale.y ,DetectionBar.transform.localScale.z);
		currentScale = new Vector3(0.8f, 0.8f, 0.8f);
		temp.transform.localScale = currentScale;
		currentPosition = temp.transform.position;
		temp.SetActive(false);
	}
	
	// Update is called once per frame
	private void Update () 
    {
		pos =  transform.TransformDirection(Vector3.up);
		
		if(Physics.Raycast(transform.position, -pos, out hit, 80.0f) && (hit.collider.gameObject).name == "PArking" && complete == true)
		{
			GameObject.FindGameObjectWithTag("GamePlay").SendMessage("SetGameOverWithCrash", 2);
			complete = false;
		}
	}
}
