using UnityEngine;

public class horseDrive : MonoBehaviour {
	Vector3 f;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
		f = transform.TransformDirection(Vector3.forward);
		transform.position += f*0.55f;
			
		
	}
}
