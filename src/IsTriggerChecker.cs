/*
 * Turns on this object's BoxCollider after a delay; callers pass true and the delay in seconds to
 * ColliderActivator.
 */
using UnityEngine;
using System.Collections;

public class IsTriggerChecker : MonoBehaviour {
    public GameObject mainCamera;

	// Use this for initialization
	void Start () {
        mainCamera = GameObject.FindWithTag("GamePlay");
	}
	
	// Update is called once per frame
	void Update () {
	    
	}
    /// <summary>
    /// Passing false does nothing, and the collider is never turned off here.
    /// </summary>
    public void ColliderActivator(bool a, float time) {
        if(a) {
            StartCoroutine(ColliderEnabler(time));
        }
        
    }
    IEnumerator ColliderEnabler(float t) {
        yield return new WaitForSeconds(t);
        gameObject.GetComponent<BoxCollider>().enabled = true;
    }

    void OnCollisionEnter(Collision col) {
        if (col.collider.tag == "Cars") {

        }
    }
    
}
