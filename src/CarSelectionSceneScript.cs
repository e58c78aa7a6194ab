/*
 * Runs a car selection screen that shows one car object at a time, with next and previous buttons,
 * animated steering and engine bars, the player's cash and the shown car's price. Start fills
 * static per-car price and stat arrays. Ownership comes from PlayerPrefs keys car1, car2 and car3.
 * Pressing play on a locked car opens an unlock dialog, whose yes handler spends cash and coins.
 * Pressing play on an owned car writes its stats to PlayerPrefs and loads the level stored under
 * "level". While a dialog is open, enableGUI is false and the screen's own controls are disabled.
 */
using UnityEngine;

public class CarSelectionSceneScript : MonoBehaviour
{
	public GUISkin skin_button_buycash;
	public GUISkin skin_button_buycoins;
	public GUISkin skin_button_next;
	public GUISkin skin_button_prev;
	public GUISkin skin_button_back;
	public GUISkin skin_button_play;
	public GUISkin skin_tapToUnlock;
	
	public Texture2D box_coins;
	public Texture2D box_cash;
	public Texture2D box_specs;
	public Texture2D bar_steering;
	public Texture2D bar_engine;
	public Texture2D bar_steering_back;
	public Texture2D bar_engine_back;
	
	public Texture2D texture_lockedStrip;
	public Texture2D texture_lock;
	public Texture2D texture_carselect;
	public Texture2D texture_background;
	public GameObject[] cars;
	
	/// <summary>
	/// These per-car tables are indexed like cars. Start fills them, and the static checkCarUnlock
	/// reads them, so Start must have run before that method is called.
	/// </summary>
	public static int[] cashValues;
	public static int[] coinValues;
	public static int[] carScoreValues;
	public static int[] carSteerValues;
	public static int[] carEngineValues;
	public static int[] steerValues;
	public static int[] engineValues;
	public static int[] isFourWheelDrive;
	
	private int currentIndex;
	private int previousIndex;
	
	/// <summary>
	/// These hold the bar widths that the steering and engine bars animate away from after a car
	/// change. They start at zero, so the first car's bars grow from nothing.
	/// </summary>
	private float oldSteerValue;
	private float oldEngineValue;
	
	private int totalCoins;
	private int totalCash;
	
	private int dialogIndex;
	
	private bool isCurrentCarLocked;
	
	/// <summary>
	/// When false, OnGUI disables the screen's own buttons, so only the dialog that is open can be
	/// clicked.
	/// </summary>
	private bool enableGUI;
	
	
	private NoCoinsDialog noCoinsDialog;
	private NotEnoughCashDialog notEnoughCashDialog;
	private NotEnoughCoinsDialog notEnoughCoinsDialog;
	private UnlockCarDialog unlockCarDialog;
	
	private Timer time;
	
	public GameObject texture_loading;
	public GameObject texture_loading2;
	
	public AudioClip sound_touch;
	public AudioClip sound_carselect;

	/// <summary>
	/// While texture_loading2 is active, OnGUI draws nothing. This flag only records the first such
	/// frame.
	/// </summary>
	private bool hasNewLevelLoaded = false;

	public GameObject Loading = null;
	
	/// <summary>
	/// Finds the most expensive locked car the given cash and coins can buy, checking index 2 and
	/// then 1 (index 0 is never offered), and stores its name, price and stats under
	/// checkCarUnlock_ keys. Example: 75000 cash and 1300 coins with car3 unowned gives "bus3";
	/// with car3 owned, car2 (31000 cash, 0 coins) gives "bus2" if it is unowned. The name, cash
	/// and coins keys are reset first, so when nothing matches they stay blank and an empty string
	/// is returned.
	/// </summary>
	public static string checkCarUnlock (int cash, int coins)
	{
		string bus = string.Empty;
		PlayerPrefs.SetString ("checkCarUnlock_Name", string.Empty);
		PlayerPrefs.SetInt ("checkCarUnlock_Cash", 0);
		PlayerPrefs.SetString ("checkCarUnlock_Coins", string.Empty);
		for (int i = 2; i > 0; i--) {
			if (cash >= cashValues [i] && coins >= coinValues [i] && PlayerPrefs.GetInt ("car" + (i + 1)) < 1) {
				bus = "bus" + (i + 1);
				PlayerPrefs.SetString ("checkCarUnlock_Name", bus);
				PlayerPrefs.SetInt ("checkCarUnlock_Cash", cashValues [i]);
				PlayerPrefs.SetInt ("checkCarUnlock_Coins", coinValues [i]);
				PlayerPrefs.SetInt ("checkCarUnlock_car", i + 1);
				PlayerPrefs.SetString ("checkCarUnlock_selected_car", bus);
				PlayerPrefs.SetInt ("checkCarUnlock_steer", steerValues [i]);
				PlayerPrefs.SetInt ("checkCarUnlock_engine", engineValues [i]);
				PlayerPrefs.SetInt ("checkCarUnlock_carscore", carScoreValues [i]);
				PlayerPrefs.SetInt ("checkCarUnlock_fourwheeldrive", isFourWheelDrive [i]);
				PlayerPrefs.Save ();
				break;
			}
		}
		PlayerPrefs.Save ();
		return bus;
	}
	
	// Use this for initialization
	void Start ()
	{
		InitializeDialogs();
		Screen.orientation = ScreenOrientation.LandscapeLeft;
		oldSteerValue = oldEngineValue = 0;
		// Marks the first car as owned every time this screen starts, so index 0 never shows as
		// locked.
		PlayerPrefs.SetInt ("car1", 1);
		PlayerPrefs.Save ();
		isCurrentCarLocked = false;
		// Finds the scene's Timer object by name. Its elapsed value drives the bar animation in
		// OnGUI.
		time = (Timer)GameObject.Find ("Timer").GetComponent ("Timer");
		time.Start ();
		
		for (int i = 0; i < cars.Length; i++) {
			cars [i].SetActive (false);
		}
		
		cars [0].SetActive (true);
		currentIndex = previousIndex = 0;
		int carCount = 3;
		cashValues = new int[carCount];
		coinValues = new int[carCount];
		carScoreValues = new int[carCount];
		steerValues = new int[carCount];
		engineValues = new int[carCount];
		carSteerValues = new int[carCount];
		carEngineValues = new int[carCount];
		// Balances are read once here and kept in fields. UnlockCar_Yes_OnClick updates both these
		// fields and PlayerPrefs.
		totalCash = PlayerPrefs.GetInt ("cash");
		totalCoins = PlayerPrefs.GetInt ("coins");
		
		// These are the cash and coin prices. The car at index n counts as owned when PlayerPrefs
		// key car(n+1) is 1.
		cashValues [0] = 0;
		cashValues [1] = 31000;
		cashValues [2] = 70000;
		
		coinValues [0] = 0; 
		coinValues [1] = 0; 
		coinValues [2] = 1200;
		
		// steerValues, engineValues and carScoreValues are passed to the game scene, while
		// carSteerValues and carEngineValues only size the bars on this screen.
		steerValues [0] = 20;
		steerValues [1] = 23;
		steerValues [2] = 28;
		
		engineValues [0] = 42;
		engineValues [1] = 53;
		engineValues [2] = 33;
		
		carScoreValues [0] = 250;
		carScoreValues [1] = 500;
		carScoreValues [2] = 1000;
		
		carSteerValues [0] = 20;
		carSteerValues [1] = 30;
		carSteerValues [2] = 35;
		
		carEngineValues [0] = 50;
		carEngineValues [1] = 60;
		carEngineValues [2] = 35;
		
		isFourWheelDrive = new int[]{0, 0, 0, 1};
		
		skin_button_play.label.fontSize = (int)Utils.getY (25);
		skin_button_play.label.fontStyle = FontStyle.Normal;
		skin_button_back.label.fontSize = (int)Utils.getY (25);
		skin_button_back.label.fontStyle = FontStyle.Normal;
		
		enableGUI = true;
		// This starts hidden so OnGUI draws the screen. Play turns it on to stop further drawing
		// while the level loads.
		texture_loading2.SetActive (false);
	}

	/// <summary>
	/// Creates the dialogs and wires their buttons. The not-enough-cash OK button reuses the later
	/// handler, which hides both that dialog and the no-coins dialog. The not-enough-coins dialog
	/// gets no handlers.
	/// </summary>
	private void InitializeDialogs()
	{

		noCoinsDialog=new NoCoinsDialog();
		noCoinsDialog.NoCoins_Button_Later_OnClick+=new NoCoinsDialog.OnClickEvent(NoCoins_Button_Later_OnClick);
		noCoinsDialog.NoCoins_Button_Morecoins_OnClick+=new NoCoinsDialog.OnClickEvent(NoCoins_Button_Morecoins_OnClick);

		notEnoughCashDialog=new NotEnoughCashDialog();
		notEnoughCashDialog.NoCash_Button_Ok_OnClick+=new NotEnoughCashDialog.OnClickEvent(NoCoins_Button_Later_OnClick);

		notEnoughCoinsDialog=new NotEnoughCoinsDialog();

		unlockCarDialog=new UnlockCarDialog();
		unlockCarDialog.UnlockCar_Yes_OnClick+=new UnlockCarDialog.OnClickEvent(UnlockCar_Yes_OnClick);
		unlockCarDialog.UnlockCar_No_OnClick+=new UnlockCarDialog.OnClickEvent(UnlockCar_No_OnClick);


	}

	private void NoCoins_Button_Morecoins_OnClick(){
		Play_ButtonClickSound();	
		enableGUI=true;
		texture_loading.SetActive(true);
		Application.LoadLevel(3);
	}
	
	/// <summary>
	/// Hides both dialogs, whichever of them is open, and gives control back to the screen.
	/// </summary>
	private void NoCoins_Button_Later_OnClick()
	{
		Play_ButtonClickSound();	
		noCoinsDialog.Hide();
		notEnoughCashDialog.Hide();
		enableGUI=true;
	}
	
	/// <summary>
	/// When cash covers the price, this unlocks the current car: it marks the car owned, subtracts
	/// its cash and coin prices from the fields, and saves the balances floored at zero, while the
	/// fields keep the raw difference. Example: buying index 1 (31000) with 80000 cash leaves
	/// 49000. Otherwise the unlock dialog is replaced by the not-enough-cash dialog, and enableGUI
	/// stays false until that dialog's OK is pressed.
	/// </summary>
	private void UnlockCar_Yes_OnClick()
	{
		Play_ButtonClickSound();	
		
		if (totalCash >= cashValues [currentIndex]) {
			PlayerPrefs.SetInt ("car" + (currentIndex + 1), 1);
			isCurrentCarLocked = false;
			unlockCarDialog.Hide ();
			enableGUI = true;
			totalCash -= cashValues [currentIndex];
			totalCoins -= coinValues [currentIndex];
			PlayerPrefs.SetInt ("cash", totalCash < 0 ? 0 : totalCash);
			PlayerPrefs.SetInt ("coins", totalCoins < 0 ? 0 : totalCoins);
			PlayerPrefs.Save ();
		} else {
			unlockCarDialog.Hide ();
			if (totalCash < cashValues [currentIndex]) {
				notEnoughCashDialog.Show ();
			}
		}
	}
	
	private void UnlockCar_No_OnClick()
	{
		Play_ButtonClickSound();	
		unlockCarDialog.Hide();
		enableGUI=true;
	}
	
	// Update is called once per frame
	void Update ()
	{
		
		// Escape shows the loading image and returns to scene 1, the same scene the back button
		// loads.
		if (Input.GetKeyDown (KeyCode.Escape)) {
			texture_loading.SetActive(true);
			Application.LoadLevel (1);
		}
	}
	
	void OnGUI ()
	{
		if (texture_loading2.activeSelf&&!hasNewLevelLoaded) {
			hasNewLevelLoaded=true;
		}
		else if(!texture_loading2.activeSelf)
		{
			GUI.enabled=enableGUI;
			
			GUI.DrawTexture (new Rect (Screen.width - Utils.getX (box_cash.width), Utils.getY (138f), Utils.getX (box_cash.width), Utils.getY (box_cash.height)), box_cash);
		
			GUI.DrawTexture (new Rect (Screen.width - Utils.getX (box_cash.width + 566), Utils.getY (138f), Utils.getX (box_cash.width), Utils.getY (box_cash.height)), box_cash);	
		
			// Width eases from the old value to the target through Mathf.Lerp, using the timer's
			// elapsed value as the factor, which Lerp clamps to 0..1. The target is the stat times
			// getX(bar width + 500), divided by 140 for steering or by 350 for engine. For index 1
			// that gives 30/140 and 60/350 of the same span.
			GUI.DrawTexture (new Rect (Utils.getX (64), Utils.getY (418f), Mathf.Lerp (oldSteerValue, carSteerValues [currentIndex] * Utils.getX (bar_steering.width + 500) / 140f, time.GetElapsedSeconds ()), Utils.getY (bar_steering.height + 6)), bar_steering);
			GUI.DrawTexture (new Rect (Utils.getX (64), Utils.getY (359f), Mathf.Lerp (oldEngineValue, carEngineValues [currentIndex] * Utils.getX (bar_steering.width + 500) / 350f, time.GetElapsedSeconds ()), Utils.getY (bar_steering.height) + 6), bar_steering);
		
			if (isCurrentCarLocked) {
				GUI.DrawTexture (new Rect (Utils.getX (280), Utils.getY (250f), Utils.getX (texture_lock.width), Utils.getY (texture_lock.height)), texture_lock);
			}
		
			if (currentIndex != cars.Length - 1) {
				GUI.skin = skin_button_next;
				if (GUI.Button (new Rect (Utils.getX (700), Utils.getY (250f), Utils.getX (skin_button_next.button.normal.background.width), Utils.getY (skin_button_next.button.normal.background.height)), string.Empty)) {
					Play_ButtonClickSound();	
					time.reset ();
					// Captures the current car's target widths before the index moves, so the new
					// bars animate from where the old ones ended. time.reset restarts that
					// animation.
					oldSteerValue = carSteerValues [currentIndex] * Utils.getX (bar_steering.width + 500) / 140f;
					oldEngineValue = carEngineValues [currentIndex] * Utils.getX (bar_steering.width + 500) / 350f;
					previousIndex = currentIndex;
					currentIndex++;
					cars [currentIndex].SetActive (true);
					cars [previousIndex].SetActive (false);
					isCurrentCarLocked = false;
					// A key that was never set reads as 0, so a car never bought shows as locked.
					if (PlayerPrefs.GetInt ("car" + (currentIndex + 1), 0) == 0) {
						isCurrentCarLocked = true;
					}
				}
			}
		
			// Prev appears only after the first car, and its steps mirror next.
			if (currentIndex != 0) {
				GUI.skin = skin_button_prev;
				if (GUI.Button (new Rect (Utils.getX (220), Utils.getY (250f), Utils.getX (skin_button_prev.button.normal.background.width), Utils.getY (skin_button_prev.button.normal.background.height)), string.Empty)) {
					Play_ButtonClickSound();	
					time.reset ();
					oldSteerValue = carSteerValues [currentIndex] * Utils.getX (bar_steering.width + 500) / 140f;
					oldEngineValue = carEngineValues [currentIndex] * Utils.getX (bar_steering.width + 500) / 350f;
					previousIndex = currentIndex;
					currentIndex--;
					cars [currentIndex].SetActive (true);
					cars [previousIndex].SetActive (false);
					isCurrentCarLocked = false;
					if (PlayerPrefs.GetInt ("car" + (currentIndex + 1), 0) == 0) {
						isCurrentCarLocked = true;
					}
				}
			}
		
			GUI.skin = skin_button_back;
			if (GUI.Button (new Rect (Utils.getX (270), Screen.height - Utils.getY (90), Utils.getX (skin_button_back.button.normal.background.width), Utils.getY (skin_button_back.button.normal.background.height)), string.Empty)) {
				Play_ButtonClickSound();	
				Application.LoadLevel (1);
			}
		
			GUI.skin = skin_button_play;
			if (GUI.Button (new Rect (Screen.width - Utils.getX (180), Screen.height - Utils.getY (90), Utils.getX (skin_button_play.button.normal.background.width), Utils.getY (skin_button_play.button.normal.background.height)), string.Empty)) {
				Play_ButtonClickSound();	
				// A locked car opens the unlock dialog and disables the screen's controls until
				// that dialog closes.
				if (isCurrentCarLocked) {
					enableGUI = false;
					unlockCarDialog.Show ();
				} else {
				
					// The choice reaches the game scene through PlayerPrefs: the car object's
					// name, its index under "trailer", and the stats at that index.
					PlayerPrefs.SetString ("selected_car", cars [currentIndex].name);
					PlayerPrefs.SetInt ("trailer", currentIndex);
					PlayerPrefs.SetInt ("steer", steerValues [currentIndex]);
					PlayerPrefs.SetInt ("engine", engineValues [currentIndex]);
					PlayerPrefs.SetInt ("carscore", carScoreValues [currentIndex]);
					PlayerPrefs.SetInt ("fourwheeldrive", isFourWheelDrive [currentIndex]);
					PlayerPrefs.Save ();
					texture_loading2.SetActive(true);
					Application.LoadLevel (PlayerPrefs.GetInt ("level"));
				}
			}
		
			GUI.skin = skin_button_play;
			skin_button_play.label.normal.textColor = Color.white;
			GUI.Label (new Rect (Screen.width - Utils.getX (190), Utils.getY (147), Utils.getX (220), Utils.getY (220)), (totalCash) + string.Empty);
		
			GUI.skin = skin_button_back;
			skin_button_back.label.fontStyle = FontStyle.Bold;
			skin_button_back.label.normal.textColor = Color.white;
			GUI.Label (new Rect (Utils.getX (55), Utils.getY (147), Utils.getX (95), Utils.getY (150)), " " + cashValues [currentIndex]);
			// At most one dialog draws per frame, checked in this order. Each branch except the
			// no-coins one sets GUI.enabled back to true, so that dialog's buttons respond while
			// enableGUI is false.
			if (noCoinsDialog.isShown) {
				noCoinsDialog.OnGUI ();
			} else if (notEnoughCashDialog.isShown) {
				GUI.enabled = true;
				notEnoughCashDialog.OnGUI ();
			} else if (notEnoughCoinsDialog.isShown) {
				GUI.enabled = true;
				notEnoughCoinsDialog.OnGUI ();
			} else if (unlockCarDialog.isShown) {
				GUI.enabled = true;
				unlockCarDialog.OnGUI ();
			}
		}
	}
	
	private void Play_ButtonClickSound()
	{
		// Plays the touch clip through this object's AudioSource.
		audio.PlayOneShot(sound_touch);
	}
}
