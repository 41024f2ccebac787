/*
 * Drives a pickup coin that spins each frame. On the first trigger contact it plays the parent's
 * collision animation and the grab sound, raises Coin_Tick with 1 and speeds up its spin. When
 * rotationSpeed is 7, each axis shrinks by 0.009 per frame until the scale goes negative and the
 * coin turns itself off. If a timer set through SetTimer toggles before any pickup, the coin and
 * its parent are turned off and isDestroyMe is set.
 */
using UnityEngine;

public class CoinScript : MonoBehaviour {
	public delegate void OnClickEvent(int coins);
	public event OnClickEvent Coin_Tick;
	
	private Timer coinDestroyTimer;
	public bool isDestroyMe=false;
	private int coinLaneType;
	private float rotationSpeed;
	private bool collided;
	
	public bool IsRotate;
	
	// Use this for initialization
	private AudioClip sound_coinGrab;
	
	void Start () {
		isDestroyMe = false;
		rotationSpeed = 2;
		collided = false;
		
		sound_coinGrab = (AudioClip)Resources.Load("Sounds/CoinGrab",typeof(AudioClip));
		gameObject.AddComponent(typeof(AudioSource));
		audio.rolloffMode = AudioRolloffMode.Linear;
	}
	
	public void SetTimer(Timer time){
		time.reset();
		coinDestroyTimer = time;
	}
	
	public Timer GetTimer(){
		return this.coinDestroyTimer;
	}
	
	public int GetLaneType(){
		return this.coinLaneType;
	}
	
	public void SetLaneType(int t){
		this.coinLaneType=t;
	}
	
	/// <summary>
	/// Only the first call has any effect. Setting rotationSpeed to 7 also starts the shrink in
	/// Update.
	/// </summary>
	public void SetCollided(bool v){
		if(!IsCollided()){
			this.collided=v;
			rotationSpeed = 7;
			
			if(v && PlayerPrefs.GetInt("sound")==1){
				audio.Play();
			}
		}
	}
	
	public bool IsCollided(){
		return this.collided;
	}
	
	// Update is called once per frame
	void Update () {
		if(IsRotate)transform.Rotate(0,rotationSpeed,0);
		
		if(transform.localScale.x>0 && rotationSpeed==7){
			transform.localScale = new Vector3(transform.localScale.x-0.009f, transform.localScale.y-0.009f, transform.localScale.z-0.009f);			
		} else if(transform.localScale.x<0){
			transform.gameObject.SetActive(false);
		}
		if(!IsCollided() && coinDestroyTimer !=null && coinDestroyTimer.Toggle()){
			isDestroyMe=true;			
			transform.gameObject.SetActive(false);
			transform.parent.gameObject.SetActive(false);
		}
	}
	
	void ToggleDestroy(int t){
		isDestroyMe = true;
	}
	
	void OnTriggerEnter(Collider collider){
		if(!IsCollided()){
			transform.parent.animation.Play("CoinCollisionAnimation");
			if(PlayerPrefs.GetInt("sound",1)==1) audio.PlayOneShot(sound_coinGrab);
			
			// The event is raised without a null check, so a listener must be attached before the
			// coin can be touched.
			Coin_Tick(1);
			SetCollided(true);
		}
	}

}
