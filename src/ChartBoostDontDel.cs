/*
 * Keeps one object alive across scene loads; the first Awake stores itself in newf, and later
 * copies destroy themselves.
 */
using UnityEngine;

public class ChartBoostDontDel : MonoBehaviour {
    public static ChartBoostDontDel newf;
	
	void Awake () 
	{
		if (newf) 
		{
			Destroy(gameObject);
		} 
		else 
		{
			newf = this;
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
