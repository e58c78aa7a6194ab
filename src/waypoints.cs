using UnityEngine;
using System.Collections;

public class waypoints : MonoBehaviour {
	
	//use transform to access the coordinates of any GameObject. In the inspector you will see the Transform component which tells us its position(coordinates) and rotation.
	public int waypoint;
	public Transform[] target;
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
		
		horseSpeed = 1.5f;
	}
	
	Vector3 forward;
	void Update () {
		//We need to set default destination before calling the moving function
		temp = target[waypoint];
				
		//Boolean type used to decide when to move the GameObject to the next waypoint.
		if(!forStopAnimation){
			move(true,horseSpeed);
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
		if(waypoint==1){
			gameObject.animation.CrossFade("Horse_Idle", 0.2f);
			animation.wrapMode=WrapMode.Loop;
			//Stop the GameObject when it reaches the obstacle.
			forStopAnimation=true;
			
			//For pausing the animation.
			StartCoroutine("ForAnimation");
		}
		
		//If its the default waypoint the GameObject is set to run.
		if(waypoint==0){
			gameObject.animation.CrossFade("Horse_Run", 0.2f);		
			animation.wrapMode=WrapMode.Loop;
			
			horseSpeed = 1.5f;
		}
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
	
	IEnumerator ForAnimation(){
		
		yield return new WaitForSeconds(5f);			//It pause the animation for 5 seconds.
		
			forStopAnimation=false;
			gameObject.animation.CrossFade("Horse_Walk", 0.2f);		//CrossFade is use to combine two animations at the same time.
			animation.CrossFade("Horse_Walk", 2.1f);
			animation.wrapMode=WrapMode.Loop;
			
			horseSpeed = 0.55f;
		
		StopCoroutine("ForAnimation");		
	}
}
