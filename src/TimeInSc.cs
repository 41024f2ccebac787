/*
 * Records its own and other's start positions, and each frame checks whether other lies behind its
 * forward direction.
 */
using UnityEngine;

public class TimeInSc : MonoBehaviour {

    public Vector3 parkingVec;
    public Vector3 truckVec;
    public Transform other;
	// Use this for initialization
	void Start () {

        parkingVec = transform.position;
        truckVec = other.position;
	}
	
	// Update is called once per frame
	void Update () {
        if (other) {
            Vector3 forward = transform.TransformDirection(Vector3.forward);
            Vector3 toOther = other.position - transform.position;
            // A negative dot product means other is more than 90 degrees from forward.
            if (Vector3.Dot(forward, toOther) < 0) {
            }
        }
	}
    void OnGUI() {
        

    }
}
