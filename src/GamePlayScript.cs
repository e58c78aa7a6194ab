/*
 * Runs one level of a driving game. Start activates the car saved in PlayerPrefs, wires the pause,
 * exit and restart dialogs and creates a game timer. It then slides the level title in with
 * iTween, whose completion callbacks f1 and f2 first unpause the car and then start the clock.
 * During play, Update sends the back key and ray-cast clicks on the 3D end-of-level buttons to the
 * same handlers the dialogs use, and OnGUI draws the cash label and whichever dialog is shown.
 * SetGameOverWithCrash ends the level with one of three outcomes and writes score, cash, unlock,
 * best-time, star and reward progress to PlayerPrefs. The static flags are read by other scripts
 * and outlive scene reloads, so Start clears them through ResetGame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;


public class GamePlayScript : MonoBehaviour {

	GameObject water;


	private string activeCar;

	public GameObject camButton1;
	public GameObject camButton2;
	public GameGUI gameGUI;
	public GameObject Maincam;
	GameTimer gameTimer;
	GameObject prefab_timer;
	GameObject prefab_game_timer;
	GUISkin skin_font;
	public bool itsFirst;
	/// <summary>
	/// Static, so it keeps its value across scene loads; ResetGame does not touch it.
	/// SetGameOverWithCrash reads it to choose the life bonus.
	/// </summary>
	public static int life = 5;

	/// <summary>
	/// Static fields survive Application.LoadLevel, which is why ResetGame clears these three at
	/// every Start.
	/// </summary>
	static public bool isGameOver;
	static public bool isGamePaused;
	static public bool isCrashed;

	GameObject selectedCar;
	GameObject[] cars;
	ArrayList cars_array;
	int totalcash;
	int totalcoins;
	int highscore;
	int level;
	bool isGameStarted;

	GamePauseDialog pauseDialog;
	GameOverDialog gameOverDialog;
	ConfirmationExitDialog exitDialog;
	ConfirmationRestartDialog restartDialog;

	Texture2D bg_transparent;

	public GameObject loading;
	public GameObject GameOverDialogue;
	public Sprite timeup;
	public Sprite crashed;
	public Sprite Completed;
	public GameObject Cashshow;
	public GameObject Timeshow;
	public GameObject Mainmenu;
	public GameObject Restart;
	public GameObject Next;
	public Camera hcamera;
	private RaycastHit hit;


	/// <summary>
	/// Clears the shared flags, reloads banked cash and resumes the timer. It dereferences
	/// gameTimer, so it has to run after CreateGameTimer in Start.
	/// </summary>
	void ResetGame(){

		isGameOver = false;
		isGamePaused = false;
		isCrashed = false;

		totalcash = PlayerPrefs.GetInt("cash", 0);
		totalcoins = 0;

		gameTimer.Resume();
		isGameStarted = false;

	}
	[HideInInspector]
	public static bool StopSteer;
	public GameObject leaderBoard;
	public GameObject submitScore;

	SmoothFollow smoothFollowScript;

	//For sound
	AudioClip sound_ignition;
	AudioClip sound_win;
	AudioClip sound_fail;
	AudioClip sound_star;
	AudioClip sound_touch;
	AudioClip sound_crash;
	AudioClip sound_coinMixer;
	int score;


	/// <summary>
	/// Per-level times in seconds, indexed by loadedLevel - 4, so the 20 entries cover scenes 4 to
	/// 23 and scene 4 reads index 0.
	/// </summary>
	int[] Level_BestTime;
	int[] Level_WorstTime;
	int[] CoinDelay_Array;

	Texture2D levelName;
	GameObject coin;
	GameObject label;

	String carName;
	int showUnlockDialog;
	bool showHintDialog;
	/// <summary>
	/// Setup order matters here: the game timer must exist before ResetGame resumes it, and
	/// selectedCar must be found before the camera target is set.
	/// </summary>
	void Start () {
		water = GameObject.Find("Water Plane");
		water.AddComponent<WaterSimple>();

		if(Application.platform == RuntimePlatform.Android && !Application.isEditor)
		{
			FlurryAgent.Instance.onEndSession();
		}

		camButton1 = GameObject.Find("CameraButton1");
		camButton2 = GameObject.Find("CameraButton2");
		if (carName == "Truck1") {
			itsFirst = true;
			Debug.Log ("<color=red>Truck Name = </color>" + carName);
		}

		activeCar = PlayerPrefs.GetString ("selected_car");
		carName = PlayerPrefs.GetString ("selected_car");

		// Scene build index. The title texture uses level - 3 and the time tables use level - 4,
		// so scene 5 loads Names/l2 and reads index 1.
		level = Application.loadedLevel;


		smoothFollowScript = (SmoothFollow)gameObject.transform.gameObject.GetComponent("SmoothFollow");


		label = GameObject.Find ("Label");
		GUITexture label_text = (GUITexture)label.GetComponent (typeof(GUITexture));
		label_text.texture = (Texture2D)Resources.Load ("Names/l" + (level - 3), typeof(Texture2D));

		Level_BestTime = new int[]{15, 18, 20, 23, 18, 18, 25, 20, 26, 19,34,42,30,42,42,32,23,28,44,34};
		Level_WorstTime = new int[]{30, 30, 30, 120, 60, 30, 50, 50, 55, 35,50,50,60,120,120,120,60,60,120,120};
		CoinDelay_Array = new int[]{10, 10, 10, 10, 10,17, 20, 17, 18, 15, 23, 21, 20, 21, 30, 35, 18, 20, 27, 27};
		levelName = (Texture2D)Resources.Load("Names/l" + (level - 3), typeof(Texture2D));
		string selectedCarName = PlayerPrefs.GetString("selected_car");
		Screen.orientation = ScreenOrientation.LandscapeLeft;
		PlayerPrefs.SetFloat ("gametime", 2000);
		cars = GameObject.FindGameObjectsWithTag("Trucks");

		sound_ignition = (AudioClip)Resources.Load("Sounds/car1", typeof(AudioClip));
		sound_win = (AudioClip)Resources.Load("Sounds/win", typeof(AudioClip));
		sound_fail = (AudioClip)Resources.Load("Sounds/fail", typeof(AudioClip));
		sound_star = (AudioClip)Resources.Load("Sounds/star", typeof(AudioClip));
		sound_touch = (AudioClip)Resources.Load("Sounds/clickNew", typeof(AudioClip));
		sound_crash = (AudioClip)Resources.Load("Sounds/crash", typeof(AudioClip));
		sound_coinMixer = (AudioClip)Resources.Load("Sounds/coins_mixdown5", typeof(AudioClip));

		gameObject.transform.gameObject.AddComponent(typeof(AudioSource));
		gameObject.transform.GetComponent<AudioSource>().rolloffMode = AudioRolloffMode.Linear;


		cars_array = new ArrayList();







		// ResetGame, called further down, replaces this with the value stored under the cash key.
		totalcash = PlayerPrefs.GetInt("score", 0);
		totalcoins = 0;
		PlayerPrefs.SetInt("car1", 1);


		// Templates for cloning. They are deactivated only after CreateGameTimer has cloned the
		// game timer, so that clone is active while the templates themselves stay idle.
		prefab_timer = new GameObject("Timer");
		prefab_timer.AddComponent("Timer");

		prefab_game_timer = new GameObject("GameTimer");
		prefab_game_timer.AddComponent("GameTimer");

		gameTimer = CreateGameTimer(150);

		prefab_game_timer.SetActive(false);
		prefab_timer.SetActive(false);

		// Only the car whose name matches the saved selection stays active. The SetTarget call
		// below needs such a match to have been found.
		foreach(GameObject car in cars){

			if(car.name == selectedCarName){
				car.SetActive(true);
				selectedCar = car;
			}else{
				car.SetActive(false);
			}
		}


		smoothFollowScript.SetTarget(selectedCar.transform);

		gameGUI = new GameGUI();
		gameGUI.MainMenu_Button_Pause_OnClick += new GameGUI.OnClickEvent(MainMenu_Button_Pause_OnClick);

		pauseDialog = new GamePauseDialog ();
		pauseDialog.Button_Restart_OnClick += new GamePauseDialog.OnClickEvent(Button_Restart_OnClick);
		pauseDialog.Button_Resume_OnClick += new GamePauseDialog.OnClickEvent(Button_Resume_OnClick);
		pauseDialog.Button_MainMenu_OnClick += new GamePauseDialog.OnClickEvent(Button_MainMenu_OnClick);

		exitDialog = new ConfirmationExitDialog ();
		exitDialog.Exit_Button_Yes_OnClick += new ConfirmationExitDialog.OnClickEvent(Exit_Button_Yes_OnClick);
		exitDialog.Exit_Button_No_OnClick += new ConfirmationExitDialog.OnClickEvent(Exit_Button_No_OnClick);

		restartDialog = new ConfirmationRestartDialog ();
		restartDialog.Restart_Button_Yes_OnClick += new ConfirmationRestartDialog.OnClickEvent(Restart_Button_Yes_OnClick);
		restartDialog.Restart_Button_No_OnClick += new ConfirmationRestartDialog.OnClickEvent(Restart_Button_No_OnClick);

		bg_transparent = (Texture2D)Resources.Load("bg_transparent", typeof(Texture2D));


		skin_font = (GUISkin)Resources.Load("GUISkins/Game Play/Button_Menu", typeof(GUISkin));

		ResetGame ();


		transform.gameObject.tag = "GamePlay";



		// Starts the intro chain. The label eases to Utils.getX(0.2f), then f1 runs and sends it
		// off again, and that tween's completion calls f2. The clock only starts in f2.
		iTween.MoveTo (label, iTween.Hash ("x", Utils.getX (0.2f), "easetype", "easeInOutBack", "loopType", "none", "oncomplete", "f1", "oncompletetarget", transform.gameObject));


		skin_font.label.fontSize = (int)Utils.getY (20);
		skin_font.label.normal.textColor = Color.white;

		// Rescales the loading object's x for the screen's aspect ratio. For example, x = 900 on a
		// 16:9 screen gives 900 * 480 / 1800 = 240, times 1.78, which is about 427.
		float posx = loading.transform.localPosition.x * 480 / 1800 * Screen.width / Screen.height;
		loading.transform.localPosition = new Vector3 (posx, loading.transform.localPosition.y, loading.transform.localPosition.z);
	}

	/// <summary>
	/// First intro callback. It plays the ignition sound and unpauses the car while the label waits
	/// 2 seconds before sliding out.
	/// </summary>
	public void f1(){
		iTween.MoveTo(label,iTween.Hash("x", Utils.getX(2f), "easetype", "easeInOutBack", "delay", 2f, "oncomplete", "f2", "oncompletetarget", transform.gameObject));
		GetComponent<AudioSource>().PlayOneShot(sound_ignition);

		Rotation.stopsteer = true;
		ResumeGame ();
	}

	/// <summary>
	/// Second intro callback. Only from here does the clock run and does the pause button respond,
	/// since MainMenu_Button_Pause_OnClick checks isGameStarted.
	/// </summary>
	private void f2(){
		gameTimer.StartTime ();

		isGameStarted = true;

		selectedCar.GetComponent<CarController>().SendMessage("isGameStarted", true);
	}

	/// <summary>
	/// Keeps the latest coin total it receives. The reward boxes at level end only check that this
	/// is at least 1.
	/// </summary>
	void Coin_Tick( int coins ){
		totalcoins = coins;
	}

	void Audio_Star(){
		GetComponent<AudioSource>().PlayOneShot(sound_star);
	}


	void Button_Next_OnClick(){

	
		Play_ButtonClickSound ();
		Application.LoadLevel(Application.loadedLevel + 1);


	}


	/// <summary>
	/// After game over the restart happens at once. During play it first swaps the pause dialog for
	/// a confirmation.
	/// </summary>
	void Button_Restart_OnClick(){
		Play_ButtonClickSound ();

		if(isGameOver){
			gameTimer.Pause ();
			Application.LoadLevel(Application.loadedLevel);
		}else{
			restartDialog.Show ();
			pauseDialog.Hide ();
		}
	}

	void Restart_Button_Yes_OnClick(){

		Rotation.stopsteer = true;
		Play_ButtonClickSound ();

		Application.LoadLevel(Application.loadedLevel);
	}

	void Restart_Button_No_OnClick(){
		Play_ButtonClickSound ();
		restartDialog.Hide ();
		pauseDialog.Show ();
	}

	/// <summary>
	/// Same two paths as restart: after game over it goes straight to scene 0, otherwise the exit
	/// confirmation replaces the pause dialog.
	/// </summary>
	void Button_MainMenu_OnClick(){

		Play_ButtonClickSound ();

		if(isGameOver){
			// A stored -1 freezes this counter; any other value grows by one on each return to the
			// menu. Exit_Button_Yes_OnClick applies the same rule.
			if(PlayerPrefs.GetInt("rateus", 0) != -1){
				PlayerPrefs.SetInt("rateus", PlayerPrefs.GetInt("rateus", 0)+1);
			}



			PlayerPrefs.SetInt ("ad_flag", 2);
			PlayerPrefs.Save();

			Application.LoadLevel(0);
		}else{
			exitDialog.Show ();
			pauseDialog.Hide ();
		}




	}

	/// <summary>
	/// Undoes MainMenu_Button_Pause_OnClick step by step: sounds back on, steering flag set, dialog
	/// hidden, then timer and car resumed.
	/// </summary>
	void Button_Resume_OnClick(){

		Play_ButtonClickSound ();

		Rotation.stopsteer = true;
		selectedCar.GetComponent("CarController").SendMessage("playAllSounds");

		pauseDialog.Hide ();
		isGamePaused = false;
		ResumeGame ();

	}

	/// <summary>
	/// Ignored until f2 has set isGameStarted, so the pause dialog cannot open during the intro.
	/// </summary>
	void MainMenu_Button_Pause_OnClick(){

		if (isGameStarted){

			selectedCar.GetComponent("CarController").SendMessage("stopAllSounds");

			Rotation.stopsteer = false;

			Play_ButtonClickSound ();
			pauseDialog.Show ();
			isGamePaused = true;
			PauseGame ();

			if(Application.platform == RuntimePlatform.Android && !Application.isEditor) {
				LeadBoltWrapper.LoadInterstitial ();
			}
		}

	}

	void Exit_Button_Yes_OnClick(){
		Play_ButtonClickSound ();


		if(PlayerPrefs.GetInt("rateus", 0) != -1){
			PlayerPrefs.SetInt("rateus", PlayerPrefs.GetInt("rateus", 0)+1);
		}


		PlayerPrefs.SetInt ("ad_flag", 2);
		PlayerPrefs.Save();

		Application.LoadLevel(0);

	}

	void Exit_Button_No_OnClick(){
		Play_ButtonClickSound ();
		exitDialog.Hide ();
		pauseDialog.Show ();
	}


	/// <summary>
	/// Pause and resume always act on the timer and the car together, the car through its Pause
	/// message.
	/// </summary>
	void PauseGame(){
		gameTimer.Pause ();
		StopGameObjects (true);
	}

	void ResumeGame(){
		gameTimer.Resume ();
		StopGameObjects (false);
	}

	void StopGameObjects(bool stop){
		selectedCar.GetComponent<CarController>().SendMessage("Pause", stop);
	}

	void RateUs_Button_Sure_OnClick(){
		Play_ButtonClickSound ();
	}

	void Button_Continue_OnClick(){
		Play_ButtonClickSound ();

	}

	/// <summary>
	/// Started by name from the crash branch. The 0.2 s wait lets the crash effects begin first,
	/// and the cash it shows is the zero just written for this level.
	/// </summary>
	IEnumerator wait() {
		yield return new WaitForSeconds(0.2f);


		Cashshow.SetActive (true);
		GameOverDialogue.transform.GetChild (0).gameObject.SetActive (true);
		GameOverDialogue.transform.GetChild (2).gameObject.SetActive (true);
		GameOverDialogue.transform.GetChild (2).transform.localPosition = new Vector3 (1.1f, -0.7094632f, -0.01385f);
		GameOverDialogue.GetComponent<SpriteRenderer>().sprite = crashed;
		Cashshow.GetComponent<TextMesh> ().text = PlayerPrefs.GetInt ("cash_level" + (Application.loadedLevel - 4)).ToString ();
		Timeshow.SetActive (true);
		Timeshow.GetComponent<TextMesh> ().text = PlayerPrefs.GetString ("time");

	}

	/// <summary>
	/// val selects the outcome: 1 is a crash, 2 is level completed, 3 is time up. Any other value
	/// only records time and score and shows the empty panel.
	/// </summary>
	public void SetGameOverWithCrash(int val){

		Rotation.stopsteer = false;

			GameOverDialogue.SetActive (true);

		// Elapsed time is saved both as text such as "75 sec" and as minutes and seconds, which
		// would be 1 and 15 for 75.
		int elapsedSeconds = gameTimer.GetElapsedTime ();
		PlayerPrefs.SetString ("time", elapsedSeconds + " sec");
		PlayerPrefs.SetInt("mm", elapsedSeconds / 60);
		PlayerPrefs.SetInt ("ss", elapsedSeconds % 60);
		Handheld.Vibrate ();
		// Example: on scene 4 with a worst time of 30 and 18 s elapsed, levelscore is 100 and
		// timescore is (30 - 18) / 60.0 * 100 = 20. An elapsed time past the worst time makes
		// timescore negative.
		int levelscore = (Application.loadedLevel-3)*100;
		float timescore = (Level_WorstTime[Application.loadedLevel-4] - elapsedSeconds)/60.0f * 100;

		int carscore = PlayerPrefs.GetInt ("carscore");
		// The life bonus is skipped for level indexes 0 to 4. Later, life 1 gives 25, life 2 gives
		// 50 and life 3 to 6 gives 100, while life 0 or below falls back to 25.
		int[] lifeBonus = new int[]{25,50,100,100,100,100};
		if (Application.loadedLevel - 4 <= 4) {
			score = levelscore + (int)timescore + carscore;
		} else if (life > 0) {
			score = levelscore + (int)timescore + lifeBonus[life-1] + carscore;
		} else {
			score = levelscore + (int)timescore + lifeBonus[0] + carscore;
		}

		bool showAd = false;

		if (val == 1)
		{
			GetComponent<AudioSource>().PlayOneShot (sound_crash);

			StopGameObjects (true);


			iTween.ShakeRotation (gameObject, iTween.Hash ("x", 1.0f, "y", 1.0f, "time", 1.0f));
			iTween.ShakePosition (gameObject, iTween.Hash ("x", 0.1f, "y", 0.1f, "time", 0.5f));

			selectedCar.GetComponent ("CarController").SendMessage ("isGameStarted", false);
			iTween.PunchPosition(Maincam.gameObject,iTween.Hash("amount", new Vector3(0, 0, 10), "time", 3.0f));
			// Removing SmoothFollow stops the camera tracking the car so the punch movement plays
			// out.
			UnityEngine.Object.Destroy(Maincam.gameObject.GetComponent<SmoothFollow>());
			StartCoroutine("wait");

			selectedCar.GetComponent ("CarController").SendMessage ("stopAllSounds");
			isCrashed = true;

			isGameOver = true;

			// The fail sound follows one second after the crash sound.
			StartCoroutine (DelayOneSec (1.0f));

			// Zeroing the level cash means the panel shows 0 after a crash.
			PlayerPrefs.SetInt("cash_level" + (Application.loadedLevel - 4), 0);
			PlayerPrefs.Save();
			showAd = true;

		}
		else if (val == 2)
		{
			

			StopGameObjects (true);
			GameOverDialogue.GetComponent<SpriteRenderer>().sprite = Completed;
			leaderBoard.gameObject.SetActive (true);
			GameOverDialogue.transform.GetChild (0).gameObject.SetActive (true);
			GameOverDialogue.transform.GetChild (2).gameObject.SetActive (true);
			// Child 1 is shown only below scene 23, the last entry of the time tables. Otherwise
			// child 2 is moved instead.
			if (Application.loadedLevel < 23) {
				GameOverDialogue.transform.GetChild (1).gameObject.SetActive (true);
			} else {
				GameOverDialogue.transform.GetChild (2).transform.localPosition = new Vector3 (1.1f, -0.7032353f, -0.01385f);
			}
			// Banked cash grows by ten times the score, and cash_level keeps that same amount for
			// this level's panel.
			PlayerPrefs.SetInt ("cash", PlayerPrefs.GetInt ("cash") + score * 10);

			// levels holds the highest unlocked level number. Finishing level n while levels <= n
			// unlocks n + 1; for example, finishing scene 5 (level 2) with levels at 2 stores 3.
			if (PlayerPrefs.GetInt ("levels", 1) <= (Application.loadedLevel - 3)) {
				PlayerPrefs.SetInt ("levels", (Application.loadedLevel - 3) + 1);
			}

			PlayerPrefs.SetInt("cash_level" + (Application.loadedLevel - 4), score * 10);

			PlayerPrefs.Save();



			isGameOver = true;
			isCrashed = false;


			// Star thresholds are four times the table values. Index 0 gives 60 and 120 s, so up
			// to 60 s earns 3 stars, up to 60 + 60/2 = 90 s earns 2, and anything slower earns 1.
			int bestTime = 4 * Level_BestTime [level-4];
			int worstTime = 4 * Level_WorstTime [level-4];

			// -1 means no time has been stored yet. The first finish stores its time, and later
			// finishes keep the smaller one.
			if (PlayerPrefs.GetInt ("time_level" + (Application.loadedLevel - 4), -1) == -1) {
				PlayerPrefs.SetInt ("time_level" + (Application.loadedLevel - 4), elapsedSeconds);
				PlayerPrefs.Save();
			}

			if (elapsedSeconds < PlayerPrefs.GetInt ("time_level" + (Application.loadedLevel - 4), 0)) {
				PlayerPrefs.SetInt ("time_level" + (Application.loadedLevel - 4), elapsedSeconds);
				PlayerPrefs.Save();
			}



			if (elapsedSeconds <= bestTime) {

				Cashshow.SetActive (true);
				Cashshow.GetComponent<TextMesh> ().text =  PlayerPrefs.GetInt ("cash_level" + (Application.loadedLevel - 4)).ToString ();
				Timeshow.SetActive (true);
				Timeshow.GetComponent<TextMesh> ().text = PlayerPrefs.GetString ("time");

				// From level index 5 on, collecting any coin earns a box tier. The tier and its
				// coins are written only when they beat the stored tier, and the full 300 is added
				// even if a lower tier was paid before.
				if (level - 4 >= 5) {
					if (PlayerPrefs.GetInt ("box_level" + (Application.loadedLevel - 4), 0) < 3) {
						if (totalcoins >= 1) {
							PlayerPrefs.SetInt ("box_level" + (Application.loadedLevel - 4), 3);
							PlayerPrefs.SetInt ("coins_level" + (Application.loadedLevel - 4), 300);
							PlayerPrefs.SetInt ("coins", PlayerPrefs.GetInt ("coins") + 300);
						}
					}
				}




				if (PlayerPrefs.GetInt ("level_star" + (Application.loadedLevel - 4), 0) < 3) {
					PlayerPrefs.SetInt ("level_star" + (Application.loadedLevel - 4), 3);
				}

			} else if (elapsedSeconds <= bestTime + (worstTime - bestTime) / 2) {

				Cashshow.SetActive (true);
				Cashshow.GetComponent<TextMesh> ().text =  PlayerPrefs.GetInt ("cash_level" + (Application.loadedLevel - 4)).ToString ();
				Timeshow.SetActive (true);
				Timeshow.GetComponent<TextMesh> ().text = PlayerPrefs.GetString ("time");

				if (level - 4 >= 5) {
					if (PlayerPrefs.GetInt ("box_level" + (Application.loadedLevel - 4), 0) < 2) {
						if (totalcoins >= 1) {
							PlayerPrefs.SetInt ("box_level" + (Application.loadedLevel - 4), 2);
							PlayerPrefs.SetInt ("coins_level" + (Application.loadedLevel - 4), 200);
							PlayerPrefs.SetInt ("coins", PlayerPrefs.GetInt ("coins") + 200);
						}
					}
				}


				if (PlayerPrefs.GetInt ("level_star" + (Application.loadedLevel - 4), 0) < 2) {
					PlayerPrefs.SetInt ("level_star" + (Application.loadedLevel - 4), 2);
				}

			} else if (elapsedSeconds > bestTime + (worstTime - bestTime) / 2) {

				Cashshow.SetActive (true);
				Cashshow.GetComponent<TextMesh> ().text =  PlayerPrefs.GetInt ("cash_level" + (Application.loadedLevel - 4)).ToString ();
				Timeshow.SetActive (true);
				Timeshow.GetComponent<TextMesh> ().text = PlayerPrefs.GetString ("time");

				if (level - 4 >= 5) {
					if (PlayerPrefs.GetInt ("box_level" + (Application.loadedLevel - 4), 0) < 1) {
						if (totalcoins >= 1) {
							PlayerPrefs.SetInt ("box_level" + (Application.loadedLevel - 4), 1);
							PlayerPrefs.SetInt ("coins_level" + (Application.loadedLevel - 4), 100);
							PlayerPrefs.SetInt ("coins", PlayerPrefs.GetInt ("coins") + 100);
						}
					}
				}


				// Only raises a stored 0 to 1; stored values of 2 or 3 stay as they are.
				if (PlayerPrefs.GetInt ("level_star" + (Application.loadedLevel - 4), 0) < 2) {
					PlayerPrefs.SetInt ("level_star" + (Application.loadedLevel - 4), 1);
				}

			}
				


			selectedCar.GetComponent ("CarController").SendMessage ("stopAllSounds");

			PlayerPrefs.Save();

			showAd = true;

			GetComponent<AudioSource>().PlayOneShot (sound_win);

		}
		else if (val == 3)
		{
			// Time up works like a crash: level cash is zeroed before it is displayed, but there
			// are no camera effects and no delayed coroutine.
			StopGameObjects (true);

			GameOverDialogue.GetComponent<SpriteRenderer>().sprite = timeup;
			GameOverDialogue.transform.GetChild (0).gameObject.SetActive (true);
			GameOverDialogue.transform.GetChild (2).gameObject.SetActive (true);
			GameOverDialogue.transform.GetChild (2).transform.localPosition = new Vector3 (1.1f, -0.7032353f, -0.01385f);

			PlayerPrefs.SetInt("cash_level" + (Application.loadedLevel - 4), 0);
			PlayerPrefs.Save();

			GetComponent<AudioSource>().PlayOneShot (sound_fail);

			Cashshow.SetActive (true);
			Cashshow.GetComponent<TextMesh> ().text =  PlayerPrefs.GetInt ("cash_level" + (Application.loadedLevel - 4)).ToString ();
			Timeshow.SetActive (true);
			Timeshow.GetComponent<TextMesh> ().text = PlayerPrefs.GetString ("time");

			selectedCar.GetComponent ("CarController").SendMessage ("stopAllSounds");

			showAd = true;


		}

		// Each of the three outcomes sets showAd, so on Android an interstitial follows whenever
		// val is 1, 2 or 3.
		if(showAd && Application.platform == RuntimePlatform.Android) {
			
			ChartboostSDK.CBExternal.showInterstitial (ChartboostSDK.CBLocation.Default);
			Debug.Log ("*** Chartboost Interstitial() Called  ");
		}


			PlayerPrefs.Save();


	}

	/// <summary>
	/// Runs every frame. It hides the camera button that does not apply to the current car and sets
	/// the static engine power to 55 each time.
	/// </summary>
	void Update(){

		if (carName == "Truck1") {
			itsFirst = true;
			camButton2.SetActive (false);
			Debug.Log ("<color=green>Truck Name = </color>" + carName);
			CarController.enginePower = 55f;
		} else {
			camButton1.SetActive (false);
			CarController.enginePower = 55f;
		}


		if(Input.GetKeyDown("return"))
		{
			itsFirst=true;
		}
		// On Android the back key acts as the pause button.
		if (Input.GetKeyUp (KeyCode.Escape) && Application.platform == RuntimePlatform.Android) {
			MainMenu_Button_Pause_OnClick ();
		}

		// The end-level buttons are 3D objects, so clicks are found by ray-casting from hcamera
		// and comparing the hit collider's object with each button reference.
		Ray ray = hcamera.ScreenPointToRay(Input.mousePosition);
		if (Physics.Raycast(ray, out hit)){
			if(Input.GetMouseButtonDown(0)){
				if(hit.collider.gameObject == Restart){
					Button_Restart_OnClick();
				}
				if (hit.collider.gameObject == Mainmenu){
					Button_MainMenu_OnClick ();
				}
				if (hit.collider.gameObject == Next){
					Button_Next_OnClick ();
				}

				if (hit.collider.gameObject == leaderBoard){
					Play_ButtonClickSound ();
					button_Leaderboard ();
				}
			}

		}
	}
		void button_Leaderboard(){

		}


	/// <summary>
	/// Clones the timer template. Because Start deactivates that template, any clone made after
	/// Start begins inactive.
	/// </summary>
	Timer CreateTimer(int delay_){

		GameObject _prefab = (GameObject)Instantiate(prefab_timer, Vector3.zero, Quaternion.identity);
		Timer timer = (Timer)_prefab.GetComponent("Timer");

		timer.SetTimeDuration (delay_);

		return timer;
	}

	/// <summary>
	/// Called once from Start while the template is still active, so the returned clone is active,
	/// with a duration of 150.
	/// </summary>
	GameTimer CreateGameTimer(int delay_){

		GameObject _prefab = (GameObject) Instantiate(prefab_game_timer, Vector3.zero, Quaternion.identity);
		GameTimer timer = (GameTimer)_prefab.GetComponent("GameTimer");

		timer.SetTimeDuration (delay_);

		return timer;

	}

	/// <summary>
	/// HUD first, then each shown dialog over a full-screen translucent texture, so an open dialog
	/// covers the gameplay view.
	/// </summary>
	void OnGUI(){
		gameGUI.OnGUI();

		GUI.skin = skin_font;
		skin_font.label.fontSize = (int)Utils.getX (13);
		GUI.Label (new Rect (Utils.getX (35), Utils.getY (66), 200, 100), string.Empty + totalcash);


		GUI.depth = 1;



		if (pauseDialog.isShown) {
			GUI.DrawTexture (new Rect(0, 0,Screen.width, Screen.height),bg_transparent,ScaleMode.StretchToFill);
			pauseDialog.OnGUI();
		}

		if (exitDialog.isShown) {
			GUI.DrawTexture (new Rect(0, 0,Screen.width, Screen.height),bg_transparent,ScaleMode.StretchToFill);
			exitDialog.OnGUI();
		}

		if (restartDialog.isShown) {
			GUI.DrawTexture (new Rect(0, 0,Screen.width, Screen.height),bg_transparent,ScaleMode.StretchToFill);
			restartDialog.OnGUI();
		}
			

	}

	void Play_ButtonClickSound(){
		GetComponent<AudioSource>().PlayOneShot (sound_touch);
	}

	/// <summary>
	/// Waits t seconds before playing the fail sound; the crash branch passes 1.0.
	/// </summary>
	IEnumerator DelayOneSec(float t){
		yield return new WaitForSeconds(t);
		GetComponent<AudioSource>().PlayOneShot (sound_fail);
	}
}
