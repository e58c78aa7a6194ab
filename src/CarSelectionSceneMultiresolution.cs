using UnityEngine;

public class CarSelectionSceneMultiresolution : MonoBehaviour
{
	GUITexture texture1;
	GUITexture texture2;
	
	// Use this for initialization
	void Start ()
	{
		Screen.orientation = ScreenOrientation.LandscapeLeft;
		texture1= GameObject.FindGameObjectWithTag("bg1").guiTexture;
		var rect = new Rect(-Screen.width/2, -Screen.height/2, Screen.width, Screen.height);
		texture1.pixelInset = rect;
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}
}
