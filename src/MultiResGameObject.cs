/*
 * Multiplies the object's x scale and x position once at Start by the screen's aspect ratio
 * against 800 x 480, and each part can be switched off by its flag.
 */
using UnityEngine;

public class MultiResGameObject : MonoBehaviour 
{
	
	public bool MultiresPosition = true;
	public bool MultiresScale = true;
	
	void Start ()
	{
		float ScreenWidth = Screen.width;
		float ScreenHeight = Screen.height;
		
		float xOri = transform.localScale.x;
		
		// On a 1280 x 720 screen, 480/800 * 1280/720 is about 1.07, so a scale of 1 becomes 1.07;
		// at an 800 x 480 aspect the factor is 1.
		float xFinal = xOri*480/800*ScreenWidth/ScreenHeight;
		
		if (MultiresScale == true)
		{
			transform.localScale = new Vector3(xFinal,transform.localScale.y,transform.localScale.z);
		}
		
		if (MultiresPosition == true)
		{
			float temp = transform.localPosition.x*480/800*ScreenWidth/ScreenHeight;
			transform.localPosition = new Vector3(temp,transform.localPosition.y ,transform.localPosition.z);
			
		}
	}	
}
