/*
 * Fits the background tagged bg1 to the screen in landscape.
 */
using UnityEngine;

public class CarSelectionSceneMultiresolution : MonoBehaviour {
  
	private GUITexture texture1;
	private GUITexture texture2;  
	
  	void Start () {
  		Screen.orientation = ScreenOrientation.Landscape;
  		
  		texture1 = GameObject.FindGameObjectWithTag ("bg1").guiTexture;		
		// Centred on its position: 1280×720 gives (-640, -360, 1280, 720).
		Rect tmpRect =  new Rect(-Screen.width/2, -Screen.height/2, Screen.width, Screen.height);
		texture1.pixelInset = tmpRect;
  		
  	} 
  	
  	void Update () {
  	}

}
