/*
 * Tracks contact made through this body's colliders tagged "Collider". OnCollisionEnter sets
 * isCollideEnter on the first such contact and OnCollisionExit clears it. OnCollisionStay
 * recomputes isColliderContact on each physics step and copies it into isCollided.
 */
using UnityEngine;

public class CollisionDetection : MonoBehaviour {
	
	bool isCollided = false;
	
	bool isCollideEnter=false;
	
	bool isColliderContact = false;
	
	// Use this for initialization
	void Start () {	
	
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	void OnCollisionEnter(Collision collision) {
		int i;
		for(i=0; i<collision.contacts.Length; i++) {

			ContactPoint contact = collision.contacts[i];
			Debug.Log(contact.thisCollider.name + "     " + contact.thisCollider.tag + "     " + contact.otherCollider.name + "    " + contact.otherCollider.tag);
			if (contact.thisCollider.tag == "Collider") {
				isCollideEnter = true;
				break;
			}
		}
	}
	
	void OnCollisionExit(Collision collision) {
		isCollideEnter = false;
		Debug.Log("Exit Stay");
	}
	
	void OnCollisionStay(Collision collision) {
		int i;
		// The flag ends up showing the first tagged contact or, if there is none, the last contact
		// checked. With no contacts, or once the game is over, it keeps its old value.
		for(i=0;i<collision.contacts.Length;i++){
			if(GamePlayScript.isGameOver) break;
			ContactPoint contact = collision.contacts[i];
			if (contact.otherCollider.tag == "Terrain") {
			}
			if (contact.thisCollider.tag == "Collider") {
				isColliderContact = true;
				break;
			}
			else {
				isColliderContact = false;
			}
		}
		if(isColliderContact && isCollided == false) {
			isCollided = true;
		}
		else if(!isColliderContact) isCollided = false;
	}
}
