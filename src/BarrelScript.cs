/*
 * Lets a barrel ride on the truck arm. Touching an object tagged "Cars" makes the arm its parent,
 * and pressing Return or calling NullitsParent releases it. Hitting "ground" tells GamePlayScript
 * to end the game with crash code 3.
 */
using UnityEngine;

public class BarrelScript : MonoBehaviour {
	public Transform truck1Aram;
	private bool once = false;
	public bool secondBarrelCheck = false;
	public Transform barrel1;
	public Transform barrel2;
	Vector3 barrel1Loc;

	void Start () {
		if (!truck1Aram){
			// If no arm was assigned, it is looked up by scene path; a missing path makes
			// .transform throw.
			truck1Aram = GameObject.Find ("Cars/truck1/pviotArm").transform;
		}
		if (secondBarrelCheck){
			// This is read only once, so ChangeLocationBarrel sends barrel2 to where barrel1
			// started, not to where it is now.
			barrel1Loc = barrel1.position;
		}
	}

	void Update () {
		if (Input.GetKeyDown ("return")){
			transform.parent = null;
		}
	}

	void OnCollisionEnter (Collision col) {
		// The once flag means a collision attaches the barrel only the first time, while
		// OnTriggerEnter attaches it on every contact.
		if (col.gameObject.tag == "Cars" && !once)
		{
			transform.parent = truck1Aram;
			once = true;
			Debug.Log ("in specific collider");
		}
		if (col.gameObject.tag == "ground"){
			var gamePlayobj = GameObject.FindGameObjectWithTag("GamePlay").transform;
			gamePlayobj.GetComponent<GamePlayScript>().SetGameOverWithCrash(3);
		}

	}

	void OnTriggerEnter (Collider col) {
		if (col.gameObject.tag == "Cars"){
			transform.parent = truck1Aram;
			Debug.Log ("in specific collider");
		}
		Debug.Log (col.gameObject.tag);}

	public void NullitsParent () {
		transform.parent = null;
		Debug.Log ("trying to null its parent");
	}

	public void ChangeLocationBarrel (bool a) {
		if (a){
			barrel2.position = barrel1Loc;
			barrel2.tag = "barrel";
		}
	}

}
