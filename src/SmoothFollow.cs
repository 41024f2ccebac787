/*
 * The camera follow on the GamePlay object: each LateUpdate it eases its object toward a point behind
 * and above the target that GamePlayScript hands it.
 */
using UnityEngine;

public class SmoothFollow : MonoBehaviour {
	public Transform target;
	public float distance = 10.0f;
	public float height = 5.0f;
	public float damping = 3.0f;

	public void SetTarget (Transform t) {
		target = t;
	}

	void LateUpdate () {
		if (!target) {
			return;
		}
		Vector3 wantedPosition = target.position - target.TransformDirection (Vector3.forward) * distance + Vector3.up * height;
		transform.position = Vector3.Lerp (transform.position, wantedPosition, damping * Time.deltaTime);
	}
}
