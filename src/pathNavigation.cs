/*
 * Each frame shows the tagged hurdles only while truck is active in the hierarchy, and the tagged
 * paths only while Ambulance is itself set active; both arrays are filled once in Start.
 */
using UnityEngine;

public class pathNavigation : MonoBehaviour {
	
	public GameObject Ambulance;
	public GameObject truck;
	public GameObject[] paths;
	public GameObject[] hurdles;
	
	void Start () {
		paths=GameObject.FindGameObjectsWithTag("paths");
		hurdles=GameObject.FindGameObjectsWithTag("hurdle");
		
	}
	
	void Update () {
		
		if(truck.activeInHierarchy==false){		
			foreach(GameObject hurdle in hurdles){
				hurdle.SetActive(false);
			}
		}
		else{		
			foreach(GameObject hurdle in hurdles){
				hurdle.SetActive(true);
			}
		}
	
		if(Ambulance.activeSelf){
			foreach(GameObject path in paths){
				path.SetActive(true);
			}
		}
		else{
			foreach(GameObject path in paths){
				path.SetActive(false);
			}
		}
	}
}
