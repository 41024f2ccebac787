/*
 * Rate-us prompt drawn over a full-screen transparent overlay, with a Sure button at scaled x 210
 * and a Not Now button at scaled x 450, both at y 305. Each click only raises its event. The
 * dialog never hides itself, so the handlers must call Hide to close it.
 */
using UnityEngine;

public class RateUsDialog {
	
	public delegate void OnClickEvent();
	
	private GUISkin button_sure;
	private GUISkin button_notNow;
	private Texture2D dialog;
	private Texture2D bg_transparent;
	
	public bool isShown;
	
	Rect rect;
	
	public event OnClickEvent RateUs_Button_Sure_OnClick;
	public event OnClickEvent RateUs_Button_Later_OnClick;
	
	public RateUsDialog()
	{
		this.dialog  = (Texture2D)Resources.Load("Dialogs/Dialog_Rateus",typeof(Texture2D));
		this.bg_transparent  = (Texture2D)Resources.Load("bg_transparent",typeof(Texture2D));
		this.button_sure = (GUISkin)Resources.Load("GUISkins/RateUs/Button_Sure",typeof(GUISkin));
		this.button_notNow = (GUISkin)Resources.Load("GUISkins/RateUs/Button_NotNow",typeof(GUISkin));
		
		// The position is centred from the scaled texture size once, in the constructor.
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
			GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height),this.bg_transparent);
			GUI.DrawTexture(rect,dialog);
			
			// GUI.skin is set before each button because GUI.Button takes its look from the
			// current skin.
			GUI.skin = button_sure;
			if(GUI.Button(new Rect(Utils.getX(210),Utils.getY(305),Utils.getX(button_sure.button.active.background.width),Utils.getY(button_sure.button.active.background.height)),string.Empty))
			{
				this.RateUs_Button_Sure_OnClick();
			}

			
			GUI.skin = button_notNow;
			if(GUI.Button(new Rect(Utils.getX(450),Utils.getY(305),Utils.getX(button_notNow.button.active.background.width),Utils.getY(button_notNow.button.active.background.height)),string.Empty))
			{
				this.RateUs_Button_Later_OnClick();
			}
		}


	}
}
