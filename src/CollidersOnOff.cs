/*
 * Declares CollidersOnOff, a behaviour whose Start and Update hooks do nothing.
 */
using UnityEngine;

public class CollidersOnOff : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
