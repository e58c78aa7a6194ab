/*
 * Runs the main menu. Start sets up the Android exit dialog, looping menu music, the Flurry
 * session, the rate prompt, button events and ad loading. Update casts a ray from the main camera
 * on each press to handle the settings panel, the steering choice, the music toggle and the play
 * button. It sends the Android back key to an interstitial and the exit dialog. The static
 * disableButtons flag is set while the driving-style panel or rate dialog is open and cleared when
 * they close.
 */
using UnityEngine;
using System.Collections;

public class MainMenuSceneScript : MonoBehaviour 
{
	/// <summary>
	/// Held by the class rather than an instance; Start clears it each time the menu loads.
	/// </summary>
	public static bool disableButtons = false;

	private RateUsDialog rateusDialog = null;
	
	public  Texture2D background_mainMenu;
	public Texture2D mainMenu_logo;
		
	public GUISkin skin_mainmenu_music;
	public GUISkin skin_mainmenu_sound;
	public GUISkin skin_mainmenu_play;
	public GUISkin skin_mainmenu_coinshop;
	public GUISkin skin_mainmenu_help;
	public GUISkin skin_mainmenu_more;
	public GUISkin skin_mainmenu_topapps;
	public GUISkin skin_mainmenu_feedback;
   
    public AudioClip sound_touch;
	
	public AudioSource mainmenuSource;
	public Texture2D light1;
	public AudioClip Menubackground;
	public AudioClip soundvocal;
	
	
    public GameObject PlayButton;
    private GameObject FeedbackButton;
    private GameObject MoreButton;
    private GameObject TopappsButton;
    private GameObject leaderboard;
    
	public GameObject drivingstyle;
	public GameObject tilt;
	public GameObject steering;
	public GameObject settings;
	public GameObject MusicButton;
    
	public Sprite OffImage;
	public Sprite OnImage;
	
	/// <summary>
	/// It starts false, so the first tap on the music button mutes.
	/// </summary>
	private bool isMusicMuted;
	private bool trig;
	private float time;
	
	private AndroidJavaClass exitClass;
	private AndroidJavaObject exitClassObject;
	
	private RaycastHit hit;
	
	
    
    void OnApplicationQuit() 
	{
    }

    /// <summary>
    /// Writes 20 to "levels", the unlocked count the level picker reads, so every picture opens; it
    /// also sets car1 to car4 and unlock_all to 1.
    /// </summary>
    void UnlockAll()
    {
	
        PlayerPrefs.SetInt("levels",20);
        
        for (int i = 1; i <= 4; i++)
        {
            PlayerPrefs.SetInt("car" + i, 1);
        }

        PlayerPrefs.SetInt("unlock_all", 1);
        
        PlayerPrefs.Save();
    }


	// Use this for initialization
	void Start () 
	{
		if(Application.platform == RuntimePlatform.Android)
		{
			// The exit dialog object is created once here and reused by the back-key handler in
			// Update.
			exitClass = new AndroidJavaClass("com.unity.exitdialog.MainActivity");
			exitClassObject = exitClass.CallStatic<AndroidJavaObject>("instance");
			exitClassObject.Call("CreateExitDialog");
		}
		
		// These branches write back the value just read, so "steering" keeps 0 from the steering
		// button or 1 from tilt, and an unset key reads as 0.
		if (PlayerPrefs.GetInt("steering") == 0) 
		{
			PlayerPrefs.SetInt("steering",0);
			
		}
		
		if ( PlayerPrefs.GetInt("steering") == 1) 
		{
			PlayerPrefs.SetInt("steering",1);
		}
	

			mainmenuSource = gameObject.AddComponent<AudioSource>();
			mainmenuSource.clip = Menubackground;
			mainmenuSource.loop = true;
			mainmenuSource.playOnAwake = true;
			mainmenuSource.rolloffMode = AudioRolloffMode.Linear ;
			audio.Play();
		
			if(Application.platform == RuntimePlatform.Android && Application.isEditor == false) {
				FlurryAgent.Instance.onStartSession(AdNetworkID_Android.FLURRY_ID); 
			}
			
			disableButtons = false;

			Screen.orientation  = ScreenOrientation.LandscapeLeft;
			
			rateusDialog = null;
			rateusDialog = new RateUsDialog();
			rateusDialog.RateUs_Button_Later_OnClick += new RateUsDialog.OnClickEvent(RateUs_Button_Later_OnClick);
			rateusDialog.RateUs_Button_Sure_OnClick +=  new RateUsDialog.OnClickEvent(RateUs_Button_Sure_OnClick);
			
			// The prompt shows only when "rateus" equals 2, and the key is set back to 0 so it
			// does not repeat at once; "Sure" writes -1, which this test never matches.
			if ( PlayerPrefs.GetInt("rateus", 0) == 2 && PlayerPrefs.GetInt("rateus", 0) != -1)
			{
				PlayerPrefs.SetInt("rateus", 0);
				time = Time.time;
				rateusDialog.Show();
				disableButtons = true;
			}
			
			PlayerPrefs.SetInt("ads", 1);
			PlayerPrefs.Save();
			
			// Feedback and More respond through the Button component's TouchDown_Click_Event, not
			// through the raycast in Update.
			GameObject.Find("FeedbackButton").GetComponent<Button>().TouchDown_Click_Event += Feedback_ButtonClick;
			GameObject.Find("MoreButton").GetComponent<Button>().TouchDown_Click_Event += More_ButtonClick;
			
			FeedbackButton = GameObject.Find("FeedbackButton");
			MoreButton = GameObject.Find("MoreButton");
			TopappsButton =GameObject.Find("TopappsButton");
			leaderboard = GameObject.Find("LeaderBoard");
			
			// Initialize AdNetworkIDs
			AdNetworkID_Android.LoadAdNetworks();
		
			AdNetworkID_Android.loadMainMenu();

			f1();
	}
	
public void f1()
{
	iTween.RotateTo(PlayButton.transform.gameObject, iTween.Hash("rotation", new Vector3(0,0,10), "time", 2f, "easetype", iTween.EaseType.easeInOutBounce, "looptype", iTween.LoopType.pingPong));
	
}

    private void Play_ButtonClick()
    {
	    audio.PlayOneShot(sound_touch);
		// The half-second wait lets the touch sound start before scene 1 replaces this one.
		StartCoroutine("wait");
	}
	IEnumerator wait()
    {
			  yield return new WaitForSeconds(0.5f);
	          Application.LoadLevel(1);
	
    }
    
    private void Feedback_ButtonClick()
    {
	    audio.PlayOneShot(sound_touch);
        Play_ButtonClickSound();
        
        AndroidJavaClass javaClass = new AndroidJavaClass ("com.fenrevel.emailcompose.EmailActivity");
		AndroidJavaObject emailCompositionObject = javaClass.CallStatic<AndroidJavaObject> ("instance");
		// Passes the subject, package name, version and recipient, all from AdNetworkID_Android,
		// to the Android email activity's sendEmail.
		emailCompositionObject.Call ("sendEmail" , AdNetworkID_Android.EMAIL_SUBJECT ,AdNetworkID_Android.PACKAGE_NAME, AdNetworkID_Android.EMAIL_VERSION , AdNetworkID_Android.EMAIL_ID);
    }
   private void button_Leaderboard()
    {
        Play_ButtonClickSound();
    }
    
    private void More_ButtonClick()
    {
        Play_ButtonClickSound();
		Application.OpenURL(AdNetworkID_Android.MORE_APPS_URL);
    }
    
	private void Store_ButtonClick()
    {
        Play_ButtonClickSound();
		Application.LoadLevel(3);
    }
    
    private void Topapps_ButtonClick()
    {
        Play_ButtonClickSound();
    }
	
	


	// Update is called once per frame
	void Update () {
	// MAIN MENU SCENE
		
		
		
	 	Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
		if(Physics.Raycast(ray, out hit))
		{
			if(Input.GetMouseButtonDown(0)) 
			{	
				// Every check below compares the same hit, so at most one object matches per
				// press. Settings opens the driving-style panel and sets disableButtons, and
				// either style choice stores "steering" and closes the panel.
				if(hit.collider.gameObject==settings)
                {
                	drivingstyle.SetActive(true);
					disableButtons = true;
				}
				if (hit.collider.gameObject  == steering)
				{
					PlayerPrefs.SetInt("steering",0);
					disableButtons = false;
					drivingstyle.SetActive(false);
				}
				if(hit.collider.gameObject  == tilt)
				{
                	PlayerPrefs.SetInt("steering",1);
					disableButtons = false;
					drivingstyle.SetActive(false);
				}
				if(hit.collider.gameObject == MusicButton)
				{		
					if(!isMusicMuted)
					{
						MusicButton.GetComponent<SpriteRenderer>().sprite = OnImage;
						// Changing the volume keeps the loop running, so unmuting resumes where
						// the music is rather than restarting it.
						transform.GetComponent<AudioSource>().volume = 0f;
						isMusicMuted = true;
					}
					else
					{
						MusicButton.GetComponent<SpriteRenderer>().sprite = OffImage;
						transform.GetComponent<AudioSource>().volume = 1f;
						isMusicMuted = false;
					}
				}
				// HitChecker casts its own ray and calls the static instance set in Mybutton's
				// Start, so that Start must have run first.
				if(Mybutton.HitChecker(PlayButton))
				{
					Play_ButtonClick();
				}	
			}
		}
		
		// The Android check here matches the one that guards the creation of exitClassObject in
		// Start.
		if(Input.GetKeyUp(KeyCode.Escape) && Application.platform == RuntimePlatform.Android) 
        	{
				AdMob.showInterstitial();
				exitClassObject.Call("ShowExitDialog");
            	}
	}
	
	void OnGUI () 
	{
		// Only the rate dialog is drawn here, and only while it reports isShown.
		if (rateusDialog != null && rateusDialog.isShown)
			GUI.enabled = false;

		if (rateusDialog != null && rateusDialog.isShown)
		{
			GUI.enabled = true;
			rateusDialog.OnGUI();
		}
	}
    
	private void Play_ButtonClickSound()
	{
		audio.PlayOneShot(sound_touch);
	}
	
	private void RateUs_Button_Sure_OnClick()
	{
		// -1 marks the prompt as answered; Start shows it only when the key is 2.
		PlayerPrefs.SetInt("rateus", -1);
		PlayerPrefs.Save();
		rateusDialog.Hide();
		Play_ButtonClickSound();
		disableButtons = false;
        Application.OpenURL("market://details?id=" + AdNetworkID_Android.PACKAGE_NAME);
	}
	
	private void RateUs_Button_Later_OnClick()
	{
		rateusDialog.Hide();
		Play_ButtonClickSound();
		disableButtons = false;
	}
}
