/*
 * Level picker. On a click, a ray from the main camera finds the tapped object. An unlocked level
 * picture stores the chosen level in PlayerPrefs and loads scene 2. A locked one opens a dialog
 * that blocks further picks until its first child is tapped. The unlocked count comes from the
 * "levels" key, set to 1 on first run, and a lock is shown for every index from that count upward.
 */
using UnityEngine;

public class LevelSelectionSceneScript : MonoBehaviour {

    public GameObject[] LevelPictures;
	public GameObject levelLockedDialogue;
    public GameObject[] Locks;
    public GameObject Backbutton;
    
	public GameObject loading;
		
	public AudioClip sound_touch; 
	
	private RaycastHit hit;
    private int unlockedLevels;
    private int selectedLevel;
    private bool IsShowLevelLockDialogue;
	
	private int totalLevels = 20;
	
	void Start () 
	{
        if (PlayerPrefs.GetInt("levels",0) == 0)
        {
            PlayerPrefs.SetInt("levels", 1);
        }
        
		unlockedLevels = PlayerPrefs.GetInt("levels");
        LevelLockDisplay(unlockedLevels);
	
	}
	
	void Update () 
	{
		Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
		
		if(Input.GetMouseButtonDown(0))
		{
			if (Physics.Raycast(ray, out hit))
			{
				for (int i=0 ; i < LevelPictures.Length ; i++)
				{
					// Pictures are matched by array index, so LevelPictures and Locks must be in
					// the same order.
					if (hit.collider.gameObject == LevelPictures[i].gameObject)
					{
                        if(IsShowLevelLockDialogue == false)
                        {
                            CheckLevelLocked(i);
                        }
					}
                }
				if (hit.collider.gameObject == levelLockedDialogue.transform.GetChild(0).gameObject)
				{
					Debug.Log("dissappear");
					audio.PlayOneShot(sound_touch);
                    IsShowLevelLockDialogue = false;
					levelLockedDialogue.transform.GetChild(0).gameObject.SetActive(false);
					levelLockedDialogue.SetActive(false);
			
				}
				if (hit.collider.gameObject == Backbutton)
				{
                    if(IsShowLevelLockDialogue == false)
                    {
                        audio.PlayOneShot(sound_touch);
                        Application.LoadLevel(0);
                    }
				}
            
                           
            }
        }
	}
	
	public void sound_click()
	{
		audio.PlayOneShot(sound_touch);
	}
	
    public void CheckLevelLocked(int index)
    {
		audio.PlayOneShot(sound_touch);	
        // Indexes start at zero, so with "levels" at 3, pictures 0, 1 and 2 open and picture 3
        // shows the lock dialog.
        if (index < unlockedLevels)
        {
			if(Application.platform == RuntimePlatform.Android && Application.isEditor == false) {
				FlurryAgent.Instance.logEvent("selectedLevel"+ index);
            }
			
			// The stored value is the picture index plus 4, so the first picture writes 4.
			PlayerPrefs.SetInt("level", index+4);
			PlayerPrefs.Save();
			
			loading.SetActive(true);
            Application.LoadLevel(2);
        }
        else
        {
            levelLockedDialogue.SetActive(true);
            IsShowLevelLockDialogue = true;
            levelLockedDialogue.transform.GetChild(0).gameObject.SetActive(true);        
        }
    }
    public void LevelLockDisplay(int unlockedCount)
    {
        for (int i = unlockedCount; i < Locks.Length; i++)
        {
            Locks[i].SetActive(true);
        }
    }
}
