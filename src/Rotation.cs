/*
 * Turns input into a steer value for the selected truck. Start finds the truck named by the
 * selected_car preference and clears stopsteer, so Update does nothing until stopsteer is set
 * true. With steering at 1, tilt drives steer; otherwise a press that ray-hits the wheel starts a
 * drag, the pointer's angle changes add up, and release snaps the wheel back.
 */
using UnityEngine;

public class Rotation : MonoBehaviour
{
	public static bool stopsteer;
	public Camera hcamera;

	private CarController car;
	private bool dragging;
	private float lastAngle;
	private float turn;
	private RaycastHit hit;

	void Start()
	{
		stopsteer = false;
		GameObject truck = GameObject.Find(PlayerPrefs.GetString("selected_car"));
		if(truck != null)
			car = truck.GetComponent<CarController>();
	}

	void Update()
	{
		if(!stopsteer || car == null)
			return;
		if(PlayerPrefs.GetInt("steering") == 1)
		{
			// Tilt 0.5 with maxSteer 30 gives steer 15, clamped to plus or minus maxSteer.
			car.steer = Mathf.Clamp(Input.acceleration.x * car.maxSteer, -car.maxSteer, car.maxSteer);
			return;
		}
		// Pointer angle around the wheel's centre; clockwise on screen turns right.
		Vector3 centre = hcamera.WorldToScreenPoint(transform.position);
		float angle = Mathf.Atan2(Input.mousePosition.y - centre.y, Input.mousePosition.x - centre.x) * Mathf.Rad2Deg;
		if(Input.GetMouseButtonDown(0))
		{
			dragging = Physics.Raycast(hcamera.ScreenPointToRay(Input.mousePosition), out hit) && hit.collider.gameObject == gameObject;
		}
		else if(dragging && Input.GetMouseButton(0))
		{
			// DeltaAngle gives the shortest signed change, so crossing 180 degrees causes no jump;
			// subtracting makes clockwise positive, and the clamp allows three quarter turns
			// either way.
			turn = Mathf.Clamp(turn - Mathf.DeltaAngle(lastAngle, angle), -270f, 270f);
		}
		else if(!Input.GetMouseButton(0))
		{
			dragging = false;
			turn = 0;
		}
		lastAngle = angle;
		transform.localRotation = Quaternion.Euler(0, 0, -turn);
		car.steer = turn / car.divider;
	}
}
