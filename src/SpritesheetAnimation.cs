/*
 * Draws a life-box texture through OnGUI. After Animate, it blinks between two textures on a
 * spawned Timer that ticks every 0.2 seconds. Each switch to the second texture counts one round,
 * and once the count passes the requested total the first texture is restored and the timer object
 * is destroyed. SetActive(false) stops both the drawing and the blinking.
 */
using UnityEngine;

public class SpritesheetAnimation : MonoBehaviour {
	private Texture2D texture1;
	private Texture2D texture2;
	private Texture2D mainTexture;
	private Timer time;
	private GameObject timeGameObject;
	private int index;
	private int totalAnimationRounds;
	private int currentAnimationRound;
	private bool start;
	private bool isActive = true;
	
	void Start () {
		texture1 = (Texture2D) Resources.Load("GamePlay/life box", typeof(Texture2D));
		texture2 = (Texture2D) Resources.Load("GamePlay/life box2", typeof(Texture2D));
		mainTexture = texture1;
		start = false;
	}

	public void SetActive(bool isActive_)
	{
		isActive = isActive_;
	}

	public bool IsActive()
	{
		return isActive;
	}
	
	public void Animate(int animation_round, GameObject prefab_timer)
	{
		totalAnimationRounds = animation_round;
		// Each call spawns a new timer object, and the earlier one is only destroyed if its own
		// animation finished.
		timeGameObject = (GameObject) Instantiate(prefab_timer, Vector3.zero, Quaternion.identity);
		time = (Timer) timeGameObject.GetComponent("Timer");
		time.SetTimeDuration(.2f);
		index = 0;
		currentAnimationRound = 0;
		start = true;
	}
	
	// Update is called once per frame
	void Update () {
		// After Destroy, Unity makes time compare equal to null, so the blinking stops until
		// Animate runs again.
		if(time != null && isActive)
		{
		if (time.Toggle())
		{
			if (index == 0)
			{
				index = 1;
				mainTexture = texture2;
				currentAnimationRound++;
			}
			else
			{
				index = 0;
				mainTexture = texture1;
			}

			// Example with animation_round 2: the texture goes second, first, second, first, and
			// on the next tick the round count reaches 3, which is above 2, so it snaps back to
			// the first texture and stops.
			if (currentAnimationRound > totalAnimationRounds)
			{
				start = false;
				mainTexture = texture1;
				Destroy(timeGameObject);
			}
		}
		}
	}
	
	void OnGUI(){
		if(isActive){
		GUI.depth = 2;
		GUI.DrawTexture( new Rect ( getX(580), getY(55), getX(101), getY(37) ) , mainTexture);
		}
	}


	/// <summary>
	/// Maps a position from an 800-wide layout to the screen, so 580 becomes 1160 on a
	/// 1600-pixel-wide screen.
	/// </summary>
	float getX (float valX) { //convert pixel to current screen
		float calc = ((valX / 800) * 100);
		return ((calc / 100) * Screen.width);
	}
	
	/// <summary>
	/// Same as getX but for a 480-high layout, so 55 becomes 110 on a 960-pixel-high screen.
	/// </summary>
	float getY (float valY) { // convert pixel to screen based on height
		float calc = ((valY / 480) * 100);
		return ((calc / 100) * Screen.height);
	}
}
