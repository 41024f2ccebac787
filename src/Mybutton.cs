/*
 * Static helpers report whether a raycast from the pointer, through the main or a given camera,
 * hits the given object first. Start must run before HitChecker, since it creates the mybutton
 * instance the statics call through.
 */
using UnityEngine;

public class Mybutton : MonoBehaviour
{private RaycastHit hit;

	private Ray ray;

	public static Mybutton mybutton;

	// Use this for initialization
	private void Start()
	{
		Mybutton.mybutton = new Mybutton();
	}

	public static bool HitChecker(GameObject button)
	{
		return Mybutton.mybutton.Basichit(button);
	}

	public static bool HitChecker(GameObject button, Camera hcamera)
	{
		return Mybutton.mybutton.Basichit(button, hcamera);
	}

	public bool Basichit(GameObject button)
	{
		this.ray = Camera.main.ScreenPointToRay(Input.mousePosition);
		// Only the nearest hit counts, so an object in front blocks the button.
		if (Physics.Raycast(this.ray, out this.hit) && this.hit.collider.gameObject == button)
		{
			return true;
		}
		return false;
	}

	public bool Basichit(GameObject button, Camera camera)
	{
		this.ray = camera.ScreenPointToRay(Input.mousePosition);
		if (Physics.Raycast(this.ray, out this.hit) && this.hit.collider.gameObject == button)
		{
			return true;
		}
		return false;
	}
}
