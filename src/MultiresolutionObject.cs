/*
 * Stretches a sprite's x scale and x position by 480/800 times the screen aspect ratio, so a
 * layout made for 800x480 spreads across wider screens. At 800x480 the factor is 1, and at
 * 1920x1080 it is 0.6*1.778 ≈ 1.067. MultiScaleX applies the same factor to position only.
 */
using UnityEngine;

public class MultiresolutionObject : MonoBehaviour {
	public float x;
	public float y;
	private SpriteRenderer render;
	
	private void Start () {
		Screen.orientation = ScreenOrientation.LandscapeLeft;
		render = gameObject.GetComponent<SpriteRenderer>();
		float screenWidth = Screen.width;
		float screenHeight = Screen.height;
		float scaleX = transform.localScale.x;
		float newScaleX = scaleX * 480f / 800f * screenWidth / screenHeight;
		transform.localScale = new Vector3(newScaleX, transform.localScale.y, transform.localScale.z);
		float newPosX = transform.localPosition.x * 480f / 800f * screenWidth / screenHeight;
		transform.localPosition = new Vector3(newPosX, transform.localPosition.y, transform.localPosition.z);
	}
	
	public static void MultiScaleX(GameObject obj){
		float posX = obj.transform.localPosition.x * 480f / 800f * Screen.width / Screen.height;
		obj.transform.localPosition = new Vector3(posX, obj.transform.localPosition.y, obj.transform.localPosition.z);
	}
}
