/*
 * Holds inspector-set target transforms and an arrow transform; all its hooks are empty.
 */
using UnityEngine;

public class TargetScript : MonoBehaviour {

    public Transform[] target;
    public Transform arrowDirection;
	// Use this for initialization
    void Awake() {
    }
	void Start () {
	}
	// Update is called once per frame
	void Update () {
	    
	}
}
