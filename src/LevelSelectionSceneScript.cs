/*
 * Shows a list of 20 level rows that can be dragged up and down, with a highlight on the chosen
 * row, lock icons on rows past the unlocked count, and a stats panel for unlocked levels. Update
 * turns mouse or first-touch drags into offset_y. On release it folds offset_y into the row
 * positions in py and treats a near-still release over a row as a tap that selects that row. OnGUI
 * draws rows at py plus offset_y and writes those rectangles back into rect_array, which Update
 * uses for hit tests. Progress is read from PlayerPrefs, and Play stores the chosen unlocked level
 * and loads scene 2.
 */
using UnityEngine;
using System.Collections.Generic;

public class LevelSelectionSceneScript : MonoBehaviour {
	public Texture2D background1;
	public Texture2D background2;
	private Texture2D selected;
	private Texture2D texture2;
	public GUISkin skin_button_back;
	public GUISkin skin_button_play;
	public GUISkin font_levelselection;
	private Texture2D selectedLevelbg;
	private Texture2D texture_star;

	private Rect rect1;
	private Rect rect2;
	private Rect rect3;
	private Rect lockRect;
	private Rect selectedLevelbgRect;
	private Rect starRect;

	private float[] py;
	private float y;
	private float x;
	private float offset_y = 0;
	private Vector3 difference;
	private Vector3 startPosition;
	
	private int selectedIndex;
		
	private LevelLockedDialog dialog;
	private int unlockedLevels;
	public AudioClip sound_touch;
	private int totalCash;
	private int totalCoins;
	private int totalLevels = 20;
	List<Texture2D> level_array;
	List<Texture2D> lock_array;
	List<Rect> rect_array;

	
	
	void Start () {
		LeadBoltWrapper.LoadAlert();
		dialog = new LevelLockedDialog();

		Screen.orientation = ScreenOrientation.LandscapeLeft;
		// On a fresh install this stores one unlocked level, so the first row starts unlocked.
		if(PlayerPrefs.GetInt("levels",0)==0) {
			PlayerPrefs.SetInt("levels",1);
		}
		
		totalCash = PlayerPrefs.GetInt("cash");
		totalCoins = PlayerPrefs.GetInt("coins");
		unlockedLevels = PlayerPrefs.GetInt("levels");

		level_array = new List<Texture2D> ();
		rect_array = new List<Rect>();
		lock_array = new List<Texture2D>();

		background1 = (Texture2D)Resources.Load("Level Selection/bg_levelselection_background1",typeof(Texture2D));
		background2 = (Texture2D)Resources.Load("Level Selection/bg_levelselection_background2",typeof(Texture2D));		 
		selected = (Texture2D)Resources.Load("Level Selection/Levels/01",typeof(Texture2D));
		selectedLevelbg = (Texture2D)Resources.Load("Level Selection/Screens/1",typeof(Texture2D));
		texture2 = (Texture2D)Resources.Load("Level Selection/stats",typeof(Texture2D));
		texture_star = (Texture2D)Resources.Load("Level Selection/smallstar",typeof(Texture2D));
		font_levelselection = (GUISkin)Resources.Load("GUISkins/Level Selection/Font_LevelSelection",typeof(GUISkin));
		font_levelselection.label.fontSize = (int)getX(22);						
		
		rect1 = new Rect(0,0,Screen.width,Screen.height);
		rect2 = new Rect(0,0,Utils.getX(background2.width),Utils.getY(background2.height));
		lockRect = new Rect(Utils.getX(200),0,Utils.getX(42f)/1.5f,Utils.getX(51f)/1.5f);
		selectedLevelbgRect = new Rect(Screen.width - Utils.getX(533),Utils.getY(100),Utils.getX(533),Utils.getY(399));
		starRect = new Rect(0,0,getX(texture_star.width)/1.1f,getY(texture_star.height)/1.1f);


		rect3 = new Rect(0,0,getX(274),getY(60));


		for(int i=1;i<=totalLevels;i++) {	
			level_array.Add((Texture2D)Resources.Load("Level Selection/Levels/" + i,typeof(Texture2D)));
		}

		// Adds one lock per locked level: with 3 unlocked, the entries cover levels 4 to 20, and
		// lock_array[i] is drawn over row i + unlockedLevels.
		for(int i=unlockedLevels+1;i<=totalLevels;i++) {			
			lock_array.Add((Texture2D)Resources.Load("lock",typeof(Texture2D)));
		}
		
		py = new float[level_array.Count]; 		
		y = getY(140);
		// Rows start at getY(140) and step by getY(60), so on the 480-high reference the 20 rows
		// span 140 to 1280 and most sit off screen until dragged.
		for(int i=0;i<level_array.Count;i++) {	
			py[i] = y;
			rect_array.Add(new Rect(0, py[i], rect3.width,rect3.height));			
			y += getY(60);
		}		

		selectedIndex = 0;
		x = 0;
		PlayerPrefs.Save();
		skin_button_play.label.fontSize = (int)Utils.getX(20);
	}
	
	
	void Update () {
		if (!dialog.isShown) {
			if (Input.GetMouseButtonDown (0) || isTouchDown ()) {
					startPosition = Input.mousePosition;
			}

			if (Input.GetMouseButton (0) || isTouchMoved ()) {
					// mousePosition y grows upward, so dragging up makes difference.y negative and
					// moves the rows up.
					difference = startPosition - Input.mousePosition;

					// The offset is accepted only while the first row stays at or above getY(145)
					// and the last row at or below getY(370); otherwise offset_y keeps its last
					// accepted value.
					if (difference.y + py [0] <= getY (145) && difference.y + py [py.Length - 1] >= getY (370)) {
							offset_y = difference.y;
					}
			} else if (Input.GetMouseButtonUp (0) || isTouchEnded ()) {

					if (level_array.Count > 0) {
							for (int i = 0; i < level_array.Count; i++) {
									py [i] += offset_y;
									Rect rect_temp = rect_array [i];

									// rect_array is in GUI space with y measured from the top,
									// hence the Screen.height flip. A total move under getY(2)
									// counts as a tap rather than a drag.
									if (rect_temp.Contains (new Vector3 (Input.mousePosition.x, Screen.height - Input.mousePosition.y, Input.mousePosition.z))
											&& Mathf.Abs (difference.y) < getY (2)) {
											selected = (Texture2D)Resources.Load ("Level Selection/Levels/0" + (i + 1).ToString (), typeof(Texture2D));
											selectedLevelbg = (Texture2D)Resources.Load ("Level Selection/Screens/" + (i + 1).ToString (), typeof(Texture2D));
											selectedIndex = i;
											Play_ButtonClickSound ();
									}
							}
					}	

					offset_y = 0;
					startPosition = Vector3.zero;	  
			}
		}
	}

	void OnGUI () {

		if(dialog.isShown){
			// Controls drawn while the lock dialog is up stay inert; GUI.enabled is turned back on
			// just before the dialog draws, so only the dialog takes input.
			GUI.enabled = false;
		}
		
		GUI.DrawTexture(selectedLevelbgRect,selectedLevelbg);
		GUI.DrawTexture(rect1,background1);
		
		for(int i=0;i<level_array.Count;i++) {			
			GUI.DrawTexture(new Rect(x, py[i] + offset_y, rect3.width,rect3.height),level_array[i] );
			rect_array [i] = new Rect (0, py [i] + offset_y, rect_array [i].width, rect_array [i].height);
		}	

		GUI.DrawTexture(rect_array[selectedIndex],selected);

		for(int i=0;i<lock_array.Count;i++) {			
			lockRect.y = rect_array[i+unlockedLevels].y + Utils.getY(10);
			GUI.DrawTexture(lockRect,lock_array[i]);
		}
		
		GUI.DrawTexture(rect2,background2);
		GUI.skin = skin_button_back;
		if (GUI.Button (new Rect (getX(390), Screen.height - getY(50), getX(skin_button_back.button.normal.background.width), getY(skin_button_back.button.normal.background.height) ), string.Empty)) {				
			Play_ButtonClickSound();
			Application.LoadLevel (0);		
		}
		GUI.skin = skin_button_play;
		if(GUI.Button(new Rect(getX(590),Screen.height-getY(50),getX(skin_button_play.button.normal.background.width),getY(skin_button_play.button.normal.background.height)),string.Empty)) {			

			Debug.Log(selectedIndex +"   "+ unlockedLevels);
			Play_ButtonClickSound();
			// Only unlocked rows start play. The stored level is the zero-based index plus 4, so
			// the first row stores 4.
			if(selectedIndex < unlockedLevels){
				PlayerPrefs.SetInt("level",selectedIndex+4);
				PlayerPrefs.Save();
				Application.LoadLevel(2);	
			}else{											
				dialog.Show();
			}
		}

		if(selectedIndex < unlockedLevels){
			GUI.skin = font_levelselection;		
			
			GUI.BeginGroup (new Rect (getX(340), getY(130), getX(texture2.width), getY(texture2.height)));
			GUI.DrawTexture (new Rect (getX(0), getY(0), getX(texture2.width), getY(texture2.height)), texture2);
			GUI.Label (new Rect (getX(180), getY(55), 200, 100), string.Empty+PlayerPrefs.GetInt("time_level"+selectedIndex,0) + " Sec");
			GUI.Label (new Rect (getX(190), getY(85), 200, 100), string.Empty+PlayerPrefs.GetInt("cash_level"+selectedIndex,0));
			
			// Stats keys use the zero-based row index, e.g. level_star0 for the first row, and
			// each star is placed getX(74) to the right of the one before.
			int star = PlayerPrefs.GetInt("level_star"+selectedIndex);
			float sx = getX(74);
			
			for (int i=0; i<star; i++) {	
				starRect.x = sx;
				starRect.y = getY(150);
				GUI.DrawTexture (starRect, texture_star);
				sx += getX(74);
			}
			GUI.EndGroup ();
		}

		GUI.skin = skin_button_play;

		GUI.Label(new Rect(Screen.width - Utils.getX(140),Utils.getY(10),Utils.getX(200), Utils.getY(150) ),totalCoins.ToString() + (char)0 );		
		GUI.Label(new Rect(Screen.width - Utils.getX(140),Utils.getY(50),Utils.getX(200),Utils.getY(150) ),totalCash.ToString()+ (char)0 );

		if(dialog.isShown){		
			GUI.enabled = true;		
			dialog.OnGUI();
		}
		
	}

	
	/// <summary>
	/// Maps an x on the 800-wide reference to screen pixels: 400 on a 1600-wide screen gives
	/// 400/800*100 = 50, then 0.5*1600 = 800.
	/// </summary>
	float getX(float valX) {
		float _X = valX / 800 * 100;		
		return (_X / 100) * Screen.width;
	}
	
	float getY(float valY) {
		float _Y = valY / 480 * 100;		
		return (_Y / 100) * Screen.height;
	}


	/// <summary>
	/// These helpers check only the first touch, so a second finger is ignored.
	/// </summary>
	bool isTouchDown(){						
		if(Input.touchCount>0){
			if(Input.GetTouch(0).phase == TouchPhase.Began){        						
				return true;
			}
		}
		return false;
	}
	
	bool isTouchMoved(){						
		if(Input.touchCount>0){
			if( Input.GetTouch(0).phase == TouchPhase.Moved){				
				return true;
			}
		}
		return false;
	}
	
	bool isTouchEnded(){						
		if(Input.touchCount>0){
			if(Input.GetTouch(0).phase == TouchPhase.Ended){				
				return true;
			}
		}
		return false;
	}

	void Play_ButtonClickSound() {		
		audio.PlayOneShot(sound_touch);				
	}
		
}
