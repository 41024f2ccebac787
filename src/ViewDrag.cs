/*
 * Pans this object while the left mouse button is held. The press records the screen point and the
 * object's position, and every held frame moves the object by the reverse of the world-space drag,
 * so the view follows the pointer.
 */
using UnityEngine;

public class ViewDrag : MonoBehaviour {
	float z;
	Vector3 hit_position = Vector3.zero;
	Vector3 current_position = Vector3.zero;
	Vector3 camera_position = Vector3.zero;
	
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetMouseButtonDown(0)) {
			hit_position = Input.mousePosition;
			camera_position = transform.position;
			}
		if (Input.GetMouseButton(0)) {
			current_position = Input.mousePosition;
			LeftMouseDrag ();
		}
	}
	
	void LeftMouseDrag( ) {
		// Both points use the object's starting y as the depth for ScreenToWorldPoint, so the drag
		// offset is measured on a single plane.
		current_position.z = hit_position.z = camera_position.y;
		Vector3 direction = Camera.main.ScreenToWorldPoint(current_position) - Camera.main.ScreenToWorldPoint(hit_position);
		direction *= -1;
		transform.position = camera_position + direction;
	}
}
