/*
 * Turns a sprite into a clickable button: a left press over it shows texture2, and a release
 * restores texture1 and raises TouchDown_Click_Event if the pointer is still inside. All input is
 * ignored while MainMenuSceneScript.disableButtons is set.
 */
using UnityEngine;

public class Button : MonoBehaviour {

	public Sprite texture1;
	public Sprite texture2;
	private SpriteRenderer render;

	private iTween.EaseType easeType;
	
	public event System.Action TouchDown_Click_Event;

	// Use this for initialization
	void Start () {
		Screen.orientation = ScreenOrientation.Landscape;
		render = this.gameObject.GetComponent<SpriteRenderer>();
		
		if(render!=null)
		{
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(!MainMenuSceneScript.disableButtons)
		{
			// Flips y to a top-left origin so it matches the rectangle built by createRect.
			Vector2 mousePosition = new Vector2(Input.mousePosition.x, Screen.height-Input.mousePosition.y);
			
			if (Input.GetMouseButtonDown(0)) { //If left mouse button is pressed
				if (createRect ().Contains (mousePosition))
					render.sprite = texture2;
			}
			else if (Input.GetMouseButtonUp(0)) { 
				// Restored on every release, so dragging off the button cancels the pressed look
				// without firing the event.
				render.sprite = texture1;
				if (createRect ().Contains (mousePosition) && this.TouchDown_Click_Event != null) {
					this.TouchDown_Click_Event ();
				}
			}
		}  
	}
	
	
	/// <summary>
	/// Centres a rectangle the size of the current sprite, scaled through Utils.getX/getY, on the
	/// object's screen position, in top-left coordinates.
	/// </summary>
	private Rect createRect() {
		return new Rect(
			Camera.main.WorldToScreenPoint (transform.position).x - Utils.getX (render.sprite.rect.width) / 2, 
			Screen.height - Camera.main.WorldToScreenPoint (transform.position).y - Utils.getY (render.sprite.rect.height) / 2, 
			Utils.getX (render.sprite.rect.width), 
			Utils.getY (render.sprite.rect.height)
			);
	}
}
