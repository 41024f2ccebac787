/*
 * Clicking this sprite toggles an interior camera, plays a click sound and swaps the button sprite
 * between its starting image and a loaded one. At start, the camera's local position is set by
 * level index. CameraEnableDisable sets the camera state directly and leaves FlagForCameraChange
 * and the sprite unchanged.
 */
using UnityEngine;

public class CameraSwitchScript : MonoBehaviour {
	private bool FlagForCameraChange;
	public GameObject InsideCamera;
	public  Camera UpperCamera;


	public Transform aimSprite;
	
	bool checkCamera;
	public AudioClip clip;
	public Sprite cam1;
	public Sprite cam2;

	public GameObject dashBoard;



	// Use this for initialization
	void Awake () {
		InsideCamera = GameObject.FindWithTag("innerCamera");

	}
	void Start () {
		// Levels up to 7 and levels 11 to 13 share one offset, and levels 17 and up use a slightly
		// higher y. Levels 8 to 10 and 14 to 16 keep the position set in the scene.
		if (Application.loadedLevel <= 7)
		{
			InsideCamera.transform.localPosition = new Vector3(0.0f, 1.01f, 1.49f);
		}
		if (Application.loadedLevel >= 11 && Application.loadedLevel < 14)
		{
			InsideCamera.transform.localPosition = new Vector3(0.0f, 1.01f, 1.49f);
		}
		if (Application.loadedLevel >= 17)
		{
			InsideCamera.transform.localPosition = new Vector3(0.0f, 1.016f, 1.49f);
		}
		// UpperCamera is replaced here by the camera tagged MainCamera, whatever was set in the
		// Inspector.
		UpperCamera = GameObject.FindWithTag("MainCamera").camera;
		InsideCamera.SetActive(false);
		// cam1 always becomes the sprite shown at start, which overrides any Inspector value.
		cam1 = gameObject.GetComponent<SpriteRenderer>().sprite;
		cam2 = Resources.Load<Sprite>("_newgame/cam1");
	}

	// Update is called once per frame
	void Update () {
				if (Input.GetMouseButtonDown (0) && Mybutton.HitChecker (transform.gameObject, UpperCamera)) 
		{
			audio.PlayOneShot(clip);
						// FlagForCameraChange tracks only the state this button set.
						if (FlagForCameraChange != true) 
			{
								FlagForCameraChange = true;
								InsideCamera.SetActive (FlagForCameraChange);
				gameObject.GetComponent<SpriteRenderer>().sprite = cam2;
						} 
			else 
			{
								FlagForCameraChange = false;
								InsideCamera.SetActive (FlagForCameraChange);
				gameObject.GetComponent<SpriteRenderer>().sprite = cam1;
						}
				} 
	}

	public void CameraEnableDisable (bool a) {
		InsideCamera.SetActive(a);
	}
}
