/*
 * Spins its object one degree around the y axis every frame.
 */
using UnityEngine;

public class CarRotationScript : MonoBehaviour {
		
	void Start ()
	{
	}
	void Update() { 
		transform.Rotate(0,1,0);
	}


}
