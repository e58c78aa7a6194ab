/*
 * Gives the luggage rigidbody continuous collision, drag, a crash sound and a lowered centre of
 * mass, and ends the game when it touches terrain. gamePlay is taken from mainCamera in Awake so
 * that Start and Update can read its itsFirst flag.
 */
using UnityEngine;

public class luggageColl : MonoBehaviour {
	private bool temp;
	public GameObject mainCamera;
	public GamePlayScript gamePlay;
	private AudioClip crash;
	public bool isChecking;
	
	public static bool rotateCam = false;
	
	void Awake () {
		gamePlay = mainCamera.GetComponent<GamePlayScript>();
	}
	
	void Start () {
		// Setting the centre of mass below the pivot makes the body harder to tip over.
		rigidbody.centerOfMass = new Vector3(0, -0.5f, 0);
		rigidbody.collisionDetectionMode = CollisionDetectionMode.Continuous;
		isChecking = gamePlay.itsFirst;
		
		transform.rigidbody.mass = 50;
		transform.rigidbody.collisionDetectionMode = CollisionDetectionMode.Continuous;
		transform.rigidbody.drag = 0.1f;
		
		crash = (AudioClip)Resources.Load("Sounds/crash", typeof(AudioClip));
		transform.gameObject.AddComponent<AudioSource>().clip = crash;
		transform.gameObject.GetComponent<AudioSource>().playOnAwake = false;
		transform.gameObject.GetComponent<AudioSource>().rolloffMode = AudioRolloffMode.Linear;
		
		temp = false;
	}
	
	void Update () {
		isChecking = gamePlay.itsFirst;
		if(isChecking){
			transform.rigidbody.interpolation = RigidbodyInterpolation.Interpolate;
		}
	}
	
	void OnCollisionEnter(Collision coll) {
		//The game is over when the luggage falls on the ground.
		if(coll.collider.tag == "terrain" && !GamePlayScript.isGameOver){
			GameObject gamePlayObject = GameObject.FindGameObjectWithTag("GamePlay");
			gamePlayObject.SendMessage("SetGameOverWithCrash", 1);
			audio.PlayOneShot(crash);
			// rotateCam is static, so other scripts can read it without a reference to this
			// object.
			rotateCam = true;
		}
	}
}
