// Stand-in for the SmoothFollow camera script: keeps the camera behind and above its target,
// damped, looking at it.
using UnityEngine;

public class SmoothFollow : MonoBehaviour {
	public Transform target;
	public float distance = 10f;
	public float height = 5f;
	public float heightDamping = 2f;
	public float rotationDamping = 3f;

	public void SetTarget (Transform t) {
		target = t;
	}

	void LateUpdate () {
		if (target == null)
			return;
		Vector3 goal = target.position - target.forward * distance + new Vector3 (0f, height, 0f);
		Vector3 pos = Vector3.Lerp (transform.position, goal, rotationDamping * Time.deltaTime);
		pos.y = Mathf.Lerp (transform.position.y, goal.y, heightDamping * Time.deltaTime);
		transform.position = pos;
		transform.LookAt (target);
	}
}
