/*
 * The steering wheel of a truck: it draws the handle at the bottom left of the screen, and dragging
 * the pointer around the wheel's centre turns it by the change of angle between frames, the total
 * held within 270 degrees either way. It sets the CarController's totalRotation and steer, so a full
 * turn steers the car's steer setting in degrees. Pause(true) stops it taking input.
 */
using UnityEngine;

public class Rotation : MonoBehaviour {
	private CarController carController;
	private Texture2D handleTexture;
	private Rect handleRect;
	private bool isPaused = false;
	private bool isTurning = false;
	private float lastAngle;

	void Start () {
		carController = (CarController)transform.GetComponent("CarController");
		handleTexture = (Texture2D)Resources.Load("handle", typeof(Texture2D));
		handleRect = new Rect(Utils.getX(20), Screen.height - Utils.getY(180), Utils.getX(160), Utils.getY(160));
	}

	void Update () {
		Vector2 position = Input.mousePosition;
		bool pressed = Input.GetMouseButtonDown(0);
		bool held = Input.GetMouseButton(0);
		if (Input.touchCount > 0) {
			position = Input.GetTouch(0).position;
			pressed = Input.GetTouch(0).phase == TouchPhase.Began;
			held = Input.GetTouch(0).phase != TouchPhase.Ended && Input.GetTouch(0).phase != TouchPhase.Canceled;
		}
		Vector2 guiPosition = new Vector2(position.x, Screen.height - position.y);

		if (isPaused || !held) {
			isTurning = false;
		}
		else if (pressed && handleRect.Contains(guiPosition)) {
			isTurning = true;
			lastAngle = AngleAround(guiPosition);
		}
		else if (isTurning) {
			float angle = AngleAround(guiPosition);
			carController.totalRotation = Mathf.Clamp(carController.totalRotation + Mathf.DeltaAngle(lastAngle, angle), -270f, 270f);
			carController.steer = carController.totalRotation / carController.divider;
			lastAngle = angle;
		}
	}

	// Clockwise on the screen is positive, as a right turn.
	float AngleAround (Vector2 guiPosition) {
		return Mathf.Atan2(guiPosition.y - handleRect.center.y, guiPosition.x - handleRect.center.x) * Mathf.Rad2Deg;
	}

	void OnGUI () {
		GUI.DrawTexture(handleRect, handleTexture);
	}

	void Pause (bool val) {
		isPaused = val;
	}
}
