/*
 * Runs one level of a driving game. On scene start it keeps only the truck1 car active, points the
 * follow camera at it, builds timers, dialogs and sounds, and holds play paused while a level-name
 * label slides in. The label tween's completion callbacks f1 and f2 then resume play and start the
 * car and the game timer, so input and timing begin only after that animation chain. While play
 * runs, pause, restart and exit go through confirmation dialogs; after game over they act at once.
 * SetGameOverWithCrash ends a run: it scores it, writes results, stars and unlocks to PlayerPrefs
 * and shows the game-over dialog, whose Next button may offer a car unlock before the next scene
 * loads.
 */
using UnityEngine;
using System.Collections;

public class GamePlayScript : MonoBehaviour
{
    int totalCars = 5;

    // What SetGameOverWithCrash is sent: 3 mission failed by a crash, 2 mission passed.
    public enum GameOverReasons { UnsuccessfulPark = 2, CrashWithTruck = 3 }

    /// <summary>
    /// Created in Start. OnGUI draws it before anything else each frame, and its pause button
    /// raises MainMenu_Button_Pause_OnClick.
    /// </summary>
    public GameGUI gameGUI;

    /// <summary>
    /// The level clock, cloned from prefab_game_timer with a duration of four times the level's
    /// worst time. Its elapsed time drives both scoring and stars.
    /// </summary>
    private GameTimer gameTimer;
    /// <summary>
    /// Template objects holding a Timer or GameTimer component. CreateTimer and CreateGameTimer
    /// clone them, and Start deactivates them only after the clones exist.
    /// </summary>
    private GameObject prefab_timer;
    private GameObject prefab_game_timer;
    private GUISkin skin_font;

    /// <summary>
    /// These flags are static, so they outlive a scene reload, and restart reloads this same scene.
    /// ResetGame clears them in Start so a new run doesn't inherit an earlier game-over or pause.
    /// </summary>
    public static bool isGameOver;
    public static bool isGamePaused;
    public static bool isCrashed;

    private GameObject selectedCar;
    private SmoothFollow smoothFollowScript;
    private ArrayList cars_array;

    /// <summary>
    /// Cash shown in the HUD. UnlockCar_Yes_OnClick also reuses it to hold the balance after a
    /// purchase.
    /// </summary>
    private int totalcash;
    /// <summary>
    /// Coin count reported by CoinScript's Coin_Tick event. On a passing run from level index 5 up,
    /// box rewards need at least one coin.
    /// </summary>
    private int totalcoins;
    private int highscore;
    /// <summary>
    /// Scene build index. The index into the per-level tables is level - 4.
    /// </summary>
    private int level;

    /// <summary>
    /// Set only in f2, once the car and timer start. Until then the pause button and Escape do
    /// nothing.
    /// </summary>
    private bool isGameStarted = false;

    private GamePauseDialog pauseDialog;
    private GameOverDialog gameOverDialog;
    private ConfirmationExitDialog exitDialog;
    private ConfirmationRestartDialog restartDialog;

    private SpritesheetAnimation lifebar;
    /// <summary>
    /// Static life count, starting at 5 and kept across scene reloads. SetGameOverWithCrash uses it
    /// to pick a score bonus.
    /// </summary>
    public static int life = 5;

    private Texture2D bg_transparent;
    public GameObject loading;
    private AudioClip sound_ignition;
    private AudioClip sound_win;
    private AudioClip sound_fail;
    private AudioClip sound_star;
    private AudioClip sound_touch;
    private AudioClip sound_crash;
    private AudioClip sound_coinMixer;
    /// <summary>
    /// Score of the last finished run, computed in SetGameOverWithCrash. It is paid out as formula
    /// * 10 cash.
    /// </summary>
    private int formula;

    /// <summary>
    /// Per-level tables of 20 entries each, indexed by loadedLevel - 4. Valid scenes are therefore
    /// build indices 4 to 23; any other index throws IndexOutOfRangeException.
    /// </summary>
    private int[] Level_BestTime;
    private int[] Level_WorstTime;
    private int[] CoinDelay_Array;
    private Texture2D levelName;

    private GameObject coin;
    private CoinScript coinScript;
    private GameObject label;

    /// <summary>
    /// 0 hides the car unlock panel, 1 shows the unlock offer, and 2 shows the use-it view after a
    /// purchase.
    /// </summary>
    private int showUnlockDialog = 0;
    /// <summary>
    /// While true, OnGUI draws the car hint panel. LoadHintDialog loads its button assets and
    /// pauses play only when this is set.
    /// </summary>
    private bool showHintDialog;
    
    private Texture2D texture_dialog_carUnlock;
    private Texture2D texture_dialog_carHint;
    private Texture2D texture_Bike;
    private Texture2D texture_dialog_sureUnlock;
    private Texture2D texture_dialog_useit;

    private GUISkin button_Ok;
    private GUISkin button_Dismiss;
    private GUISkin button_UnlockIt;
    private GUISkin button_GetIt;
    private GUISkin button_UseIt;
    private GUISkin button_Later;
    private GUISkin skin_font_hint;
    
    /// <summary>
    /// Price and key of the car offered in the unlock panel. loadCarUnlockDialog fills them and
    /// UnlockCar_Yes_OnClick charges them.
    /// </summary>
    private int unlockedCash;
    private int unlockedCoins;
    private string unlockedName;

    /// <summary>
    /// Stays null until loadCarUnlockDialog finds a car to offer, and OnGUI checks for null before
    /// using it.
    /// </summary>
    private UnlockCarDialog unlockCarDialog;

    /// <summary>
    /// Returns the run to its starting state: it clears the static flags, reloads cash from
    /// PlayerPrefs, zeroes coins and resumes the game timer. Start calls it after gameTimer exists
    /// and then pauses again, so this resume holds only until the intro animation pauses play.
    /// </summary>
    private void ResetGame()
    {
        isGameOver = false;
        isGamePaused = false;
        isCrashed = false;
        totalcash = PlayerPrefs.GetInt("cash", 0);
        totalcoins = 0;
        gameTimer.Resume();
       
        isGameStarted = false;
    }
    
    // Use this for initialization
    void Start()
    {
        // stop banner ad of AdMob.
        AdMob.StopAdMob();

        // Scene setup. Scene index 4 is the first level: it loads label texture Names/l1 and uses
        // index 0 in the tables below.
        level = Application.loadedLevel;
        label = GameObject.Find("Label");
        ((GUITexture)label.GetComponent(typeof(GUITexture))).texture = (Texture2D)Resources.Load("Names/l" + (level - 3), typeof(Texture2D));
        Level_BestTime = new int[] { 15, 18, 20, 23, 18, 18, 25, 20, 26, 19, 34, 42, 30, 42, 42, 32, 23, 28, 44, 34 };
        Level_WorstTime = new int[] { 30, 30, 30, 120, 60, 30, 50, 50, 55, 35, 50, 50, 60, 120, 120, 120, 60, 60, 120, 120 };
        CoinDelay_Array = new int[] { 10, 10, 10, 10, 10, 22, 25, 22, 23, 20, 28, 26, 25, 26, 35, 40, 23, 25, 32, 40 };
        levelName = (Texture2D)Resources.Load("Names/l" + (level - 3), typeof(Texture2D));

        //--get car selected from PlayerPrefs
        string car = PlayerPrefs.GetString("selected_car");

        // Landscape mode
        Screen.orientation = ScreenOrientation.LandscapeLeft;

        PlayerPrefs.SetFloat("gametime", 2000.0f);

        // Sounds
        sound_ignition = (AudioClip)Resources.Load("Sounds/car1", typeof(AudioClip));
        sound_win = (AudioClip)Resources.Load("Sounds/win", typeof(AudioClip));
        sound_fail = (AudioClip)Resources.Load("Sounds/fail", typeof(AudioClip));
        sound_star = (AudioClip)Resources.Load("Sounds/star", typeof(AudioClip));
        sound_touch = (AudioClip)Resources.Load("Sounds/click", typeof(AudioClip));
        sound_crash = (AudioClip)Resources.Load("Sounds/crash", typeof(AudioClip));
        sound_coinMixer = (AudioClip)Resources.Load("Sounds/coins_mixdown5", typeof(AudioClip));

        // Choose Selected Car
        foreach(GameObject g in GameObject.FindGameObjectsWithTag("Cars"))
        {
                // trigger setting names must be same.
                if (g.name == "truck1")
                {
                    selectedCar = GameObject.Find("truck1");
                }
                else
                {
                    g.SetActive(false);
                }

        }
        
        // selectedCar comes from the loop above. Without an object named truck1 it is still null
        // here, and this line throws NullReferenceException.
        selectedCar.SetActive(true);
        
        // The follow-camera script sits on this object, and retargeting it makes the camera track
        // the chosen car. The AudioSource added next is what the audio property plays every clip
        // through.
        smoothFollowScript = (SmoothFollow)transform.gameObject.GetComponent("SmoothFollow");
        smoothFollowScript.SetTarget(selectedCar.transform);

        // enable sound
        transform.gameObject.AddComponent(typeof(AudioSource));        

        cars_array = new ArrayList();
        // ResetGame, called further down, overwrites this with the cash key, so the HUD ends up
        // showing cash.
        totalcash = PlayerPrefs.GetInt("score", 0);
        totalcoins = 0;

        // Sets car1 to 1 on every level start.
        PlayerPrefs.SetInt("car1", 1);

        // The timer templates are built here and cloned below. They are deactivated only after the
        // clones exist, because a clone of an inactive object starts inactive.
        prefab_timer = new GameObject("Timer");
        prefab_timer.AddComponent("Timer");

        prefab_game_timer = new GameObject("GameTimer");
        prefab_game_timer.AddComponent("GameTimer");

        // The game timer's duration is four times the worst time: level index 0 has a worst time
        // of 30, giving 120.
        gameTimer = CreateGameTimer(4 * Level_WorstTime[level - 4]);

        coin = GameObject.Find("Coin");
        coinScript = (CoinScript)coin.GetComponent("CoinScript");
        // The coin gets its own Timer, with its delay taken from CoinDelay_Array, and reports
        // collected coins through Coin_Tick.
        coinScript.SetTimer(CreateTimer(CoinDelay_Array[level - 4]));
        coinScript.Coin_Tick += new CoinScript.OnClickEvent(Coin_Tick);

        prefab_game_timer.SetActive(false);
        prefab_timer.SetActive(false);

        // Each dialog's button events are wired to handlers here. The restart and main-menu
        // handlers are shared by the pause and game-over dialogs and branch on isGameOver.
        gameGUI = new GameGUI();
        gameGUI.MainMenu_Button_Pause_OnClick += new GameGUI.OnClickEvent(MainMenu_Button_Pause_OnClick);

        gameOverDialog = new GameOverDialog();
        gameOverDialog.Button_Restart_OnClick += new GameOverDialog.OnClickEvent(Button_Restart_OnClick);
        gameOverDialog.Button_MainMenu_OnClick += new GameOverDialog.OnClickEvent(Button_MainMenu_OnClick);
        gameOverDialog.Button_Next_OnClick += new GameOverDialog.OnClickEvent(Button_Next_OnClick);
        gameOverDialog.Audio_Star += new GameOverDialog.OnClickEvent(Audio_Star);
        

        pauseDialog = new GamePauseDialog();
        pauseDialog.Button_Restart_OnClick += new GamePauseDialog.OnClickEvent(Button_Restart_OnClick);
        pauseDialog.Button_Resume_OnClick += new GamePauseDialog.OnClickEvent(Button_Resume_OnClick);
        pauseDialog.Button_MainMenu_OnClick += new GamePauseDialog.OnClickEvent(Button_MainMenu_OnClick);

        exitDialog = new ConfirmationExitDialog();
        exitDialog.Exit_Button_Yes_OnClick += new ConfirmationExitDialog.OnClickEvent(Exit_Button_Yes_OnClick);
        exitDialog.Exit_Button_No_OnClick += new ConfirmationExitDialog.OnClickEvent(Exit_Button_No_OnClick);

        restartDialog = new ConfirmationRestartDialog();
        restartDialog.Restart_Button_Yes_OnClick += new ConfirmationRestartDialog.OnClickEvent(Restart_Button_Yes_OnClick);
        restartDialog.Restart_Button_No_OnClick += new ConfirmationRestartDialog.OnClickEvent(Restart_Button_No_OnClick);

        // The life bar is added and then hidden. OnGUI draws the life count only while it is
        // active.
        transform.gameObject.AddComponent("SpritesheetAnimation");
        lifebar = (SpritesheetAnimation)transform.gameObject.GetComponent("SpritesheetAnimation");
        lifebar.SetActive(false);

        bg_transparent = (Texture2D)Resources.Load("bg_transparent", typeof(Texture2D));
        skin_font = (GUISkin)Resources.Load("GUISkins/Game Play/Button_Menu", typeof(GUISkin));

        ResetGame();
        
        transform.tag = "GamePlay";
        

        // Slides the level-name label in. The tween's completion calls f1 by name on this object,
        // which resumes play and queues the next tween.
        iTween.MoveTo(label, iTween.Hash(
                        "x", Utils.getX(0.2f),
                        "easetype", "easeInOutBack",
                        "loopType", "none",
                       "oncomplete", "f1",
                       "oncompletetarget", this.gameObject));
        // The HUD font size scales with screen height through Utils.getY.
        skin_font.label.fontSize = (int)Utils.getY(20);
        //-- in screen detection 
        float dist = loading.transform.localPosition.x*480/800*Screen.width/Screen.height;
        // Rescales the loading indicator's x for the screen's aspect ratio by a factor of 480/800
        // times width/height. For example, 1280x720 gives 0.6 × 1.78 ≈ 1.07.
        loading.transform.localPosition = new Vector3(dist, loading.transform.localPosition.y, loading.transform.localPosition.z);
      
        // Freezes the car and timer during the intro. It must come after ResetGame, which has just
        // resumed the timer.
        PauseGame();

        // Puts the label at x = 0.2 and starts another slide-in tween with the same f1 completion.
        float x2 = 0.2f;
        label.transform.localPosition = new Vector3(x2, label.transform.localPosition.y, label.transform.localPosition.z);
        iTween.MoveTo(label, iTween.Hash(
                        "x", Utils.getX(x2),
                        "easetype", "easeInOutBack",
                        "loopType", "none",                        
                       "oncomplete", "f1",
                       "oncompletetarget", this.gameObject));


    }

    /// <summary>
    /// Completion callback of the slide-in tween, which iTween calls by name. It plays the ignition
    /// sound and resumes the timer and car. After a 2 second delay it then slides the label off to
    /// Utils.getX(2), and that tween's completion calls f2.
    /// </summary>
    public void f1()
    {
        iTween.MoveTo(label, iTween.Hash(
                        "x", Utils.getX(2),
                        "easetype", "easeInOutBack",
                        "delay", 2.0f,
                       "oncomplete", "f2",
                       "oncompletetarget", this.gameObject));
        audio.PlayOneShot(sound_ignition);
        ResumeGame();

    }

    /// <summary>
    /// Last step of the intro chain. It tells the car controller the game has started, starts the
    /// game timer counting, and sets isGameStarted so pausing becomes possible.
    /// </summary>
    void f2()
    {
        selectedCar.GetComponent("CarController").SendMessage("isGameStarted", true);
        //--Timer enabled 
        gameTimer.StartTime();
          
          isGameStarted = true ;
    }
   
    /// <summary>
    /// Handler for CoinScript's Coin_Tick event. It stores the reported total rather than adding to
    /// it.
    /// </summary>
    void Coin_Tick(int coins)
    {
        totalcoins = coins;
    }

    /// <summary>
    /// Raised by the game-over dialog through its Audio_Star event, and plays the star sound.
    /// </summary>
    void Audio_Star()
    {
        audio.PlayOneShot(sound_star);
        
    }

    /// <summary>
    /// Returns true in every case, so the crash branch of SetGameOverWithCrash runs in full
    /// whenever it is reached.
    /// </summary>
    bool DecreaseLife()
    {
        return true;
    }

    /// <summary>
    /// Next button on the game-over dialog. It shows the loading indicator, then
    /// loadCarUnlockDialog either offers a car or loads the next scene.
    /// </summary>
    void Button_Next_OnClick()
    {
        loading.SetActive(true);
        Play_ButtonClickSound();
        gameOverDialog.Hide();

        loadCarUnlockDialog();
    }

    /// <summary>
    /// After game over, it restarts at once: it pauses the timer, lifts the car's pause and reloads
    /// the current scene. During play it swaps the pause dialog for the restart confirmation
    /// instead.
    /// </summary>
    void Button_Restart_OnClick()
    {
        
        Play_ButtonClickSound();       
        if (isGameOver)
        {           
            loading.SetActive(true);   
            gameOverDialog.Hide();
            
            gameTimer.Pause();
            StopGameObjects(false);
            Application.LoadLevel(Application.loadedLevel);
        }
        else
        {
            restartDialog.Show();
            pauseDialog.Hide();
        }
    }

    /// <summary>
    /// A confirmed restart reloads the current scene. The static flags are cleared again when Start
    /// calls ResetGame.
    /// </summary>
    void Restart_Button_Yes_OnClick()
    {
        loading.SetActive(true);
        Play_ButtonClickSound();
        Application.LoadLevel(Application.loadedLevel);
    }

    /// <summary>
    /// Cancelling restart brings the pause dialog back, so play stays paused.
    /// </summary>
    void Restart_Button_No_OnClick()
    {
        Play_ButtonClickSound();
        restartDialog.Hide();
        pauseDialog.Show();
    }

    /// <summary>
    /// After game over, it goes straight to scene 0 after counting the exit in rateus and setting
    /// the ad flags. During play it asks for confirmation first.
    /// </summary>
    void Button_MainMenu_OnClick()
    {
        Play_ButtonClickSound();
  
        if (isGameOver)
        {
            loading.SetActive(true);
            // A value of -1 is left untouched. Any other value counts one more exit, so 2 becomes
            // 3.
            if (PlayerPrefs.GetInt("rateus", 0) != -1) PlayerPrefs.SetInt("rateus", PlayerPrefs.GetInt("rateus", 0) + 1);
            PlayerPrefs.SetInt("show_heyzap", 1);
            PlayerPrefs.SetInt("ad_flag", 2);
            PlayerPrefs.Save();
            // getting menu
            Application.LoadLevel(0);
        }
        else
        {
            
            exitDialog.Show();
            pauseDialog.Hide();
        }
       
    }

    /// <summary>
    /// Closes the pause dialog, clears the static pause flag and restarts the timer and car.
    /// </summary>
    void Button_Resume_OnClick()
    { 
        Play_ButtonClickSound();
        pauseDialog.Hide();
        isGamePaused = false;

        ResumeGame();
    }

    /// <summary>
    /// Used by both the HUD pause button and the Escape key. It is ignored until f2 sets
    /// isGameStarted, so the intro can't be paused. On an Android device outside the editor it also
    /// shows an interstitial ad.
    /// </summary>
    void MainMenu_Button_Pause_OnClick()
    { 
        if (isGameStarted)
    {
        Play_ButtonClickSound();
        pauseDialog.Show();
        isGamePaused = true;
         
        PauseGame();

        if (Application.platform == RuntimePlatform.Android && !Application.isEditor) 
        {
            HZInterstitialAd.show("default");
        }
        
    }
    }

    /// <summary>
    /// Confirmed exit from the pause flow. It counts the exit in rateus unless that is -1, sets
    /// ad_flag to 2, saves, and loads scene 0.
    /// </summary>
    void Exit_Button_Yes_OnClick()
    {
        loading.SetActive(true);
        Play_ButtonClickSound();
        
        if (PlayerPrefs.GetInt("rateus", 0) != -1) PlayerPrefs.SetInt("rateus", PlayerPrefs.GetInt("rateus", 0) + 1);
        PlayerPrefs.SetInt("ad_flag", 2);
        PlayerPrefs.Save();
        

                // getting menu
            Application.LoadLevel(0);
         
                
      }

    /// <summary>
    /// Declining exit returns to the pause dialog.
    /// </summary>
    void Exit_Button_No_OnClick()
    {
        Play_ButtonClickSound();
        exitDialog.Hide();
        pauseDialog.Show();

    }

    /// <summary>
    /// Pause and resume change the game timer and the car together, so the clock and the car's
    /// motion stay in step.
    /// </summary>
    void PauseGame()
    {
        gameTimer.Pause();
        StopGameObjects(true);
    }

    void ResumeGame()
    {
        gameTimer.Resume();
        StopGameObjects(false);
    }

    /// <summary>
    /// Sends Pause(stop) to the car's Rotation and CarController components. GetComponent by name
    /// returns null for a missing component, so the car needs both or this throws.
    /// </summary>
    void StopGameObjects(bool stop)
    {        
        selectedCar.GetComponent("Rotation").SendMessage("Pause", stop);
        selectedCar.GetComponent("CarController").SendMessage("Pause", stop);
    }


    void RateUs_Button_Sure_OnClick()
    {
        Play_ButtonClickSound();
        
    }

    void Button_Continue_OnClick()
    {
        Play_ButtonClickSound();
        
    }

    /// <summary>
    /// Ends a run: val 3 is a crash, 2 a passed level and 1 a failed run without a crash. For any
    /// other value it only records the time, vibrates and saves. For the three handled cases it
    /// stops the car, writes results to PlayerPrefs, shows the game-over dialog with a star count,
    /// plays a sound, and may show an interstitial on Android.
    /// </summary>
    public void SetGameOverWithCrash(int val)
    {
        //-- elapsed game time
        int g_timer = gameTimer.GetElapsedTime();

        // Elapsed time is split into minutes and seconds: 125 gives "125 sec", mm 2 and ss 5.
        PlayerPrefs.SetString("time", g_timer + " sec");
        PlayerPrefs.SetInt("mm", g_timer / 60);
        PlayerPrefs.SetInt("ss", g_timer % 60);

        // Vibrates on every outcome, not only on crashes.
        Handheld.Vibrate();
       
          //-- formula = level * 100 + ((WorstTimer - current_time)/60) * 100 + bonus ; 

        int level_cost = (Application.loadedLevel - 3) * 100;
        // Example for scene 6 (index 2, worst time 30) finishing at 90 with carscore 50:
        // level_cost is 300 and time_cost is (30 - 90) / 60 × 100 = -100, so formula is 250.
        // time_cost turns negative once elapsed time passes the unscaled worst time.
        float time_cost = ((Level_WorstTime[Application.loadedLevel - 4] - g_timer) / 60.0f) * 100.0f;
        int carscore_cost = PlayerPrefs.GetInt("carscore");

        // Indexed by life - 1 and used only from level index 5 up. With life at 5 the bonus is
        // 100; with life at 1 it is 25.
        int[] bonus_cost = { 25, 50, 100, 100, 100, 100 };
              
        // Level indices 0 to 4 get no bonus. Later levels add bonus_cost, falling back to its
        // first entry when life is 0 or less.
        if (Application.loadedLevel - 4 <= 4)
                formula = level_cost + (int)time_cost + carscore_cost + 0;
        else if (life > 0)
                formula = level_cost + (int)time_cost + bonus_cost[life-1] + (carscore_cost);
        else
                formula = level_cost + (int)time_cost + bonus_cost[0] + carscore_cost;

        //-- for internitial ads. 
        bool ad_flag = false ;

        // Crash case: it stops the car's sounds and motion, marks the run crashed and over, shows
        // the dialog with 0 stars and records 0 cash for this level.
        if (val == 3)//--crash case
        {
            audio.PlayOneShot(sound_crash);
            if (DecreaseLife())
            {
                selectedCar.GetComponent("CarController").SendMessage("stopAllSounds");
                StopGameObjects(true);
                isCrashed = true;
                isGameOver = true;
                gameOverDialog.Show(val, 0);
                audio.PlayOneShot(sound_fail);

                PlayerPrefs.SetInt("cash_level" + (Application.loadedLevel - 4), 0);
                PlayerPrefs.Save();

                // RATE US used for ads
                 ad_flag = true ;
                       
            }
            
            
        }
        else if (val == 2)
        {
 
            StopGameObjects(true);
            // Passing adds ten times formula to saved cash, so the example score of 250 adds 2500.
            PlayerPrefs.SetInt("cash", PlayerPrefs.GetInt("cash") + formula * 10);

            //-- unlock next level
            if (PlayerPrefs.GetInt("levels", 1) <= Application.loadedLevel - 3)
            {
                // Unlocks the next level. Scene 6 is level 3, so a stored levels value of 3 or
                // less becomes 4, while a higher value is kept.
                PlayerPrefs.SetInt("levels", Application.loadedLevel - 3 + 1);
            }
                    
            // Records this run's cash for the level, replacing any earlier value.
            PlayerPrefs.SetInt("cash_level" + (Application.loadedLevel - 4), formula * 10);           
            PlayerPrefs.Save();            
            isGameOver = true;
            isCrashed = false;
            
            // finalize time constraint formula and set Stars.
            int  BEST_LEVEL_TIME = 4 * Level_BestTime[level - 4];
            // Star thresholds use the same four-times scaling as the game timer. For index 2, best
            // is 80 and worst is 120, so the 2-star cutoff is 80 + (120 - 80) / 2 = 100. That
            // gives 3 stars at 80 or less, 2 stars from 81 to 100 and 1 star above 100.
            int  WORST_LEVEL_TIME = 4 * Level_WorstTime[level - 4];  

            // The first completion stores its time. Later completions replace it only when faster,
            // so time_level holds the best time.
            if (PlayerPrefs.GetInt("time_level" + (Application.loadedLevel - 4), -1) == -1)
            {
                PlayerPrefs.SetInt("time_level" + (Application.loadedLevel - 4), g_timer);
                PlayerPrefs.Save();
            }


            if (g_timer < PlayerPrefs.GetInt("time_level" + (Application.loadedLevel - 4), 0))
            {
                PlayerPrefs.SetInt("time_level" + (Application.loadedLevel - 4), g_timer);
                PlayerPrefs.Save();
            }
            
            // Each star tier shows the dialog with that star count. From index 5 up, it also
            // raises box_level to the tier and adds the tier's coins, but only if the stored tier
            // is lower and at least one coin was collected. The full tier amount is added each
            // time, so moving from 2 to 3 stars adds another 300 coins.
            if (g_timer <= BEST_LEVEL_TIME)
                {

                    gameOverDialog.Show(val, 3);

                    if (level - 4 >= 5)
                    {
                        if (PlayerPrefs.GetInt("box_level" + (Application.loadedLevel - 4), 0) < 3 && totalcoins >= 1)
                        {
                            PlayerPrefs.SetInt("box_level" + (Application.loadedLevel - 4), 3);
                            PlayerPrefs.SetInt("coins_level" + (Application.loadedLevel - 4), 300);

                            PlayerPrefs.SetInt("coins", PlayerPrefs.GetInt("coins") + 300);
                        }
                    }

                    // The stored star count only rises, so a saved 3 stays 3.
                    if (PlayerPrefs.GetInt("level_star" + (Application.loadedLevel - 4), 0) < 3)
                        {
                            PlayerPrefs.SetInt("level_star" + (Application.loadedLevel - 4), 3);
                        }
                    
                }
                else if (g_timer <= BEST_LEVEL_TIME + (WORST_LEVEL_TIME - BEST_LEVEL_TIME) / 2)                
                {                    
                    gameOverDialog.Show(val, 2);

                    if (level - 4 >= 5)
                    {
                        if (PlayerPrefs.GetInt("box_level" + (Application.loadedLevel - 4), 0) < 2 && totalcoins >= 1)
                        {
                            PlayerPrefs.SetInt("box_level" + (Application.loadedLevel - 4), 2);
                            PlayerPrefs.SetInt("coins_level" + (Application.loadedLevel - 4), 200);

                            PlayerPrefs.SetInt("coins", PlayerPrefs.GetInt("coins") + 200);
                        }
                    }

                    if (PlayerPrefs.GetInt("level_star" + (Application.loadedLevel - 4), 0) < 2)
                    {
                        PlayerPrefs.SetInt("level_star" + (Application.loadedLevel - 4), 2);
                    }

                }
                else if (g_timer > BEST_LEVEL_TIME + (WORST_LEVEL_TIME - BEST_LEVEL_TIME) / 2)
                {                   
                    // Slowest tier: the dialog shows 1 star and the box reward is 100 coins.
                    gameOverDialog.Show(val, 1);

                    if (level - 4 >= 5)
                    {
                        if (PlayerPrefs.GetInt("box_level" + (Application.loadedLevel - 4), 0) < 1 && totalcoins >= 1)
                        {
                            PlayerPrefs.SetInt("box_level" + (Application.loadedLevel - 4), 1);
                            PlayerPrefs.SetInt("coins_level" + (Application.loadedLevel - 4), 100);

                            PlayerPrefs.SetInt("coins", PlayerPrefs.GetInt("coins") + 100);
                        }
                    }

                    if (PlayerPrefs.GetInt("level_star" + (Application.loadedLevel - 4), 0) < 2)
                    {
                        PlayerPrefs.SetInt("level_star" + (Application.loadedLevel - 4), 1);
                    }

                }


            // Silences the car once the dialog is up, and the win sound plays last.
            selectedCar.GetComponent("CarController").SendMessage("stopAllSounds");
            PlayerPrefs.Save();

            // RATE US used for ads
            ad_flag = true;

            audio.PlayOneShot(sound_win);
            
            
        }
        else if (val == 1) //more than incomplete time constraint   
        {
            // Failure without a crash: it zeroes this level's cash, marks the game over, stops the
            // car and shows the dialog with 0 stars.
            PlayerPrefs.SetInt("cash_level" + (Application.loadedLevel - 4), 0);
            isGameOver = true;
            isCrashed = false;            
            PlayerPrefs.Save();
            audio.PlayOneShot(sound_fail);
            //-- fix bug when restart game , timer game does not start.
            StopGameObjects(true);
            gameOverDialog.Show(val, 0);
            selectedCar.GetComponent("CarController").SendMessage("stopAllSounds");
            // RATE US used for ads
            ad_flag = true;

        }

        // All three handled cases set ad_flag, but the interstitial runs only when the platform
        // reports Android.
        if (ad_flag && Application.platform == RuntimePlatform.Android)
        {
            ChartboostSDK.CBExternal.showInterstitial(ChartboostSDK.CBLocation.Default);
            Debug.Log("*** Chartboost Interstitial() Called  ");
        }

        PlayerPrefs.Save();
    } // end of Method SetGameOverWithCrash.


    /// <summary>
    /// Ticks the game-over dialog's own Update while it is shown. During play it maps Escape to the
    /// pause button; after game over, Escape is ignored.
    /// </summary>
    void Update()
    {
        if (gameOverDialog.isShown)
        {
            gameOverDialog.Update();
        }

        //--Escape Button. 
        if (!isGameOver && (Input.GetKeyDown(KeyCode.Escape)))
        {
            MainMenu_Button_Pause_OnClick();
            
        }
    }
    


    /// <summary>
    /// Clones the Timer template and sets its duration. The template must still be active when this
    /// is called, as it is in Start.
    /// </summary>
    private Timer CreateTimer(int delay_)
    {
        GameObject t = (GameObject)Object.Instantiate(prefab_timer, Vector3.zero, Quaternion.identity);
        Timer t_Timer = (Timer)t.GetComponent("Timer");
        t_Timer.SetTimeDuration(delay_);
        return t_Timer;
    }

    /// <summary>
    /// Same cloning as CreateTimer, but for the GameTimer template used as the level clock.
    /// </summary>
    private GameTimer CreateGameTimer(int delay_)
    {
        GameObject temp = (GameObject)Object.Instantiate(prefab_game_timer, Vector3.zero, Quaternion.identity);
        GameTimer t_Timer = (GameTimer)temp.GetComponent("GameTimer");
        t_Timer.SetTimeDuration(delay_);
        return t_Timer;
    }

    /// <summary>
    /// Draws the HUD cash, then the life count while the life bar is active, then each shown dialog
    /// over a full-screen translucent backdrop. The dialogs are drawn in a fixed order, so a later
    /// one paints over earlier ones when several are shown.
    /// </summary>
    void OnGUI()
    {
        gameGUI.OnGUI();
        GUI.skin = skin_font;
        GUI.Label(new Rect(Utils.getX(70), Utils.getY(57), 200, 100), string.Empty + totalcash);

        if (lifebar.IsActive())
        {
           
            GUI.Label(new Rect(Utils.getX(630), Utils.getY(57), 200, 100), "x " + life);
        }
    
        
        GUI.depth = 1;


        if (gameOverDialog.isShown)
        {
            GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), bg_transparent);
            gameOverDialog.OnGUI();
        }

        if (pauseDialog.isShown)
        {
            GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), bg_transparent);
            pauseDialog.OnGUI();
        }

        if (exitDialog.isShown)
        {
            GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), bg_transparent);
            exitDialog.OnGUI();
        }

        if (restartDialog.isShown)
        {
            GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), bg_transparent);
            restartDialog.OnGUI();
        }

        // The custom unlock panel is drawn only while UnlockCarDialog itself isn't shown. Once its
        // Yes or No handler hides it, the panel returns, with showUnlockDialog choosing which
        // view.
        if (unlockCarDialog != null)
        {
            if (unlockCarDialog.isShown)
            {
                unlockCarDialog.OnGUI();
            }
            else if (showUnlockDialog > 0)
            {
                GUI_CarUnlock();
            }

        }

        if (showHintDialog)
        {
            GUI_CarHint();
        }
    }

    /// <summary>
    /// Prepares the car hint panel. It always loads the hint font, sized by screen width. Only when
    /// showHintDialog is set does it load the button skins and dialog texture, pause play and reset
    /// the play count for this level.
    /// </summary>
    void LoadHintDialog()
    {
        texture_Bike = null;
        skin_font_hint = (GUISkin)Resources.Load("GUISkins/Hint/Skin_Font", typeof(GUISkin));
        skin_font_hint.label.fontSize = (int)Utils.getX(20);
        int level = ( Application.loadedLevel - 4);
        // Reads the car number from the last character of the car's name, so truck1 gives 1. A
        // name ending in a non-digit throws FormatException.
        int car = int.Parse(selectedCar.name[selectedCar.name.Length - 1].ToString());
        
        if (showHintDialog)
        {
            
            button_Ok = (GUISkin)Resources.Load("GUISkins/Hint/CarHint/Button_Ok", typeof(GUISkin));

            button_GetIt = (GUISkin)Resources.Load("GUISkins/Hint/CarHint/Button_GetIt", typeof(GUISkin));

            texture_dialog_carHint = (Texture2D)Resources.Load("Help/dialog_can_hint", typeof(Texture2D));

            PauseGame();

            // this.level is the scene-index field, not the local index declared above, so for
            // scene 6 the key is level_play_count6.
            PlayerPrefs.SetInt("level_play_count" + this.level, 0);
        }
    }

    /// <summary>
    /// Asks CarSelectionSceneScript.checkCarUnlock whether saved cash and coins can buy a car. An
    /// empty name means none, and the next scene loads at once. Otherwise it loads the panel assets
    /// and reads the image name and price from the checkCarUnlock_* keys. It then sets
    /// showUnlockDialog to 1 and creates UnlockCarDialog, which lets OnGUI draw the panel.
    /// </summary>
    void loadCarUnlockDialog()
    {
        if ((unlockedName = CarSelectionSceneScript.checkCarUnlock(PlayerPrefs.GetInt("cash"), PlayerPrefs.GetInt("coins"))) != string.Empty)
        {
            showUnlockDialog = 1;
            texture_dialog_carUnlock = (Texture2D)Resources.Load("Help/dialog_can_unlock", typeof(Texture2D));
            texture_dialog_useit = (Texture2D)Resources.Load("Help/dialog_useit", typeof(Texture2D));

            button_UnlockIt = (GUISkin)Resources.Load("GUISkins/Hint/CarUnlock/Button_UnlockIt", typeof(GUISkin));
            button_Dismiss = (GUISkin)Resources.Load("GUISkins/Hint/CarUnlock/Button_Dismiss", typeof(GUISkin));
            button_UseIt = (GUISkin)Resources.Load("GUISkins/Hint/CarUnlock/Button_UseIt", typeof(GUISkin));
            button_Later = (GUISkin)Resources.Load("GUISkins/Hint/CarUnlock/Button_Later", typeof(GUISkin));

            texture_Bike = (Texture2D)Resources.Load("Help/" + PlayerPrefs.GetString("checkCarUnlock_Name"), typeof(Texture2D));

            unlockedCash = PlayerPrefs.GetInt("checkCarUnlock_Cash");
            unlockedCoins = PlayerPrefs.GetInt("checkCarUnlock_Coins");

            unlockCarDialog = new UnlockCarDialog();
            unlockCarDialog.UnlockCar_Yes_OnClick += new UnlockCarDialog.OnClickEvent(UnlockCar_Yes_OnClick);
            unlockCarDialog.UnlockCar_No_OnClick += new UnlockCarDialog.OnClickEvent(UnlockCar_No_OnClick);
         }
        else
        {
            Application.LoadLevel(Application.loadedLevel + 1);
        }
    }

    /// <summary>
    /// Buys the offered car. It marks its name key and car&lt;n&gt; as owned, subtracts the price
    /// from saved cash and coins with a floor of 0, and switches the panel to the use-it view.
    /// Example: cash 500 with a price of 800 gives -300, which is stored as 0, and the assignment
    /// inside the conditional sets totalcash to 0 too.
    /// </summary>
    public void UnlockCar_Yes_OnClick()
    {
        audio.PlayOneShot(sound_coinMixer);
        PlayerPrefs.SetInt(unlockedName, 1);
        totalcash = PlayerPrefs.GetInt("cash") - unlockedCash;
        totalcoins = PlayerPrefs.GetInt("coins") - unlockedCoins;
        PlayerPrefs.SetInt("cash", (totalcash < 0) ? (totalcash = 0) : totalcash);
        PlayerPrefs.SetInt("coins", (totalcoins < 0) ? (totalcoins = 0) : totalcoins);
        PlayerPrefs.SetInt(("car" + PlayerPrefs.GetInt("checkCarUnlock_car")), 1);
        showUnlockDialog = 2;
        PlayerPrefs.Save();
        unlockCarDialog.Hide();
    }

    /// <summary>
    /// Declining hides the dialog. showUnlockDialog stays 1, so the offer panel is drawn again.
    /// </summary>
    public void UnlockCar_No_OnClick()
    {
        unlockCarDialog.Hide();
        Play_ButtonClickSound();
    }

    /// <summary>
    /// Draws the view chosen by showUnlockDialog, centred on screen: temp_width is Screen.width /
    /// 2, an integer division, minus half the scaled texture width. In both views the Dismiss
    /// button loads the next scene.
    /// </summary>
    void GUI_CarUnlock()
    {
        float temp_width = Screen.width / 2 - Utils.getX(texture_dialog_carUnlock.width) / 2;
        float temp_height = Screen.height / 2 - Utils.getY(texture_dialog_carUnlock.height) / 2;

        GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), bg_transparent);
        
        if (showUnlockDialog == 1)
        {
            GUI.DrawTexture(new Rect(temp_width, temp_height, Utils.getX(texture_dialog_carUnlock.width), Utils.getY(texture_dialog_carUnlock.height)), texture_dialog_carUnlock);
            GUI.DrawTexture(new Rect((temp_width + Utils.getX(30)), (temp_height + Utils.getY(70)), Utils.getX( texture_Bike.width), Utils.getY( texture_Bike.height)), texture_Bike);

            GUI.skin = button_Dismiss;
            if (GUI.Button(new Rect(temp_width + Utils.getX(240), temp_height + Utils.getY(210), Utils.getX(button_Dismiss.button.active.background.width), Utils.getY(button_Dismiss.button.active.background.height)), string.Empty))
            {
                Play_ButtonClickSound();
                Application.LoadLevel(Application.loadedLevel + 1);
            }

            GUI.skin = button_UnlockIt;
            // Unlock It opens UnlockCarDialog. While that dialog is shown, OnGUI draws it instead
            // of this panel.
            if (GUI.Button(new Rect(temp_width + Utils.getX(70), temp_height + Utils.getY(210), Utils.getX(button_UnlockIt.button.active.background.width), Utils.getY(button_UnlockIt.button.active.background.height)), string.Empty))
            {

                Play_ButtonClickSound();
                showHintDialog = false;
                unlockCarDialog.Show();
            }

            GUI.skin = skin_font_hint;
            GUI.Label(new Rect(temp_width + Utils.getX(280), temp_height + Utils.getY(80), 200, 100), unlockedCash + string.Empty);
            GUI.Label(new Rect(temp_width + Utils.getX(280), temp_height + Utils.getY(120), 200, 100), unlockedCoins + string.Empty);
        }
        else if (showUnlockDialog == 2)
        {

            GUI.DrawTexture(new Rect(temp_width, temp_height, Utils.getX(texture_dialog_useit.width), Utils.getY(texture_dialog_useit.height)), texture_dialog_useit);

            GUI.skin = button_Dismiss;
            if (GUI.Button(new Rect(temp_width + Utils.getX(240), temp_height + Utils.getY(210), Utils.getX(button_Dismiss.button.active.background.width), Utils.getY(button_Dismiss.button.active.background.height)), string.Empty))
            {
                Play_ButtonClickSound();
                Application.LoadLevel(Application.loadedLevel + 1);
            }

            GUI.skin = button_UseIt;
            if (GUI.Button(new Rect(temp_width + Utils.getX(70), temp_height + Utils.getY(210), Utils.getX(button_UnlockIt.button.active.background.width), Utils.getY(button_UnlockIt.button.active.background.height)), string.Empty))
            {
                // Use It copies the bought car's stored settings into the selected-car keys so the
                // next scene uses that car, then loads that scene.
                Play_ButtonClickSound();
                showHintDialog = false;
                UnityEngine.Debug.Log(PlayerPrefs.GetInt("checkCarUnlock_car"));
                PlayerPrefs.SetString("selected_car", PlayerPrefs.GetString("checkCarUnlock_selected_car"));
                PlayerPrefs.SetInt("steer", PlayerPrefs.GetInt("checkCarUnlock_steer"));
                PlayerPrefs.SetInt("engine", PlayerPrefs.GetInt("checkCarUnlock_engine"));
                PlayerPrefs.SetInt("carscore", PlayerPrefs.GetInt("checkCarUnlock_carscore"));
                PlayerPrefs.SetInt("fourwheeldrive", PlayerPrefs.GetInt("checkCarUnlock_fourwheeldrive"));
                PlayerPrefs.Save();
                Application.LoadLevel(Application.loadedLevel + 1);
            }
        }
    }

    /// <summary>
    /// Draws the hint panel. Its OK button clears both panel flags and replays the label slide-in,
    /// whose completion f1 resumes play that LoadHintDialog had paused.
    /// </summary>
    void GUI_CarHint()
    {
        float temp_width = Screen.width / 2 - Utils.getX(texture_dialog_carHint.width) / 2;
        float temp_height = Screen.height / 2 - Utils.getY(texture_dialog_carHint.height) / 2;

        GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), bg_transparent);
        GUI.DrawTexture(new Rect(temp_width, temp_height, Utils.getX(texture_dialog_carHint.width), Utils.getY(texture_dialog_carHint.height)), texture_dialog_carHint);
        GUI.DrawTexture(new Rect((temp_width + Utils.getX(40)), (temp_height + Utils.getY(80)), Utils.getX(texture_Bike.width), Utils.getY(texture_Bike.height)), texture_Bike);


      GUI.skin = button_Ok;
        if (GUI.Button(new Rect(Screen.width / 2 - Utils.getX(button_Ok.button.active.background.width) / 2, temp_height + Utils.getY(210), Utils.getX(button_Ok.button.active.background.width), Utils.getY(button_Ok.button.active.background.height)), string.Empty))
        {
            Play_ButtonClickSound();
            showHintDialog = false;
            showUnlockDialog = 0;
            iTween.MoveTo(label, iTween.Hash(
                        "x", Utils.getX(0.2f),
                        "easetype", "easeInOutBack",
                        "loopType", "none",
                       "oncomplete", "f1",
                       "oncompletetarget", this.gameObject));
        }
    }

    /// <summary>
    /// Called by the button handlers. It plays sound_touch, the click clip loaded in Start.
    /// </summary>
    void Play_ButtonClickSound()
    {
        audio.PlayOneShot(sound_touch);
    }
    //RACING CONTROL
    public void ChangeCar(string sr)
    {
        // Hands control to the object named truck. GameObject.Find sees only active objects, so it
        // must be active or the next line throws. The camera then follows it, and its controller
        // is told the game has started.
        selectedCar = GameObject.Find("truck");
        smoothFollowScript.SetTarget(selectedCar.transform);
        // start driving 
        selectedCar.GetComponent("CarController").SendMessage("isGameStarted", true);
    }
    public void ChangeCarb(string sr)
    {
        // Same as ChangeCar, but for the object named truckb.
        selectedCar = GameObject.Find("truckb");
        smoothFollowScript.SetTarget(selectedCar.transform);
        // start driving 
        selectedCar.GetComponent("CarController").SendMessage("isGameStarted", true);
    }
}
