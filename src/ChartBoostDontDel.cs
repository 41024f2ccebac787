/*
 * Keeps one object alive across scene loads; the first Awake stores itself in the static instance,
 * and later copies destroy themselves.
 */
using UnityEngine;

public class ChartBoostDontDel : MonoBehaviour {
    public static ChartBoostDontDel instance;
	
	void Awake () 
	{
		if (instance) 
		{
			Destroy(gameObject);
		} 
		else 
		{
			instance = this;
			DontDestroyOnLoad(transform.gameObject);
		}
	}
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
}
