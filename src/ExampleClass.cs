/*
 * Logs ten seeded random values at start, then each frame picks a random point within radius six.
 */
using UnityEngine;
using System.Collections;

public class ExampleClass: MonoBehaviour {
    public Vector2 newPosition;
    private float[] noiseValues;
	
	// Use this for initialization
	void Start () {
        // The fixed seed makes the ten printed values the same on every run.
        Random.seed = 10;
        noiseValues = new float[10];
        for (int x = 0; x < noiseValues.Length; x++) {
            noiseValues[x] = Random.value;
            print(noiseValues[x]);
        }
	}
	
	// Update is called once per frame
	void Update () {
        newPosition = Random.insideUnitCircle * 6;
        Example();
	}

    void Example() {
    }

    /// <summary>
    /// Waits t seconds, sets a random rotation, then starts itself again with half a second, so it
    /// repeats until stopped.
    /// </summary>
    IEnumerator DelayIn(float t) {
        yield return new WaitForSeconds(t);
        transform.rotation = Random.rotation;
        StartCoroutine(DelayIn(0.5f));
    }

}
