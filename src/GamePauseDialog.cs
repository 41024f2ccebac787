/*
 * Pause dialog that, while isShown is set, draws a centred background and a row of three buttons:
 * Main Menu, Restart and Resume. Clicking a button raises the matching event. Show and Hide only
 * flip isShown, and the owner must call OnGUI every GUI pass for anything to appear.
 */
using UnityEngine;

public class GamePauseDialog {

	public delegate void OnClickEvent();

	private GUISkin button_restart;
	private GUISkin button_mainmenu;
	private GUISkin button_resume;
	private Texture2D dialog;

	public bool isShown;

	Rect rect;

	public event OnClickEvent Button_Restart_OnClick;
	public event OnClickEvent Button_MainMenu_OnClick;
	public event OnClickEvent Button_Resume_OnClick;

	public GamePauseDialog()
	{
		this.dialog  = (Texture2D)Resources.Load("Dialogs/Dialog_Pause",typeof(Texture2D));
		
		this.button_restart = (GUISkin)Resources.Load("GUISkins/Game Play/Button_Restart",typeof(GUISkin));
		this.button_mainmenu = (GUISkin)Resources.Load("GUISkins/Game Play/Button_Menu",typeof(GUISkin));
		this.button_resume = (GUISkin)Resources.Load("GUISkins/Game Play/Button_Resume",typeof(GUISkin));

		// Centred by subtracting half the scaled texture size from the screen centre. It is fixed
		// at construction, so later screen-size changes are not reflected.
		this.rect = new Rect(Screen.width/2-Utils.getX(this.dialog.width)/2,Screen.height/2-Utils.getY(this.dialog.height)/2,Utils.getX(dialog.width),Utils.getY(dialog.height)); 
	
	} // function end

	public void Show()
	{
		isShown = true;
	}
	
	public void Hide(){
		isShown = false;
	}

	public void OnGUI(){
		
		if(isShown)
		{
			GUI.DrawTexture(rect,dialog);

			// All three buttons share y 240 at scaled x 195, 330 and 465. Each is sized to its
			// skin's active background texture.
			GUI.skin = button_mainmenu;
			if(GUI.Button(new Rect(Utils.getX(195),Utils.getY(240),Utils.getX(button_mainmenu.button.active.background.width),Utils.getY(button_mainmenu.button.active.background.height)),string.Empty))
			{
					this.Button_MainMenu_OnClick();
			}


			GUI.skin = button_restart;
			if(GUI.Button(new Rect(Utils.getX(330),Utils.getY(240),Utils.getX(button_restart.button.active.background.width),Utils.getY(button_restart.button.active.background.height)),string.Empty))
			{
				this.Button_Restart_OnClick();
			}
			

			GUI.skin = button_resume;
			if(GUI.Button(new Rect(Utils.getX(465),Utils.getY(240),Utils.getX(button_resume.button.active.background.width),Utils.getY(button_resume.button.active.background.height)),string.Empty))
			{
				this.Button_Resume_OnClick();
			}
		}
	}
}
