/*
 * Sets up looping menu music from Resources on a new AudioSource, hides every parking spot at
 * start, then reveals them one at a time through ActiveAgain.
 */
using UnityEngine;
using System.Collections;

public class ParkingController : MonoBehaviour {

    public Transform[] parkingArray;
    AudioClip mainMenuClip;
    AudioSource aSource;
    public int counter =0;
	// Use this for initialization
	void Start () {
        mainMenuClip = (AudioClip)Resources.Load("_newsounds/mainmenu");
        aSource = gameObject.AddComponent<AudioSource>();
        aSource.clip = mainMenuClip;
        aSource.rolloffMode = AudioRolloffMode.Linear;
        aSource.loop = true;
        audio.volume = 0.5f;
        aSource.enabled = false;
        
        DeActiveParking();

        aSource.enabled = true;
        audio.Play();
	}
    IEnumerator DelayLoadSound(float t) {
        yield return new WaitForSeconds(t);
        
    }
	// Update is called once per frame
	void Update () {
	    

	
	}

    /// <summary>
    /// Leaves counter unchanged, so later ActiveAgain calls continue from the next index.
    /// </summary>
    public void DeActiveParking() {
        for (int i = 0; i < parkingArray.Length; i++) {
            parkingArray[i].gameObject.SetActive(false);
        }   
    }
    public void ActiveAgain(bool a) {
        // At most the first two entries are ever revealed; counter holds the next index, and
        // passing false changes nothing.
        if (a && counter < 2) {
            parkingArray[counter].gameObject.SetActive(true);
            counter++;
        }
        
    }
}
