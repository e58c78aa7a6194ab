/*
 * Forces landscape-left orientation and, once at Start, multiplies the object's x scale and x
 * position by 480/800 times the screen's width-to-height ratio. That factor equals 1 on an 800 x
 * 480 screen. MultiScaleX applies the same position factor to any other object when called.
 */
using UnityEngine;

public class MultiresolutionObject : MonoBehaviour {
	
	public float x;
	public float y;
	
	SpriteRenderer render;
	
	// Use this for initialization
	void Start () 
	{
		Screen.orientation  = ScreenOrientation.LandscapeLeft;
		// The object must carry a SpriteRenderer, or this line throws.
		render = (SpriteRenderer)gameObject.GetComponent<SpriteRenderer>().renderer;
		
		float ScreenWidth = Screen.width;
		float ScreenHeight = Screen.height;
		
		float xOri = transform.localScale.x;
		
		float xFinal = xOri*480/800*ScreenWidth/ScreenHeight;
		
			// Only the x scale is changed; the y scale and the y and z positions stay as they are.
			transform.localScale = new Vector3(xFinal,transform.localScale.y,transform.localScale.z);
		
			float temp = transform.localPosition.x*480/800*ScreenWidth/ScreenHeight;
			transform.localPosition = new Vector3(temp,transform.localPosition.y ,transform.localPosition.z);
	}
	
	/// <summary>
	/// Each call multiplies the current x position again, so a second call on the same object
	/// applies the factor twice.
	/// </summary>
	public static void MultiScaleX(GameObject obj)
	{
		float temp = obj.transform.localPosition.x*480/800*Screen.width/Screen.height;
		obj.transform.localPosition = new Vector3(temp,obj.transform.localPosition.y ,obj.transform.localPosition.z);
	}
	
}
