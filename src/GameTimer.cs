/*
 * Runs a level countdown and draws it as a shrinking bar in OnGUI. Elapsed time is
 * Time.timeSinceLevelLoad minus start minus paused_seconds. Pause and Resume add up paused spans,
 * and Increment and Decrement shift start. SetTimeDuration sets timeDelay and the shrink rate, so
 * the bar and Toggle only make sense after it has run. When Toggle reports that timeDelay seconds
 * have passed, OnGUI sets GamePlayScript.isGameOver and sends SetGameOverWithCrash with a
 * time-over reason to the object tagged GamePlay.
 */
using UnityEngine;

public class GameTimer : MonoBehaviour {
	private bool isStarted = false;
	public bool isPaused = false;
	/// <summary>
	/// Level time the count is measured from; moving it later gives time back, and moving it
	/// earlier takes time away.
	/// </summary>
	private double start = -1;
	private float timeDelay = 0f;
	/// <summary>
	/// Elapsed time at which Toggle last fired; Toggle fires again once timeDelay more seconds have
	/// passed.
	/// </summary>
	private double startTime = -1;
	private double seconds = -1;
	private double start_paused_seconds = -1;
	private double paused_seconds = -1;	
	/// <summary>
	/// Width units lost per second, equal to texture width over duration; e.g. width 200 and 40 s
	/// give 5, so offsetx times timeDelay equals the unscaled texture width.
	/// </summary>
	private float offsetx = 0;

	public Texture2D texture_gameplay_timebar_clock;
	public Texture2D texture_gameplay_timebar;
	public Texture2D texture_gameplay_timerbar_back;
	private Rect timebar_rect;

	void Awake(){
		texture_gameplay_timebar_clock = (Texture2D)Resources.Load("GamePlay/timebar_clock",typeof(Texture2D));
		texture_gameplay_timebar = (Texture2D)Resources.Load("GamePlay/timebar",typeof(Texture2D));
		texture_gameplay_timerbar_back = (Texture2D)Resources.Load("GamePlay/timebar_back",typeof(Texture2D));
		timebar_rect = new Rect(Utils.getX(525),Utils.getY(25),Utils.getX(texture_gameplay_timebar.width),Utils.getY(texture_gameplay_timebar.height) );
	}	

	public void ResetTime(){
		timebar_rect.width = Utils.getX(texture_gameplay_timebar.width);
		start = Time.timeSinceLevelLoad;
	}

	void OnGUI(){ 
		GUI.depth = 2;				
		DrawBackground(520,20,texture_gameplay_timerbar_back,-5f,-5f);  
		DrawTimeBarBackground(525,25,texture_gameplay_timebar,-5f,-5f);
		DrawBackground(445,  00,texture_gameplay_timebar_clock,-10f,-10f);  
		// The isGameOver check sends the game-over message once, even if Toggle fires again later.
		if( Toggle () && !GamePlayScript.isGameOver){
			GamePlayScript.isGameOver = true;			
			GameObject.FindGameObjectWithTag("GamePlay").SendMessage("SetGameOverWithCrash",CrashedType.CrashedWithTimeOver  );
		}
	}

	void DrawBackground(float x,float y, Texture2D texture_, float offsetX, float offsetY){		
		offsetX = texture_.width*(offsetX/100f);
		offsetY = texture_.height*(offsetY/100f);
		GUI.DrawTexture(new Rect(Utils.getX(x),Utils.getY(y),Utils.getX(texture_.width),Utils.getY(texture_.height+offsetY)),texture_);
	}

	void DrawTimeBarBackground(float x,float y,Texture2D texture_, float offsetX, float offsetY){		
		offsetX = Utils.getX(texture_.width)*(offsetX/100f);
		offsetY = Utils.getY(texture_.height)*(offsetY/100f);
		if(!isPaused && !GamePlayScript.isGameOver && isStarted ){
			// Only recomputed while the timer is running, so pausing or game over freezes the bar
			// at its last width.
			timebar_rect.width = Utils.getX(texture_gameplay_timebar.width) - Utils.getX(offsetx)*(float)(Time.timeSinceLevelLoad - start - paused_seconds);
		}
		GUI.DrawTexture(timebar_rect,texture_);		
	}

	public void reset(){			
		ResetTime();
		isStarted = false;
		isPaused = false;		
		start_paused_seconds = 0;
		paused_seconds = 0;
		start = Time.timeSinceLevelLoad;
		startTime = 0;
	}

	public void StartTime(){
		reset();
		startTime = 0;
		start = Time.timeSinceLevelLoad;
		isStarted = true;
	}
	
	public void Pause(){		
		start_paused_seconds = Time.timeSinceLevelLoad;		 
		isPaused = true;
	}
	
	public void Resume(){		 
		isPaused = false;
		paused_seconds += Time.timeSinceLevelLoad - start_paused_seconds;				
	}
	
	public void SetTimeDuration(float t){		
		timeDelay = t;
		offsetx = (texture_gameplay_timebar.width/timeDelay);	
	}
	
	/// <summary>
	/// Example: at level time 30 with start 10, Increment(25) puts start at 35, which is past now,
	/// so the timer restarts at zero elapsed but keeps isStarted.
	/// </summary>
	public void Increment(float t){		
		start += t;
		if(start > Time.timeSinceLevelLoad){
			bool started = isStarted;
			reset();
			isStarted = started;
		}
	}
	
	public void Decrement(float t){
		start -= t;
		// Unlike Increment, this reset also clears isStarted.
		if (start < 0) { 
			reset(); 
		}
	}
	
	public int GetElapsedTime(){
		if(!isPaused){
			seconds = Time.timeSinceLevelLoad - start - paused_seconds;
			return (int)seconds;
		}
		// While paused, this returns the value cached by the last unpaused call to this method or
		// to Toggle.
		return (int)seconds;
	}
	
	public bool Toggle() {	
		if(!isPaused){
			seconds =  Time.timeSinceLevelLoad - start - paused_seconds;			
			if (seconds - startTime >= timeDelay) {
				startTime = seconds;
				return true;				
			} else {				
				return false;
			}
		}
		return false;
   }
}
