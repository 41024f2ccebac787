using UnityEngine;

public class GameGUI {

	public delegate void OnClickEvent();
	public GUISkin  skin_gameplay_button_pause ;
	public Texture2D texture_gameplay_field_cash;
	public int timer_offsetX;
	

	public event OnClickEvent MainMenu_Button_Pause_OnClick;

	
	public GameGUI()
	{
	
		this.skin_gameplay_button_pause =  (GUISkin)Resources.Load("GUISkins/Game Play/Button_Pause",typeof(GUISkin));

		this.texture_gameplay_field_cash = (Texture2D)Resources.Load("GamePlay/field_score",typeof(Texture2D));

	}

	public void OnGUI()
	{
		if(GamePlayScript.isGamePaused || GamePlayScript.isGameOver)
		{
			GUI.enabled = false;
		}
		else{
			GUI.enabled = true;
		}

		if(DrawButton(Utils.getX(720), Utils.getY(20), this.skin_gameplay_button_pause,-10,-10))
		{
			this.MainMenu_Button_Pause_OnClick();
		}
	

		DrawBackground(Utils.getX(0), Utils.getY(50), this.texture_gameplay_field_cash,-5,-5);
		GUI.enabled = true;
	}

	// function which draws a button and returns the value of button pressed
	private bool DrawButton(float x, float y, GUISkin skin_) {
		GUI.skin = skin_;
		return GUI.Button(new Rect(x,y,skin_.button.normal.background.width,skin_.button.normal.background.height),string.Empty);
	}

	// function for drawing the background of the game with maybe some graphics 
	private void DrawBackground(float x , float y , Texture2D texture_) {
		GUI.DrawTexture(new Rect(x,y,texture_.width,texture_.height),texture_);
	}

	// function which draws a button and returns the value, with the offset values for the button size
	private bool DrawButton(float x, float y, GUISkin skin_, float offsetX, float offsetY)
	{
		offsetX = skin_.button.normal.background.width*(offsetX/100);
		offsetY = skin_.button.normal.background.height*(offsetY/100);
		
		GUI.skin = skin_;
		return GUI.Button(new Rect(x,y,skin_.button.normal.background.width+offsetX,skin_.button.normal.background.height+offsetY),string.Empty);
	}

	// function for drawing the background of the game with maybe some graphics, with offset value added in size
	private void DrawBackground(float x , float y , Texture2D texture_, float offsetX, float offsetY)
	{
		offsetX = texture_.width*(offsetX/100);
		offsetY = texture_.height*(offsetY/100);
		
		GUI.DrawTexture(new Rect(x,y,Utils.getX(texture_.width+offsetX),Utils.getY(texture_.height+offsetY)),texture_);
	}

}
