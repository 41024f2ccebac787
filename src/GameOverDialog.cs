/*
 * Shows the end-of-level dialog with a background chosen by outcome, an animated row of three star
 * slots, and Main Menu, Restart and Next buttons whose clicks are raised as events. Show sets the
 * outcome and star count and resets the animation state. Update advances that animation on a
 * half-second clock and raises Audio_Star for each earned star. OnGUI draws from the same fields
 * every pass. The star row and the Next button appear only when the outcome is not a crash.
 */
using UnityEngine;

public class GameOverDialog {

	public delegate void OnClickEvent();

	private GUISkin button_restart;
	private GUISkin button_mainmenu;
	private GUISkin button_next;

	//BG
	private Texture2D dialog;
	private Texture2D caption;

	private Texture2D[] stars;
	private Texture2D star;

	public bool isShown;
	/// <summary>
	/// True for crash codes 1 and 3; it turns off the star row, the star animation and the Next
	/// button.
	/// </summary>
	private bool isGameOverWithCrash;

	Rect rect;
	Texture2D animation;

	/// <summary>
	/// Time.time of the last star step. starsCounter below is the highest star index revealed so
	/// far; it starts at -1 so no star shows before the first step.
	/// </summary>
	private float starTimer;
	private float starsCounter;

	/// <summary>
	/// Number of stars earned, and how many animation steps have passed. Audio_Star fires only
	/// while the step count is below the earned count.
	/// </summary>
	private float starGained;
	private float starGainedCounter;

	public event OnClickEvent Button_Restart_OnClick;
	public event OnClickEvent Button_MainMenu_OnClick;
	public event OnClickEvent Button_Next_OnClick;

	public event OnClickEvent Audio_Star;

	public GameOverDialog()
	{
		this.dialog  = (Texture2D)Resources.Load("Game Over/gameover dialog",typeof(Texture2D));
		this.star  = (Texture2D)Resources.Load("Game Over/texture_star2",typeof(Texture2D));
		
		this.button_restart = (GUISkin)Resources.Load("GUISkins/Game Play/Button_Restart",typeof(GUISkin));
		this.button_mainmenu = (GUISkin)Resources.Load("GUISkins/Game Play/Button_Menu",typeof(GUISkin));
		this.button_next = (GUISkin)Resources.Load("GUISkins/Game Play/Button_Next",typeof(GUISkin));
		
		// Centred on screen, raised by 20 and 50 taller than the scaled texture. It is computed
		// once from the initial texture and is not recomputed when Show swaps the dialog texture.
		this.rect = new Rect(Screen.width/2-Utils.getX(dialog.width)/2,Screen.height/2-Utils.getY(dialog.height)/2-20,Utils.getX(dialog.width),Utils.getY(dialog.height) + 50); 
		this.button_next.label.fontSize = ((int)Utils.getX(48));
		this.button_restart.label.fontSize = ((int)Utils.getX(22));
		stars = new Texture2D[3];
	
	
	} // function end


	public void Show(int crash, int stars) // crash=3 is mission failed, crash=2 is mission passed
	{
		isShown = true;
		
		if(crash == 3 ||crash == 1){
			isGameOverWithCrash = true;
		}
		
		else{
			isGameOverWithCrash = false;
		}
		
		Debug.Log(crash+" value");
		starGained = stars;
		
		starGainedCounter = 0;

		// Code 2 picks the completion background, 1 the time-up one and 3 the failure one. Any
		// other value keeps the previous texture.
		if (crash == 3) {
			this.dialog = (Texture2D)Resources.Load ("Game Over/gameover dialog", typeof(Texture2D));
		} else if (crash == 2) {
			this.dialog = (Texture2D)Resources.Load ("Game Over/gamecomplete dialog", typeof(Texture2D));
		} else if (crash == 1) {
			this.dialog = (Texture2D)Resources.Load ("Game Over/timeup dialog", typeof(Texture2D));
		}

		// Resetting the clock here means the first star appears 0.5 s after Show.
		starTimer = Time.time;
		starsCounter = -1;

		ShowStars(stars);
		
	}

	public void Hide(){
		isShown = false;
	}

	/// <summary>
	/// Slots 0..st-1 get texture_star1 and the remaining slots up to index 2 get texture_star2. For
	/// example, st=1 gives one star1 followed by two star2.
	/// </summary>
	private void ShowStars(int st)
	{
		int a;
		for(a = 0 ;a<st;a++)
		{
			this.stars[a]  = (Texture2D)Resources.Load("Game Over/texture_star1",typeof(Texture2D));
		}

		for(;a<3;a++)
		{
			this.stars[a]  = (Texture2D)Resources.Load("Game Over/texture_star2",typeof(Texture2D));
		}
	}

	public void Update(){
		if (!isGameOverWithCrash) {
						// Each 0.5 s step raises starsCounter from -1 to at most 2, so all three
						// slots are revealed after 1.5 s. With starGained=2 the sound plays on the
						// first two steps and not on the third.
						if (Time.time - starTimer >= 0.5f && starsCounter < 2) 
						{
								starTimer = Time.time;
								starsCounter++;

								if(starGainedCounter < starGained){
									Audio_Star();
								}

								starGainedCounter++;
						}

			}

	}

	public void OnGUI(){


		if(isShown)
		{
			GUI.DrawTexture(rect,dialog);
			float onex = Utils.getX(250);
			if(!isGameOverWithCrash){
						// The first pass draws the star2 texture in all three slots as a backdrop,
						// starting at scaled x 250 and stepping 100. The second pass overlays
						// stars[i] only on revealed slots and stops at the first unrevealed one.
						for(int i =0 ;i<3; i ++ )
						{
							
							GUI.DrawTexture(new Rect(onex,Utils.getY(250),Utils.getX(this.stars[i].width),Utils.getY(this.stars[i].height)),star);
							onex = onex + Utils.getX(100);
						}
		
							
							
						onex = Utils.getX(250);
						for (int i =0 ;i<3; i ++ )
						{
								if(i<= starsCounter)
								{
									GUI.DrawTexture(new Rect(onex,Utils.getY(250),Utils.getX(this.stars[i].width),Utils.getY(this.stars[i].height)),this.stars[i]); onex = onex + Utils.getX(100);
								}
									
								else
									break;
								
						}
						
						GUI.skin = button_next;
				}
					
					GUI.skin = button_mainmenu;
					if(GUI.Button(new Rect(Utils.getX(180),Utils.getY(330),Utils.getX(button_mainmenu.button.active.background.width),Utils.getY(button_mainmenu.button.active.background.height)),string.Empty))
					{
						this.Button_MainMenu_OnClick();
					}
			
			// Restart sits at scaled x 490 when there is no Next button. It moves to 335 when Next
			// is drawn at 500, which happens only for a non-crash outcome with a loaded level
			// index below 23.
			float offset_X = 490;
			if(isGameOverWithCrash)
				offset_X = Utils.getX(490);
			else
			{
				offset_X = Utils.getX(335);
				if(Application.loadedLevel <23)
				{
					GUI.skin = button_next;
					if(GUI.Button(new Rect(Utils.getX(500),Utils.getY(330),Utils.getX(button_next.button.active.background.width),Utils.getY(button_next.button.active.background.height)),string.Empty))
					{
						this.Button_Next_OnClick();
					}
				}

				else
					offset_X = Utils.getX(490);

			}

			
			
			GUI.skin = button_restart;
			if(GUI.Button(new Rect(offset_X,Utils.getY(330),Utils.getX(button_restart.button.active.background.width),Utils.getY(button_restart.button.active.background.height)),string.Empty))
			{
				this.Button_Restart_OnClick();
			}

			// Shows the cash stored under a key built from the loaded level index minus 4, next to
			// the stored time string.
			GUI.Label(new Rect(Utils.getX(260), Utils.getY(180), 200, 100), PlayerPrefs.GetInt("cash_level"+((Application.loadedLevel - 4))) +"");
			GUI.Label(new Rect(Utils.getX(480), Utils.getY(180), 200, 100), PlayerPrefs.GetString("time") + "");
		}
	}

}
