/*
 * Runs a car-selection screen for four cars. Start fills static tables of prices and stats, and
 * OnGUI draws the stat bars, prices and buttons each pass. The next and previous buttons swap
 * which car object is active. Unlock flags, balances and the chosen car's stats live in
 * PlayerPrefs under keys such as "car2", "cash" and "steer", and other scenes read the selection
 * from there. Buying goes through UnlockCarDialog, whose callbacks take the prices from the
 * balances or send shortfalls to the cash or coins dialogs. Play loads the saved level at once, or
 * for level 9 and up shows a loading object that the next OnGUI pass acts on.
 */
using UnityEngine;

public class CarSelectionSceneScript : MonoBehaviour {

	
	public GUISkin skin_button_buycash;
	public GUISkin skin_button_buycoins;
	public GUISkin skin_button_next;
	public GUISkin skin_button_prev;
	public GUISkin skin_button_back;
	public GUISkin skin_button_play;
	public GUISkin skin_tapToUnlock;
	
	public Texture2D box_coins;
	public Texture2D box_cash;
	public Texture2D box_specs;
	public Texture2D bar_steering;
	public Texture2D bar_engine;
	public Texture2D bar_steering_back;
	public Texture2D bar_engine_back;
	public Texture2D texture_lockedStrip;
	public Texture2D texture_lock;
	public Texture2D texture_carselect;
	public Texture2D texture_background;
	
	public GameObject[] cars;
	public static int[] cashValues;
	public static int[] coinValues;
	public static int[] carScoreValues;
	public static int[] carSteerValues;
	public static int[] carEngineValues;
	public static int[] steerValues;
	public static int[] engineValues;
	public static int[] isFourWheelDrive;
	
	private int currentIndex, previousIndex;
	private float oldSteerValue, oldEngineValue;
	
	private int totalCoins=0, totalCash=0, dialogIndex=0;
	/// <summary>
	/// Finds the dearest still-locked car the given balances can buy and records its name, prices
	/// and stats under checkCarUnlock_ keys. It scans indices 3 down to 1, so car1 is never
	/// offered. It returns an empty string when nothing qualifies. Example: with cash 80000, coins
	/// 1300 and car4 locked, index 3 fails on 175000 cash, and index 2 passes if car3 is locked,
	/// returning "car3". It reads the static tables, so Start must have run first.
	/// </summary>
	public static string checkCarUnlock(int cash, int coins){
		
		string carName=string.Empty;
		
		
		// Resets the name and price markers so that a search with no match leaves no earlier
		// result under these keys.
		PlayerPrefs.SetString("checkCarUnlock_Name", string.Empty);
		PlayerPrefs.SetInt("checkCarUnlock_Cash", 0);
		PlayerPrefs.SetString("checkCarUnlock_Coins", string.Empty);
		
		for(int i=3;i>0;i--){
			// A car counts as bought only when its "car{n}" key holds 1; a missing key reads as 0,
			// so the car is locked.
			if(PlayerPrefs.GetInt("car"+(i+1),0)==0 && cash>=cashValues[i] && coins>=coinValues[i]){
				carName = "car"+(i+1);
				PlayerPrefs.SetString("checkCarUnlock_Name", carName);
				PlayerPrefs.SetInt("checkCarUnlock_Cash", cashValues[i]);
				PlayerPrefs.SetInt("checkCarUnlock_Coins", coinValues[i]);
				PlayerPrefs.SetInt("checkCarUnlock_car", i+1);
				PlayerPrefs.SetString("checkCarUnlock_selected_car", carName);
				PlayerPrefs.SetInt("checkCarUnlock_steer", steerValues[i]);
				PlayerPrefs.SetInt("checkCarUnlock_engine", engineValues[i]);
				PlayerPrefs.SetInt("checkCarUnlock_carscore", carScoreValues[i]);
				PlayerPrefs.SetInt("checkCarUnlock_fourwheeldrive", isFourWheelDrive[i]);
				break;
			}
		}
		
		
		PlayerPrefs.Save();
		return carName;
	}
	
	// Use this for initialization
	void Start () {
		
		// Dialogs are built first because their events are wired here and OnGUI reads their
		// isShown flags on every pass.
		InitializeDialogs();
		
		Screen.orientation = ScreenOrientation.Landscape;
		oldSteerValue = oldEngineValue = 0;
		
		PlayerPrefs.Save();
		
		
		isCurrentCarLocked=false;
		
		// The timer's elapsed seconds serve as the Lerp factor for the stat bars in OnGUI, and it
		// is reset on each car change.
		time = (Timer)GameObject.Find("Timer").GetComponent("Timer");
		time.Start();
		
		// Only the shown car stays active. Index 0 starts unlocked, which matches its zero prices.
		for(int i=0;i<cars.Length;i++){
			cars[i].SetActive(false);
		}
		cars[0].SetActive(true);
		currentIndex=previousIndex=0;
		
		
		
		// Every table is indexed by currentIndex, so cars must not hold more entries than this
		// count.
		int count = 4;
		
		cashValues = new int[count];
		coinValues = new int[count];
		carScoreValues = new int[count];
		steerValues = new int[count];
		engineValues = new int[count];
		carSteerValues = new int[count];
		carEngineValues = new int[count];
		
		
		
		// Balances are kept in fields here, and UnlockCar_Yes_OnClick changes them and writes them
		// back.
		totalCash = PlayerPrefs.GetInt("cash");
		totalCoins = PlayerPrefs.GetInt("coins");
		
		cashValues[0]=0;
		cashValues[1]=31000;
		cashValues[2]=70000;
		cashValues[3]=175000;
		
		coinValues[0]=0;
		coinValues[1]=0;
		coinValues[2]=1200;
		coinValues[3]=1800;
		
		
		// steerValues and engineValues are passed to gameplay through PlayerPrefs. carSteerValues
		// and carEngineValues below only size the stat bars.
		steerValues[0]=20;
		steerValues[1]=21;
		steerValues[2]=22;
		steerValues[3]=25;
		
		engineValues[0]=20;
		engineValues[1]=12;
		engineValues[2]=15;
		engineValues[3]=25;
		
		carScoreValues[0]=250;
		carScoreValues[1]=500;
		carScoreValues[2]=1000;
		carScoreValues[3]=1500;
		
		// These are percentages of the scaled bar width. With 75 and a scaled width of 200, the
		// filled bar is 150 wide.
		carSteerValues[0]=10;
		carSteerValues[1]=25;
		carSteerValues[2]=75;
		carSteerValues[3]=80;
		
		carEngineValues[0]=10;
		carEngineValues[1]=25;
		carEngineValues[2]=60;
		carEngineValues[3]=90;
		
		isFourWheelDrive = new int[]{1,0,1,1};
		
		skin_button_play.label.fontSize=(int)Utils.getY(22);
		skin_button_play.label.fontStyle=FontStyle.Normal;
		
		enableGUI=true;
		
		// texture_loading2 also works as a signal: once it is active, OnGUI loads the saved level
		// and draws nothing else.
		texture_loading2.SetActive(false);
	}
	
	
	/// <summary>
	/// The OK buttons of the no-coins and not-enough-cash dialogs share one handler, which hides
	/// both dialogs and turns the screen's GUI back on.
	/// </summary>
	void InitializeDialogs(){
		noCoinsDialog = new NoCoinsDialog();
		noCoinsDialog.NoCash_Button_Ok_OnClick += NoCoins_Button_Later_OnClick;
		
		notEnoughCashDialog = new NotEnoughCashDialog();
		notEnoughCashDialog.NoCash_Button_Ok_OnClick += NoCoins_Button_Later_OnClick;
		
		notEnoughCoinsDialog = new NotEnoughCoinsDialog();
		
		unlockCarDialog = new UnlockCarDialog();
		unlockCarDialog.UnlockCar_Yes_OnClick += UnlockCar_Yes_OnClick;
		unlockCarDialog.UnlockCar_No_OnClick += UnlockCar_No_OnClick;
	}
	
	
	void NoCoins_Button_Morecoins_OnClick(){
		Play_ButtonClickSound();
		enableGUI = true;
		texture_loading.SetActive(true);
	}
	
	void NoCoins_Button_Later_OnClick(){
		Play_ButtonClickSound();
		noCoinsDialog.Hide();
		notEnoughCashDialog.Hide();
		enableGUI = true;
	}
	
	/// <summary>
	/// Balances are checked again at confirm time. On success it writes car{n}=1, subtracts both
	/// prices, stores the balances clamped at zero and saves. On a shortfall cash is checked before
	/// coins, so a player short of both sees only the cash dialog. enableGUI stays false on that
	/// path until the dialog's OK handler turns it back on.
	/// </summary>
	void UnlockCar_Yes_OnClick(){
		Play_ButtonClickSound();
		if(totalCash>=cashValues[currentIndex] && totalCoins>=coinValues[currentIndex]){
			PlayerPrefs.SetInt("car"+(currentIndex+1),1);
			isCurrentCarLocked=false;
			unlockCarDialog.Hide();
			enableGUI = true;
			totalCash -= cashValues[currentIndex];
			totalCoins -= coinValues[currentIndex];
			PlayerPrefs.SetInt("cash", totalCash<0?0:totalCash );
			PlayerPrefs.SetInt("coins", totalCoins<0?0:totalCoins );
			
			PlayerPrefs.Save();
			
		} else {
			
			unlockCarDialog.Hide();
			if(totalCash<cashValues[currentIndex]) {
				notEnoughCashDialog.Show();
			}
			else if(totalCoins<coinValues[currentIndex]) {
				noCoinsDialog.Show();
			}
		}
	}
	
	void UnlockCar_No_OnClick(){
		Play_ButtonClickSound();
		unlockCarDialog.Hide();
		enableGUI = true;
	}
	
	Timer time;
	
	// Update is called once per frame
	void Update () {
	    // Escape does the same as the Back button and returns to scene 1.
	    if(Input.GetKeyDown(KeyCode.Escape))
		{
			texture_loading.SetActive(true);
			Application.LoadLevel(1);
		}
	}
	
	
	public GameObject texture_loading;
	public GameObject texture_loading2;
	public AudioClip sound_touch, sound_carselect;
	
	void OnGUI () {
		
		// OnGUI can run several times per frame, so hasNewLevelLoaded makes sure the level load
		// starts only once.
		if(texture_loading2.activeSelf && !hasNewLevelLoaded)
		{
			hasNewLevelLoaded = true;
			Application.LoadLevel(PlayerPrefs.GetInt("level"));
		}
		else if(!texture_loading2.activeSelf)
		{
			
		// While a dialog is up, enableGUI is false and the buttons below are greyed out. Each stat
		// bar then grows from its old width to the current car's width, using elapsed seconds as
		// the Lerp factor. Lerp clamps that factor at 1, so the growth ends after one second.
		GUI.enabled = enableGUI;
		//Steering Speed Bar
		GUI.DrawTexture(new Rect(Utils.getX(20),Utils.getY(315), Utils.getX(bar_steering_back.width), Utils.getY(bar_steering_back.height)), bar_steering_back);
		
		//Engine Speed Bar
		GUI.DrawTexture(new Rect(Utils.getX(20),Utils.getY(365), Utils.getX(bar_engine_back.width), Utils.getY(bar_engine_back.height)), bar_engine_back);
		
		//Steering Speed Bar
		GUI.DrawTexture(new Rect(Utils.getX(23),Utils.getY(317.4f), Mathf.Lerp(oldSteerValue, carSteerValues[currentIndex]*Utils.getX(bar_steering.width)/100, time.GetElapsedSeconds()) , Utils.getY(bar_steering.height)), bar_steering);
		
		//Engine Speed Bar
		GUI.DrawTexture(new Rect(Utils.getX(23),Utils.getY(367.4f), Mathf.Lerp(oldEngineValue, carEngineValues[currentIndex]*Utils.getX(bar_engine.width)/100, time.GetElapsedSeconds()) , Utils.getY(bar_engine.height)), bar_engine);
		
		
		
		if(isCurrentCarLocked){
			GUI.DrawTexture(new Rect(Utils.getX(250),Utils.getY(297), Utils.getX(texture_lockedStrip.width), Utils.getY(texture_lockedStrip.height)),texture_lockedStrip);
			GUI.DrawTexture(new Rect(Utils.getX(430),Utils.getY(250), Utils.getX(texture_lock.width), Utils.getY(texture_lock.height)),texture_lock);
			
			GUI.skin = skin_tapToUnlock;
			// Centres the tap-to-unlock button and then shifts it 50 scaled units to the right.
			if (GUI.Button (new Rect (Screen.width/2-Utils.getX(skin_tapToUnlock.button.normal.background.width)/2+Utils.getX(50), Screen.height-Utils.getY(270), Utils.getX(skin_tapToUnlock.button.normal.background.width), Utils.getY(skin_tapToUnlock.button.normal.background.height)), "")) {
				Play_ButtonClickSound();
				
				enableGUI = false;
				
				unlockCarDialog.Show();
	        }
		}
		
		// The next button is hidden on the last car, so currentIndex never goes past the end of
		// cars.
		if(currentIndex!=cars.Length-1){
			GUI.skin = skin_button_next;
			if (GUI.Button (new Rect (Utils.getX(650), Utils.getY(250), Utils.getX(skin_button_next.button.normal.background.width), Utils.getY(skin_button_next.button.normal.background.height)), "")) {
				Play_ButtonClickSound();
				time.reset();
				// Takes the outgoing car's bar widths before the index changes, so the new bars
				// start from where the old ones ended.
				oldSteerValue = carSteerValues[currentIndex]*Utils.getX(bar_steering.width)/100;
				oldEngineValue = carEngineValues[currentIndex]*Utils.getX(bar_engine.width)/100;
				
				previousIndex=currentIndex;
				currentIndex++;
				cars[currentIndex].SetActive(true);
				cars[previousIndex].SetActive(false);
				
				isCurrentCarLocked=false;
				if(PlayerPrefs.GetInt("car"+(currentIndex+1),0)==0){
					isCurrentCarLocked=true;
				}
	        }
		}
		// Mirrors the next button and is hidden on the first car.
		if(currentIndex!=0){
			GUI.skin = skin_button_prev;
			if (GUI.Button (new Rect (Utils.getX(220), Utils.getY(250), Utils.getX(skin_button_prev.button.normal.background.width), Utils.getY(skin_button_prev.button.normal.background.height)), "")) {
				Play_ButtonClickSound();
				time.reset();
				oldSteerValue = carSteerValues[currentIndex]*Utils.getX(bar_steering.width)/100;
				oldEngineValue = carEngineValues[currentIndex]*Utils.getX(bar_engine.width)/100;
				
				previousIndex=currentIndex;
				currentIndex--;
				cars[currentIndex].SetActive(true);
				cars[previousIndex].SetActive(false);
				
				isCurrentCarLocked=false;
				if(PlayerPrefs.GetInt("car"+(currentIndex+1),0)==0){
					isCurrentCarLocked=true;
				}
	        }
		}
		
		GUI.skin = skin_button_back;
		if (GUI.Button (new Rect (Utils.getX(50), Screen.height-Utils.getY(45), Utils.getX(skin_button_back.button.normal.background.width), Utils.getY(skin_button_back.button.normal.background.height)), "")) {
			Play_ButtonClickSound();
			texture_loading.SetActive(true);
			Application.LoadLevel(1);
        }
		
		GUI.skin = skin_button_play;
		if (GUI.Button (new Rect (Screen.width-Utils.getX(160), Screen.height-Utils.getY(45), Utils.getX(skin_button_play.button.normal.background.width), Utils.getY(skin_button_play.button.normal.background.height)), "")) {
			Play_ButtonClickSound();
			// Pressing Play on a locked car opens the purchase dialog instead of starting.
			if(isCurrentCarLocked){
				enableGUI = false;
				unlockCarDialog.Show();
			
			}
			else {
				// Passes the selection to gameplay through PlayerPrefs: the active car object's
				// name plus its steer, engine, score and drive values.
				PlayerPrefs.SetString("selected_car", cars[currentIndex].name);
				PlayerPrefs.SetInt("steer", steerValues[currentIndex]);
				PlayerPrefs.SetInt("engine", engineValues[currentIndex]);
				PlayerPrefs.SetInt("carscore", carScoreValues[currentIndex]);
				PlayerPrefs.SetInt("fourwheeldrive", isFourWheelDrive[currentIndex]);
				Debug.Log("selected_car" + PlayerPrefs.GetString("selected_car"));
				Debug.Log("steer" + PlayerPrefs.GetInt("steer"));
				Debug.Log("engine" + PlayerPrefs.GetInt("engine"));
				Debug.Log("carscore" + PlayerPrefs.GetInt("carscore"));
				Debug.Log("fourwheeldrive" + PlayerPrefs.GetInt("fourwheeldrive"));
				
				PlayerPrefs.Save();
				
				
				// For level 9 and up, the level is not loaded here. Activating texture_loading2
				// makes the top of the next OnGUI pass load it. Above level 13, the loader's third
				// child also gets a lives message first.
				if(PlayerPrefs.GetInt("level") >= 9) {
					if(PlayerPrefs.GetInt("level") > 13)
					{
						TextMesh lifeText = texture_loading2.transform.GetChild(2).GetComponent<TextMesh>();
						lifeText.text = "Now you have 3 lives";
					}

					texture_loading2.SetActive(true);
				}
				else {
					texture_loading.SetActive(true);
					Application.LoadLevel( PlayerPrefs.GetInt("level"));
				}
			}
        }
		
		
		GUI.skin = skin_button_play;
		// Shows the live coin and cash balances, which change after a purchase.
		GUI.Label(new Rect(Screen.width-Utils.getX(140),Utils.getY(5), Utils.getX(200), Utils.getY(150)), ""+totalCoins+"");
		GUI.Label(new Rect(Screen.width-Utils.getX(140),Utils.getY(45), Utils.getX(200), Utils.getY(150)), ""+totalCash+"");
		
		// Shows the cash and coin prices of the car now on display.
		GUI.Label(new Rect(Utils.getX(80),Utils.getY(155), Utils.getX(200), Utils.getY(150)), " "+cashValues[currentIndex]);
		GUI.Label(new Rect(Utils.getX(80),Utils.getY(220), Utils.getX(200), Utils.getY(150)), " "+coinValues[currentIndex]);
		
		
		
		
		
			
			// At most one dialog is drawn per pass, picked in this order. GUI is turned back on
			// for the later ones so their buttons still respond.
			if(noCoinsDialog.isShown){
				noCoinsDialog.OnGUI();
			}
			else if(notEnoughCashDialog.isShown){
				GUI.enabled = true;
				notEnoughCashDialog.OnGUI();
			}
			else if(notEnoughCoinsDialog.isShown){
				GUI.enabled = true;
				notEnoughCoinsDialog.OnGUI();
			}
			else if(unlockCarDialog.isShown){
				GUI.enabled = true;
				unlockCarDialog.OnGUI();
			}
		}
	}
	
	private NoCoinsDialog noCoinsDialog;
	private NotEnoughCashDialog notEnoughCashDialog;
	private NotEnoughCoinsDialog notEnoughCoinsDialog;
	private UnlockCarDialog unlockCarDialog;
	
	private bool isCurrentCarLocked=false;
	private bool enableGUI=false;
	void Play_ButtonClickSound(){
		audio.PlayOneShot(sound_touch);
	}
	
	/// <summary>
	/// Set once the level load has started, so that later OnGUI passes do not start it again.
	/// </summary>
	private bool hasNewLevelLoaded;
}
