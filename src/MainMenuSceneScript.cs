/*
 * Sets up the main menu scene. It marks car1 as owned, creates a native exit dialog through a Java
 * plugin on Android, and shows the rate dialog when the rateus preference equals 2. Menu buttons
 * are found by name, and their TouchDown_Click_Event is wired to handlers that play a click sound
 * and then load a scene, open a store page or an email form, or show an offer wall. Intro
 * animations scale the buttons in with staggered delays. The public static disableButtons flag is
 * true while the rate dialog is open, and both rate handlers clear it.
 */
using UnityEngine;
using System.Collections;

public class MainMenuSceneScript : MonoBehaviour {
	private RateUsDialog rateusDialog;
	public Texture2D background_mainMenu;
	public Texture2D mainMenu_logo;
	public GUISkin skin_mainmenu_music;
	public GUISkin skin_mainmenu_sound;
    public GUISkin skin_mainmenu_play;
    public GUISkin skin_mainmenu_coinshop;
	public GUISkin skin_mainmenu_help;
	public GUISkin skin_mainmenu_more;
	public GUISkin skin_mainmenu_topapps;
	public GUISkin skin_mainmenu_feedback;
	public AudioClip sound_touch;
	private  AndroidJavaClass exitClass;
	private  AndroidJavaObject exitClassObject;
	private bool trig;
    public Texture2D light1;
    public static bool disableButtons = false;
    float time;
	private GameObject PlayButton, FeedbackButton, MoreButton, TopappsButton;
	void OnApplicationQuit()
	{
	}
	/// <summary>
	/// Raises the levels key to 20, which level selection reads as the unlocked count, marks cars 1
	/// to 4 as owned, and saves at once.
	/// </summary>
	void UnlockAll()
	{
		PlayerPrefs.SetInt ("levels", 20);
		for(int i=1;i<=4;i++)
		{
			PlayerPrefs.SetInt("car"+i.ToString(),1);	
		}
		PlayerPrefs.SetInt("unlock_all",1);		
		PlayerPrefs.Save();
	}
	
	void Start() {		
		PlayerPrefs.SetInt("car1",1);		
		// exitClassObject is only created here on Android, and Update calls it under the same
		// platform check.
		if (Application.platform == RuntimePlatform.Android) {
			exitClass = new  AndroidJavaClass("com.unity.exitdialog.MainActivity");
			exitClassObject = exitClass.CallStatic<AndroidJavaObject>("instance");
			exitClassObject.Call ("CreateExitDialog");
		}
		disableButtons = false;
		Screen.orientation = ScreenOrientation.LandscapeLeft;
		rateusDialog = null;

        if (PlayerPrefs.GetInt("rateus", 0) == 2)
        {            
            // Setting the key back to 0 before showing the dialog keeps it from appearing on the
            // next visit unless the key is set to 2 again.
            PlayerPrefs.SetInt("rateus",0);  // set rateus to 0
            rateusDialog = new RateUsDialog();            
            rateusDialog.RateUs_Button_Later_OnClick += new RateUsDialog.OnClickEvent(RateUs_Button_Later_OnClick);
            rateusDialog.RateUs_Button_Sure_OnClick += new RateUsDialog.OnClickEvent(RateUs_Button_Sure_OnClick);
            rateusDialog.Show();
            time = Time.time;
            disableButtons = true;
        }
       
		// Button art follows the saved music and sound flags, which default to 1 when the keys are
		// absent.
		if(PlayerPrefs.GetInt("music",1)==1) {			
			skin_mainmenu_music.button.normal.background = (Texture2D)Resources.Load(" MainMenu/sound1",typeof(Texture2D));
		    skin_mainmenu_music.button.active.background = (Texture2D)Resources.Load(" MainMenu/sound1",typeof(Texture2D));
		} else {			
			skin_mainmenu_music.button.normal.background = (Texture2D)Resources.Load("Score Board/score_sound1",typeof(Texture2D));
			skin_mainmenu_music.button.active.background = (Texture2D)Resources.Load("Score Board/score_sound1",typeof(Texture2D));
		}	
		
		if(PlayerPrefs.GetInt("sound",1)==1) {		
		    skin_mainmenu_sound.button.normal.background = (Texture2D)Resources.Load("Score Board/score_sound1",typeof(Texture2D));
		    skin_mainmenu_sound.button.active.background = (Texture2D)Resources.Load("Score Board/score_sound1",typeof(Texture2D));
		} else {			
			skin_mainmenu_sound.button.normal.background = (Texture2D)Resources.Load(" MainMenu/sound1",typeof(Texture2D));
			skin_mainmenu_sound.button.active.background = (Texture2D)Resources.Load(" MainMenu/sound1",typeof(Texture2D));
		}
		PlayerPrefs.SetInt("ads",1);
		PlayerPrefs.Save();
        // Objects with these exact names and Button components must exist; if one is missing,
        // GameObject.Find returns null and this wiring line throws.
        GameObject.Find("PlayButton").GetComponent<Button>().TouchDown_Click_Event += new System.Action(Play_ButtonClick);
        GameObject.Find("FeedbackButton").GetComponent<Button>().TouchDown_Click_Event += new System.Action(Feedback_ButtonClick);
        GameObject.Find("MoreButton").GetComponent<Button>().TouchDown_Click_Event += new System.Action(More_ButtonClick);
        GameObject.Find("StoreButton").GetComponent<Button>().TouchDown_Click_Event += new System.Action(Store_ButtonClick);
        GameObject.Find("TopappsButton").GetComponent<Button>().TouchDown_Click_Event += new System.Action(Topapps_ButtonClick);
		PlayButton = GameObject.Find ("PlayButton");
		FeedbackButton = GameObject.Find ("FeedbackButton");
		MoreButton = GameObject.Find ("MoreButton");
		TopappsButton = GameObject.Find ("TopappsButton");
		// oncomplete names f1 as a string, so renaming f1 stops the looping wobble that begins
		// after this scale-in ends.
		iTween.ScaleTo(PlayButton.transform.gameObject, iTween.Hash("scale",new Vector3(1f,1f,1f), "time", 0.5f, "easetype",iTween.EaseType.easeOutBack, "oncomplete","f1", "oncompletetarget", this.transform.gameObject));
		iTween.PunchRotation(PlayButton.transform.gameObject, iTween.Hash("amount",new Vector3(0,0,40f), "time", 2f));


		iTween.ScaleTo(FeedbackButton.transform.gameObject, iTween.Hash("scale",new Vector3(1f,1f,1f), "delay", 0.7f,"time", 0.5f, "easetype",iTween.EaseType.easeOutBack));
		iTween.ShakeRotation(FeedbackButton.transform.gameObject, iTween.Hash("delay",0.6f, "amount",new Vector3(0,0,1f), "time", 2f, "looptype", iTween.LoopType.pingPong));

		iTween.ScaleTo(MoreButton.transform.gameObject, iTween.Hash("scale",new Vector3(1f,1f,1f),"delay",0.9f, "time", 0.5f, "easetype",iTween.EaseType.easeOutBack));
		iTween.ShakeRotation(MoreButton.transform.gameObject, iTween.Hash("delay",0.7f, "amount",new Vector3(0,0,1f), "time", 2f, "looptype", iTween.LoopType.pingPong));

		AdNetworkID_Android.LoadAdNetworks ();
		AdNetworkID_Android.loadMainMenu ();
	}

	 public void f1()
	{
		// iTween calls this when the play button's scale-in ends; it starts a ping-pong rotation
		// toward 10 degrees that loops.
		iTween.RotateTo(PlayButton.transform.gameObject, iTween.Hash("rotation",new Vector3(0,0,10f),"time",2f, "easetype",iTween.EaseType.easeInOutBounce, "looptype",iTween.LoopType.pingPong));
	}

    void Play_ButtonClick() {
		Play_ButtonClickSound();
		// The 0.5 s wait lets the click sound play before scene 1 replaces this one.
		StartCoroutine (LoadAppDelay (0.5f));
	}
	
	void Feedback_ButtonClick() {		
		Play_ButtonClickSound();
		Play_ButtonClickSound();
        AndroidJavaObject contextObject;
        AndroidJavaClass emailclass = new AndroidJavaClass("com.oas.emailcompose.EmailActivity");
        contextObject = emailclass.CallStatic<AndroidJavaObject>("instance");
        // Passes the subject, package name, version and recipient from AdNetworkID_Android to the
        // native email composer.
        contextObject.Call("sendEmail", AdNetworkID_Android.EMAIL_SUBJECT, AdNetworkID_Android.PACKAGE_NAME, AdNetworkID_Android.EMAIL_VERSION, AdNetworkID_Android.EMAIL_ID);
	}
	
	void More_ButtonClick() {
		Play_ButtonClickSound();
        Application.OpenURL("market://search?q=pub:Example+Publisher");
	}
	
	void Store_ButtonClick() {
		Play_ButtonClickSound();
		Application.LoadLevel(3);
	}
	
	void Topapps_ButtonClick() {
		Play_ButtonClickSound();
		LeadBoltWrapper.LoadOfferWall();
	}
	
	void Update () {
        
		// On Android, Escape shows an interstitial ad and then the native exit dialog.
		if ((Input.GetKeyUp (KeyCode.Escape))) {
			if(Application.platform == RuntimePlatform.Android){
				AdMob.showInterstitial();
					exitClassObject.Call ("ShowExitDialog");
			}  		
		}
	}

	void OnGUI() {
		
		if (rateusDialog != null && rateusDialog.isShown) {
			GUI.enabled = false;
		}		
		
        // GUI.enabled is switched back on before the dialog draws, so the dialog's buttons take
        // input.
        if (rateusDialog != null && rateusDialog.isShown) {
			GUI.enabled = true;
			rateusDialog.OnGUI(); 
		}
	}
	void Play_ButtonClickSound() {		
		audio.PlayOneShot(sound_touch);				
	}


	void RateUs_Button_Sure_OnClick(){        
        // -1 records that the player chose to rate, as distinct from the 0 that stays in place
        // after Later.
        PlayerPrefs.SetInt("rateus", -1);
        PlayerPrefs.Save();
        rateusDialog.Hide();
        Play_ButtonClickSound();
        disableButtons = false;
        Application.OpenURL("market://details?id="+AdNetworkID_Android.PACKAGE_NAME);        
    }

    /// <summary>
    /// Leaves rateus at the 0 set in Start.
    /// </summary>
    void RateUs_Button_Later_OnClick() {
        rateusDialog.Hide();
        Play_ButtonClickSound();
        disableButtons = false;        
    }

	IEnumerator LoadAppDelay(float t){
		yield return new WaitForSeconds(t);
		Application.LoadLevel (1);
	}
}
