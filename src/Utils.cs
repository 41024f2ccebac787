using UnityEngine;

public class Utils {

	public Utils()
	{
	}
	
	public static float getX (float valX) { //convert pixel to current screen
		float calc = ((valX / 800) * 100);
		return ((calc / 100) * Screen.width);
	}
	
	public static float getY (float valY) { // convert pixel to screen based on height
		float calc = ((valY / 480) * 100);
		return ((calc / 100) * Screen.height);
	}

	public bool isBackKeyPressed()
	{
		return (Input.GetKeyDown(KeyCode.Escape));
	}
	
	public static float percX (float valX) { //convert pixel to current screen
		float calc = ((valX / 800) * 100);
		return ((calc / 100) * Screen.width);
	}
	
	public static float percY (float valY) { // convert pixel to screen based on height
		float calc = ((valY / 480) * 100);
		return ((calc / 100) * Screen.height);
	}
}
