using UnityEngine;

public class cartScript : MonoBehaviour {
	
	//use transform to access the coordinates of any GameObject. In the inspector you will see the Transform component which tells us its position(coordinates) and rotation.
	public int waypoint;
	public Transform[] target;
	public Transform[] Tyres;
	public float speed = 2;
	[HideInInspector]
	//To get the rotation to where the GameObject should face.
	public Quaternion rotation;
	
	private bool forStopAnimation;
	
	public Transform temp; 
	public Vector3 fwd;
	
	
	private float horseSpeed;
	
	void Start () {
		//The GameObject will keep on running animation until decided to pause and perform another animation.
		animation.Play("Horse_Run");
		animation["Horse_Run"].layer = 1;
		animation["Horse_Idle"].layer = 1;
		animation["Horse_Walk"].layer = 1;
		animation.wrapMode=WrapMode.Loop;
		
		horseSpeed = 1.7f;
	}
	
	Vector3 forward;
	void Update () {
		//We need to set default destination before calling the moving function
		temp = target[waypoint];
				
		//Boolean type used to decide when to move the GameObject to the next waypoint.
		if(!forStopAnimation){
			move(true,horseSpeed);
		}
		
		foreach(Transform tr in Tyres){
			tr.Rotate(7, 0, 0);
		}
	}
	
	/*Basically if we have to set a GameObject and its movement in a track, and we do not want it to collide with another GameObject that we can simply use waypoint. It acts like a node point in game which decides every behaviors of a GameObject. */
	void OnTriggerEnter(Collider other){
		//SetActive is use to hide the current GameObject(hide default waypoint in the scene).
		target[waypoint].gameObject.SetActive(false);
		
		//Every time the the user hit the waypoint it changes to the next waypoint on the track. The waypoint will loop back to the start after it reaches the end;
		waypoint++;
		if(waypoint==target.Length){
			waypoint=0;
			
		}
		
		//It set the next waypoint position active.
		target[waypoint].gameObject.SetActive(true);
	}
		
	void move(bool move, float speed) {
		if(move){
			forward= transform.TransformDirection(Vector3.forward);
			rotation= Quaternion.LookRotation(temp.position - transform.position);
			transform.rotation = Quaternion.Slerp(transform.rotation, rotation, Time.deltaTime*2); 
			transform.position += forward*speed;
			Debug.Log(speed);
		}
		
	}
}
