/*
 * Gives lazy access to the scene's Test, draws a yellow gizmo sphere, and logs trigger entries.
 */
using UnityEngine;

public class Test : MonoBehaviour {

    protected static Test instance;

    public static Test Instance
    {
        get
        {
            // The search runs only while nothing is cached; if none exists, an error is logged and
            // null returned, so the next call searches again.
            if (instance == null)
            {
                instance = (Test)FindObjectOfType(typeof(Test));
                if (instance == null)
                {
                    Debug.LogError("An instance of " + typeof(Test) +
                        " is needed in the scene, but there is none.");
                }
            }
            return instance;
        }
    }
    // Use this for initialization
	void Start () {
	
	}
    void OnDrawGizmos() {
        Gizmos.color = Color.yellow;
        Gizmos.DrawSphere(transform.position, 1); 
    }
    void OnTriggerEnter(Collider col) {
        print("<color=red>Name = </color>" + col.collider.name);
    }
}
