/*
 * Static helpers that report whether a ray cast at the pointer position, from the main camera or a
 * given one, hits a given object's collider. They go through a static instance that Start creates,
 * so HitChecker works only after some Mybutton component has started.
 */
using UnityEngine;

public class Mybutton : MonoBehaviour {
	
	RaycastHit hit;
	Ray ray;
	
	public static Mybutton mybutton;
	
	void Start () 
	{
		mybutton = new Mybutton();
	}
	
	public static bool HitChecker(GameObject button)
	{
		return mybutton.Basichit(button);
	}
	
	public static bool HitChecker(GameObject button, Camera hcamera)
	{
		return mybutton.Basichit(button,hcamera);
	}
	
	public bool Basichit(GameObject button)
	{
		ray = Camera.main.ScreenPointToRay(Input.mousePosition);
		 if (Physics.Raycast(ray, out hit))
  		{
			if(hit.collider.gameObject == button)
			{
					return true;
			}
			return false;
		}
		return false;
	}
	
	public bool Basichit(GameObject button, Camera camera)
	{
		ray = camera.ScreenPointToRay(Input.mousePosition);
		 if (Physics.Raycast(ray, out hit))
  		{
			if(hit.collider.gameObject == button)
			{
					return true;
			}
			return false;
		}
		return false;
	}
	
	
}
