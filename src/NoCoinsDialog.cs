/*
 * Modal no-coins notice drawn over a full-screen transparent overlay with one horizontally centred
 * OK button. Clicking OK hides the dialog and then raises NoCash_Button_Ok_OnClick. Of the three
 * declared events, only that one is raised here.
 */
using UnityEngine;

public class NoCoinsDialog {
	
	public delegate void OnClickEvent();
	
	private GUISkin button_sure;
	private Texture2D dialog;
	private Texture2D bg_transparent;
	
	public bool isShown;
	
	Rect rect;

	public event OnClickEvent NoCoins_Button_Morecoins_OnClick;
	public event OnClickEvent NoCoins_Button_Later_OnClick;

	public event OnClickEvent NoCash_Button_Ok_OnClick;
	
	public NoCoinsDialog()
	{
		this.dialog  = (Texture2D)Resources.Load("Dialogs/Dialog_NoCoins",typeof(Texture2D));
		this.bg_transparent  = (Texture2D)Resources.Load("bg_transparent",typeof(Texture2D));
		this.button_sure = (GUISkin)Resources.Load("GUISkins/Selection Screens/Button_Ok",typeof(GUISkin));
		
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
			// Forces GUI.enabled back on, so the button stays clickable even if a caller disabled
			// GUI earlier in the same pass.
			GUI.enabled = true;
			GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height),this.bg_transparent);
			GUI.DrawTexture(rect,dialog);
			
			GUI.skin = button_sure;
			if(GUI.Button(new Rect(Screen.width/2 - Utils.getX(button_sure.button.active.background.width)/2,Utils.getY(305),Utils.getX(button_sure.button.active.background.width),Utils.getY(button_sure.button.active.background.height)),string.Empty))
			{
				// Because Hide runs before the event, a handler that calls Show again leaves the
				// dialog visible.
				this.Hide();

				this.NoCash_Button_Ok_OnClick();
			}
		
		}
	}
}
