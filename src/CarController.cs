/*
 * Drives a four-wheel car from on-screen gas, brake and gear controls, hit by raycasts from
 * hcamera using the mouse in the editor and touches elsewhere. Update turns the apply_gas and
 * apply_brakes flags into power and brake values, which feed the WheelCollider motor and brake
 * torques. It also ramps the idle sound's pitch, spins the wheel meshes and reports a fall below
 * the track to the GamePlay object. Wheel control runs only while isGameStart is true and the car
 * is neither paused nor game over; other scripts set these states through isGameStarted, Pause and
 * SetGameOverWithCrash.
 */
using UnityEngine;

public class CarController : MonoBehaviour {
	
	/// <summary>
	/// GetCollider reads the WheelCollider on each entry; indices 0 and 1 steer, and 2 and 3
	/// receive motor torque whenever no brake is applied.
	/// </summary>
	public Transform[] wheels;               // Order: 0-FL, 1-FR, 2-RL, 3-RR
	/// <summary>
	/// Only indices 0 and 1 are turned, to show the steer angle or the device tilt.
	/// </summary>
	public Transform[] frdisks;   
	/// <summary>
	/// Needs four entries matching the wheels order, each spun by its collider's rpm.
	/// </summary>
	public Transform[] tyre;		
	
	private GameObject car;
	
	public Vector3 Center_of_Mass;
	public Vector3 Center_of_Mass_Break;
	/// <summary>
	/// Static, so one value scales power for every CarController; it is not assigned in this class.
	/// </summary>
	public static float enginePower;
	public float power;
	public float brake;
	public float steer;
	public float maxSteer = 30;
	/// <summary>
	/// Overwritten in Start from the "steer" preference.
	/// </summary>
	public float divider=30;
	public bool isForwardGear;
	private string gearstring = "Forward";
	private int keypressed;
	
	public GameObject gas;
	public GameObject breakpad;
	public GameObject gear;
	public GameObject gear_base;
	public Camera hcamera;
	
	//handle button
	private bool front;
	private bool back;
	private bool apply_gas;
	private bool apply_brakes;
	private	bool isPaused;
	public bool isFourWheelDrive;
	public bool isGameStart;
	public AudioClip sound_carIdle;
	public AudioSource carIdle_audio;
	public AudioClip crashsound;
	
	bool animat;
	CarController carscript;
	
	Vector3 v3StartRot;			//For starting rotation of button
	Vector2 v2Axis;				//Axis for calculating angle to rotate
	float fStartAngle;			//Starting angle for rotation
	bool flag;
	
	Vector2 lastMousePosition;	// Useful for calculating totalRotation
	public float totalRotation;		// Total rotation
	bool reachedMaxRotation;		// Flag to mark max rotation 
	bool isMouseUp;	
	
	/// <summary>
	/// Stored as an int and compared against RuntimePlatform values cast to int.
	/// </summary>
	int platform;
	
	bool isCollisionEnable=true;
	
	RaycastHit hitt;
	public int i;
	RaycastHit hit;
	RaycastHit hit2;
	Ray ray;
	private bool isGameOver;
	
	WheelHit whit;
	/// <summary>
	/// True until isGameStarted(true); the editor horn only sounds once it is false.
	/// </summary>
	private bool EngineStart=true;
	
	
	/// <summary>
	/// Refreshed by OnCollisionEnter whenever a collision is not counted as a crash.
	/// </summary>
	float timeToCollide;
	private bool iscollided;
	private bool fallenDown;
	
	Texture2D handleTexture;
	
	RaycastHit hitinside;
	
	/// <summary>
	/// Set by isGameStarted; the touch horn only sounds while it is true.
	/// </summary>
	bool StartTheCar;
	public AudioClip Carignition;
	public GameObject StartTheCarText;
	public GameObject hornButton;
	public AudioClip hornSound;
	
	public float Brake;
	/// <summary>
	/// True on frames where Gas is held; it drives the idle pitch ramp.
	/// </summary>
	private bool touchDown;
	private string previousCollider=string.Empty;
	
	public bool soundPlay=true;
	public bool soundStopFlag=true;

	// Use this for initialization
	void Start () {
		// Starts the collision re-enable timer from level load.
		timeToCollide=Time.timeSinceLevelLoad;
		isCollisionEnable=true;
		iscollided=false;
		rigidbody.centerOfMass = Center_of_Mass;
		isForwardGear = true;
		apply_gas = false;
		apply_brakes = false;
		platform = (int)Application.platform;
		carscript = (CarController)transform.GetComponent("CarController");
		//reset button values
		flag = false;

		// Controls are found by exact object name, and Update compares raycast hits against the
		// same names, so renaming "Gas", "Break" or "Gearlevel" in the scene breaks both steps.
		gas = GameObject.Find("Gas");
		breakpad = GameObject.Find("Break");
		gear = GameObject.Find("Gearlevel");
		gear_base=GameObject.Find("Gear_Base");
		breakpad.transform.localScale=new Vector3(7.5f,7.5f,7f);
		gas.transform.localScale=new Vector3(4f,4f,4f);
		
		// Each control keeps its depth and height but is moved to a fixed, scaled offset from the
		// right screen edge; for example, gas sits Utils.getX(70) pixels in from the right.
		Vector3 screenPos=hcamera.WorldToScreenPoint(gas.transform.position);
		screenPos.x=Screen.width-Utils.getX(70f);
		Vector3 worldPos=hcamera.ScreenToWorldPoint(screenPos);
		gas.transform.position=worldPos;		
		
		screenPos=hcamera.WorldToScreenPoint(breakpad.transform.position);
		screenPos.x=Screen.width-Utils.getX(180);
		worldPos=hcamera.ScreenToWorldPoint(screenPos);
		breakpad.transform.position=worldPos;
		
		// The object is looked up as lower-case "gear", a different object from "Gearlevel", and
		// the same lookup is done twice.
		screenPos=hcamera.WorldToScreenPoint(GameObject.Find("gear").transform.position);
		screenPos.x=Screen.width-Utils.getX(80);
		worldPos=hcamera.ScreenToWorldPoint(screenPos);
		GameObject.Find("gear").transform.position=worldPos;
		
		
		 // The default of 15 gives 270/15 = 18; a stored 0 gives float Infinity rather than an
		 // exception.
		 divider = 270f/PlayerPrefs.GetInt("steer",15);
		 // Four-wheel drive is on only when the stored value is exactly 1, and a missing key reads
		 // as 0.
		 isFourWheelDrive=PlayerPrefs.GetInt("fourwheeldrive")==1;
		 
		//audio player for car idle
		sound_carIdle=(AudioClip)Resources.Load("Sounds/Car Idle",typeof(AudioClip));
		handleTexture = (Texture2D) Resources.Load("handle",typeof(Texture2D));
		
		// The idle loop gets its own AudioSource, separate from the component's audio used for
		// one-shot crash and horn clips. It starts two seconds after Start.
		carIdle_audio=gameObject.AddComponent<AudioSource>();
		carIdle_audio.clip=sound_carIdle;
		carIdle_audio.playOnAwake=false;
		carIdle_audio.rolloffMode=AudioRolloffMode.Linear;
		carIdle_audio.volume=0.6f;
		carIdle_audio.loop=true;
		carIdle_audio.PlayDelayed(2f);
		
	}
	/// <summary>
	/// Only sets flags; it does not start playback.
	/// </summary>
	public void SoundPlayOneTime()
	{
		soundPlay=false;
		soundStopFlag=true;
	}
	/// <summary>
	/// Stops the idle loop and flips both flags the other way.
	/// </summary>
	public void SoundStop()
	{
		carIdle_audio.Stop();
		soundStopFlag=false;
		soundPlay=true;
	}
	/// <summary>
	/// Starting enables input handling and makes EngineStart false, which the editor horn needs;
	/// passing false reverses all three.
	/// </summary>
	public void isGameStarted(bool started)
	{
		
		isGameStart=started;	
		EngineStart=!started;
		StartTheCar=started;
	}
	/// <summary>
	/// Only replays the lever animation; isForwardGear is left unchanged.
	/// </summary>
	public void Default()
	{
		gear.animation.Play("GearUpAnimation");
	}
	void Update()
	{
		Debug.Log ("car is on" + transform.localPosition.y);
		// Runs even while paused or before start. fallenDown latches so the game-over message and
		// crash sound happen once.
		if (transform.localPosition.y < -2.5f && !fallenDown)
		{
			GameObject gamePlayObject=GameObject.FindGameObjectWithTag("GamePlay");
			gamePlayObject.SendMessage("SetGameOverWithCrash",1);
			audio.PlayOneShot(crashsound);
			fallenDown=true;

		}
		if(!isPaused && !isGameOver&&isGameStart)
		{
			
		 	
			// Defaults to the mouse ray, replaced by touch 0 when any touch exists.
			ray = hcamera.ScreenPointToRay(Input.mousePosition);
			
			if (Input.touchCount > 0){
				ray = hcamera.ScreenPointToRay(Input.GetTouch(0).position);
			}
			
			
							
			// Reset every frame, so the braking centre of mass set below lasts only while brakes
			// are applied.
			rigidbody.centerOfMass=Center_of_Mass;
			
			// Both pedals are drawn at rest each frame; the pressed 65-degree angle is set below
			// only for the active flag.
			gas.transform.localRotation=Quaternion.Euler(90f,180f,0);
			breakpad.transform.localRotation=Quaternion.Euler(90f,180f,0);
				power = 0;
				brake = 0;
				
				int touchCount = 0;
				Touch touch;
				int count = Input.touchCount;
				
				
				// With no touches on Android or iOS both pedals release; in the editor the mouse
				// flags persist until a mouse-up over a pedal.
				if(count==0)
				{
					if(platform==(int)RuntimePlatform.Android || platform ==(int)RuntimePlatform.IPhonePlayer)
					{
						power = 0;
						brake = 0;
						apply_brakes=false;
						apply_gas=false;
					}
				}
				
				touchDown=false;
			
				// Only the editor uses the mouse; every other platform goes to the touch branch.
				if (platform == (int)RuntimePlatform.OSXEditor || platform ==(int)RuntimePlatform.WindowsEditor) {
						ray = hcamera.ScreenPointToRay (Input.mousePosition);
						if (Physics.Raycast (ray, out hit)) {
								// Gas responds while the button is held. Break and the gear lever
								// respond only on the press frame, though apply_brakes stays set
								// afterwards.
								if (Input.GetMouseButton (0)) {
										
										// The editor horn needs EngineStart to be false, unlike
										// the touch horn, which checks StartTheCar.
										if(hit.collider.gameObject==hornButton && !EngineStart)
										{
											audio.PlayOneShot(hornSound);
										}
										if (hit.collider.gameObject.name == "Gas") {
												apply_gas = true;
												apply_brakes = false;
												touchDown=true;
										} 
								}
								if (Input.GetMouseButtonDown (0)) {
										if (hit.collider.gameObject.name == "Break") {
												apply_brakes = true;
												apply_gas = false;
										}
										// The animation is chosen from the current gear before the
										// flag flips; from forward, GearDownAnimation plays and
										// gas then yields -0.6.
										if (hit.collider.gameObject.name == "Gearlevel") {
											
												if(isForwardGear==true)
												{

													hit.collider.gameObject.animation.Play("GearDownAnimation");

												}
												else
												{
													hit.collider.gameObject.animation.Play("GearUpAnimation");
												}
															
												isForwardGear = !isForwardGear;
										}
								}
								// Flags clear only when the release is over Gas or Break;
								// releasing elsewhere leaves apply_gas or apply_brakes as they
								// were.
								if (Input.GetMouseButtonUp (0)) {
										if (Physics.Raycast (ray, out hit)) {
												if (hit.collider.gameObject.name == "Gas" || hit.collider.gameObject.name == "Break") {
													
														power = 0;
														brake = 0;
														apply_brakes = false;
														apply_gas = false;
												}
										}
								}
						}
						
				// While Gas is held, pitch rises 0.01 per frame until it passes 1.4, so from 1.0
				// it takes about 41 frames. Otherwise it falls 0.02 per frame while above 1.
				if(touchDown)
						{
							if(carIdle_audio.pitch<=1.4f)
							{
								carIdle_audio.pitch+=0.01f;
							}
						}
						else if(!touchDown)
						{
							
							
							if(carIdle_audio.pitch>1f)
							{
								carIdle_audio.pitch-=0.02f;

							}
							else if(carIdle_audio.pitch<0)
							{
								carIdle_audio.pitch=0;
							}
					}

				} 
				else {
						
						// Began on a pedal sets its flag, Began on the lever toggles the gear, and
						// Ended on a pedal clears both flags; each touch is tested separately.
						for (; touchCount < count && !isGameOver; ++touchCount) {
								touch = Input.GetTouch (touchCount);
           						ray = hcamera.ScreenPointToRay (touch.position);
								if (Physics.Raycast (ray, out hit)) {
										if (touch.phase == TouchPhase.Began) {
												if(hit.collider.gameObject==hornButton && StartTheCar)
												{
													audio.PlayOneShot(hornSound);
												}
												if (hit.collider.gameObject.name == "Gas") {
														apply_gas = true;
														apply_brakes = false;
														touchDown=true;
												}
												if (hit.collider.gameObject.name == "Break") {
														apply_brakes = true;
														apply_gas = false;
												}
												if (hit.collider.gameObject.name == "Gearlevel") {
													
													if(isForwardGear==true)
													{
														 
														hit.collider.gameObject.animation.Play("GearDownAnimation");
														
													}
													else
													{
														hit.collider.gameObject.animation.Play("GearUpAnimation");
													}
															
												isForwardGear = !isForwardGear;
												}
										}
										if (touch.phase == TouchPhase.Ended) {
												if (hit.collider.gameObject.name == "Gas" || hit.collider.gameObject.name == "Break") {
														
														power = 0;
														brake = 0;
														apply_brakes = false;
														apply_gas = false;
												}
										}
								}
						}
				// The second pass sets touchDown if any current touch, in any phase, is over Gas.
				touchDown=false;
				touchCount=0;
				for(;touchCount<count && !isGameOver; ++touchCount)
				{
						touch = Input.GetTouch (touchCount);
						ray = hcamera.ScreenPointToRay(touch.position);					
						if(Physics.Raycast(ray,out hit))
						{
							if(hit.collider.gameObject.name=="Gas")
							{
								touchDown=true;
								break;
							}
						}		
				}
				
				// Holding Gas re-asserts apply_gas only while pitch is at most 1.4. Releasing
				// clears apply_gas only while pitch is at least 1, so outside those ranges the
				// first pass's flags stand.
				if(carIdle_audio.isPlaying && touchDown)
				{
						if(carIdle_audio.pitch<=1.4f)
						{
							carIdle_audio.pitch+=0.01f;
							apply_gas=true;
							apply_brakes=false;
						}
				
				}
				else if(carIdle_audio.isPlaying && !touchDown)
				{
						if(carIdle_audio.pitch >=1f)
						{
							carIdle_audio.pitch-=0.02f;
							power=0;
							brake=0;
							apply_gas=false;
						}
				}
		
			}
			
				// Gas takes precedence if both flags are set; power is ±0.6 depending on the gear.
				if (apply_gas) {
					gas.transform.localRotation=Quaternion.Euler(65f,180f,0);
					
				
				
						if (isForwardGear) {
								
						power=0.6f;	
								
						} else {
								
								power = -0.6f;
									
						}
				} else if (apply_brakes) {
					breakpad.transform.localRotation=Quaternion.Euler(65f,180f,0);
					// Braking shifts the centre of mass and uses 8% of mass as torque; a mass of
					// 1500 gives 120.
					rigidbody.centerOfMass = Center_of_Mass_Break;
						brake=rigidbody.mass*0.08f;
						} 
			// The final drive is ±0.6 × enginePower, so an enginePower of 0 leaves the car
			// undriven.
			power = power *  enginePower * 1f;

			// Only the front colliders steer, taking the steer field as it is.
			GetCollider (0).steerAngle = steer;
			GetCollider (1).steerAngle = steer;
			
			// Braking zeroes only the rear drive; in four-wheel mode the front motorTorque keeps
			// its last value.
			if (brake > 0) {
		
				GetCollider (0).brakeTorque = brake;
				GetCollider (1).brakeTorque = brake;
				GetCollider (2).brakeTorque = brake;
				GetCollider (3).brakeTorque = brake;
						
						GetCollider(2).motorTorque = 0;
						GetCollider (3).motorTorque = 0;

	
			} else {
			
				// The rear wheels are always driven when not braking, and the front wheels are
				// also driven in four-wheel mode.
				GetCollider (0).brakeTorque = 0;
				GetCollider (1).brakeTorque = 0;
				GetCollider (2).brakeTorque = 0;
				GetCollider (3).brakeTorque = 0;
				GetCollider(2).motorTorque = power;
				GetCollider(3).motorTorque = power;
						if(isFourWheelDrive)
						{
						GetCollider(0).motorTorque = power;
						
						GetCollider(1).motorTorque=power;
						}
			}
			// With "steering" at 0 the disks follow the collider angle; otherwise they follow tilt
			// × 20, so acceleration.x 0.5 gives 10 degrees.
			if(PlayerPrefs.GetInt("steering") ==0)
			{
				frdisks[0].localRotation = Quaternion.Euler(0, GetCollider(0).steerAngle, 0);
				frdisks[1].localRotation = Quaternion.Euler(0, GetCollider(1).steerAngle, 0);
			}
			else
			{
				frdisks[0].localRotation = Quaternion.Euler(0, Input.acceleration.x * 20f, 0);
				frdisks[1].localRotation = Quaternion.Euler(0, Input.acceleration.x * 20f, 0);
			}
			
			// rpm × 6 converts revolutions per minute to degrees per second (360/60), scaled by
			// the frame time.
			tyre [0].Rotate (GetCollider (0).rpm*6 * Time.deltaTime, 0, 0);
		tyre [1].Rotate (GetCollider (1).rpm*6 * Time.deltaTime, 0, 0);
			tyre [2].Rotate (GetCollider (2).rpm*6 * Time.deltaTime, 0, 0);
		tyre [3].Rotate (GetCollider (3).rpm*6 * Time.deltaTime, 0, 0);
			
			
			// Turns collision counting back on 0.5 seconds after the last refresh of
			// timeToCollide.
			if(Time.timeSinceLevelLoad - timeToCollide >0.5f && isCollisionEnable == false)
			{
				isCollisionEnable=true;
			}
			
		}
	}
	public void stopAllSounds()
	{
		carIdle_audio.Stop();
	}
	public void playAllSounds()
	{
		carIdle_audio.Play();
	}
	
	/// <summary>
	/// Calls GetComponent on every use, so each wheels entry must carry a WheelCollider.
	/// </summary>
	WheelCollider GetCollider(int n) {
		return wheels[n].gameObject.GetComponent<WheelCollider>();
	}
	/// <summary>
	/// Clears inputs, brakes every wheel with 0.9 × mass and cuts rear drive. After unpausing, the
	/// next Update releases the brakes if no brake is applied.
	/// </summary>
	public void Pause(bool val)
	{
		isPaused=val;
		power=0;
		brake=0;
		apply_brakes=false;
		apply_gas=false;
		//apply breaks here
		GetCollider (0).brakeTorque = rigidbody.mass * 0.9f;
		GetCollider (1).brakeTorque = rigidbody.mass  * 0.9f;
		GetCollider (2).brakeTorque = rigidbody.mass * 0.9f;
		GetCollider (3).brakeTorque = rigidbody.mass * 0.9f;
			
		GetCollider(2).motorTorque = 0;
		GetCollider (3).motorTorque = 0;
	}
	/// <summary>
	/// Stops the control block in Update; the fall check keeps running.
	/// </summary>
	void SetGameOverWithCrash(bool val)
	{
		isGameOver=val;
	}

	/// <summary>
	/// A crash needs counting enabled, a collider not tagged Terrain, and some contact on either
	/// side tagged "Collider". iscollided latches, so the crash sound plays only once for this
	/// component; any other collision refreshes timeToCollide.
	/// </summary>
	void OnCollisionEnter(Collision collision) {
		
		if(isCollisionEnable &&(collision.collider.tag == "Terrain") == false)
		{
		for (int i = 0; i < collision.contacts.Length; i++) {
        	ContactPoint collisionContact = collision.contacts[i];
			if(collisionContact.thisCollider.tag == "Collider" || collisionContact.otherCollider.tag == "Collider"){
				
				if(!iscollided){
					audio.PlayOneShot(crashsound);
					 
					 iscollided = true;
					 break;
				}
			}
			
    	}
		}
		else
		{
			timeToCollide=Time.timeSinceLevelLoad;
		}
	}
	
	void OnCollisionStay(Collision collision) {
     
    }
	/// <summary>
	/// Each of these checks reads only touch 0's phase and returns false when there are no touches.
	/// </summary>
	bool isTouchDown(){
		if( Input.touchCount > 0){
			if(Input.GetTouch(0).phase == TouchPhase.Began) {
				return true;
			}
		}
		return false;
	}
	bool isTouchMoved(){
		if( Input.touchCount > 0){
			if(Input.GetTouch(0).phase == TouchPhase.Moved) {
				return true;
			}
		}
		return false;
	}
	bool isTouchEnded(){
		if( Input.touchCount > 0){
			if(Input.GetTouch(0).phase == TouchPhase.Ended) {
				return true;
			}
		}
		return false;
	}
}
