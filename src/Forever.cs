/*
 * Keeps one instance alive across scene loads, held in the static instance; later copies destroy
 * themselves in Awake.
 */
using UnityEngine;

public class Forever : MonoBehaviour {
    public string lastLoadedLevel;
	
	 public static Forever instance;
	
	void Awake () 
	{
		if (instance) 
		{
			Destroy(gameObject);
		} 
		else 
		{
			instance = this;
			DontDestroyOnLoad(transform.gameObject);
		}
	}
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {

        // for level select scene
        if (Application.loadedLevelName == "Level Selection Scene") {
            // Pinned here every frame while the level selection scene is loaded.
            transform.position = new Vector3(0, 0, -106.5243f);
        }
        
        // Destroy this if not in the particular levels:  HardCoded Levelindex's
        if (Application.loadedLevel >= 4) {
            // Scenes from index four on are the levels, which the selection screen loads as chosen
            // index plus four.
            Destroy(gameObject);
        }
	}
    
    
}
