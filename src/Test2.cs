/*
 * Defaults newPosition to a random point within radius five; its methods do nothing.
 */
using UnityEngine;

public class Test2 : MonoBehaviour {
    public Vector2 newPosition = Random.insideUnitCircle * 5;
	// Use this for initialization
	void Start () {
        Example();
	}
    void Example() {
        
    }
	// Update is called once per frame
	void Update () {
	}
}
