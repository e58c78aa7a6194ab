/*
 * Turns lasting contact on this object's colliders tagged "Collider" into one crash report.
 * OnCollisionStay sends SetGameOverWithCrash with 1 to the object tagged "GamePlay", then sets
 * isCollided so later frames of the same contact send nothing. isCollided clears once a stay event
 * finds no such contact.
 */
using UnityEngine;


public class CollisionDetection : MonoBehaviour {

    private bool isCollided;
    private bool isCollideEnter;
    private bool isTouchingCollider;
    void Start () {

	}
	
    // Update is called once per frame
	void Update () {
		
	}
    void OnCollisionEnter(Collision collision)
    {
        
        // Logs each contact's collider names and tags, stopping at the first contact on this side
        // tagged "Collider".
        foreach (ContactPoint contact in collision.contacts)
        {
            Debug.Log(contact.thisCollider.name + "     " + contact.thisCollider.tag + "     " + contact.otherCollider.name + "    " + contact.otherCollider.tag);
            if (contact.thisCollider.tag == "Collider")
            {
                isCollideEnter = true;
                break;
            }
        }
    }
    void OnCollisionExit(Collision collision)
    {
        isCollideEnter = false;
        Debug.Log("Exit Stay");
    }
    void OnCollisionStay(Collision collision)
    {
        foreach (ContactPoint contact in collision.contacts)
        {
            // After game over the scan stops early and isTouchingCollider keeps its last value.
            if (GamePlayScript.isGameOver == true)
            {
                break;
            }

                // Because of the break, any matching contact gives true. A list with no match ends
                // with false.
                if (contact.thisCollider.tag=="Collider")
                {
                    isTouchingCollider = true;
                    break;
                }
                else
                {
                    isTouchingCollider = false;
                }
        }
        if(isTouchingCollider==true&&isCollided==false)
        {
            
            GameObject parentObj = GameObject.FindGameObjectWithTag("GamePlay");
            parentObj.SendMessage("SetGameOverWithCrash", 1);
            isCollided = true;
        }
        else if(isTouchingCollider==false)
        {
            isCollided = false;
        }
    }
}
