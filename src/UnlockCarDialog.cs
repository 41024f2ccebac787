/*
 * Yes/No confirmation for unlocking a car. While shown, it dims the screen and draws the centred
 * dialog with two buttons that raise UnlockCar_Yes_OnClick or UnlockCar_No_OnClick. Neither click
 * hides the dialog, so the event handlers decide when to call Hide.
 */
using UnityEngine;

public class UnlockCarDialog {
	
	public delegate void OnClickEvent();
	
	private GUISkin button_yes;
	private GUISkin button_no;
	private Texture2D dialog;
	private Texture2D bg_transparent;
	
	/// <summary>
	/// Read by OnGUI every pass; Show and Hide only toggle it.
	/// </summary>
	public bool isShown;
	
	Rect rect;

	public event OnClickEvent UnlockCar_Yes_OnClick;
	public event OnClickEvent UnlockCar_No_OnClick;

	
	public UnlockCarDialog()
	{
		this.dialog  = (Texture2D)Resources.Load("Dialogs/Dialog_Unlock",typeof(Texture2D));
		this.bg_transparent  = (Texture2D)Resources.Load("bg_transparent",typeof(Texture2D));
		this.button_yes = (GUISkin)Resources.Load("GUISkins/Game Play/Button_Yes",typeof(GUISkin));
		this.button_no = (GUISkin)Resources.Load("GUISkins/Game Play/Button_No",typeof(GUISkin));
		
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
			
			GUI.skin = button_yes;
			// Yes is placed on the right at scaled x 450 and No on the left at 240, both at y 305.
			// Each button is sized from its skin's active background texture.
			if(GUI.Button(new Rect(Utils.getX(450),Utils.getY(305),Utils.getX(button_yes.button.active.background.width),Utils.getY(button_yes.button.active.background.height)),string.Empty))
			{
				this.UnlockCar_Yes_OnClick();
			}
			
			
			GUI.skin = button_no;
			if(GUI.Button(new Rect(Utils.getX(240),Utils.getY(305),Utils.getX(button_no.button.active.background.width),Utils.getY(button_no.button.active.background.height)),string.Empty))
			{
				this.UnlockCar_No_OnClick();
			}
		}
		
		
	}
}
