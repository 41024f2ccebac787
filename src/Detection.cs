/*
 * Drives one vehicle through a staged parking and loading sequence. While play is running it casts
 * a ray below the vehicle each frame and, from the name of the collider it hits, snaps the vehicle
 * onto the zones Parking2, Parking3, Parking2b and Parking3b, freezes its rigidbody and records a
 * stage in animationStates. A tap on the start sprite then calls AnimationTruckOneStart, which
 * plays arm or digger animations and starts delayed coroutines that move barrels or dirt and
 * finally hand control to another vehicle through messages to the GamePlay object. Standing on the
 * Parking zone drains a progress bar in OnGUI that ends in a game-over message.
 */
using UnityEngine;
using System.Collections;

public class Detection : MonoBehaviour {
	/// <summary>
	/// Truck1 accepts a tap only while animationStateCheck is true and swaps the button sprite
	/// while it is pressed; Truck2 accepts a tap only while animationStateCheck is false.
	/// </summary>
	public enum enMenuScreen {Truck1 = 0, Truck2 = 1};
	public enMenuScreen emscreen;
	public  bool startDetection;
	public float start;
	Texture2D loading1, loading2;
	Rect rect1;
	GameObject cameraMain;
	bool cameraCheck;
	public Transform changeTruck, truck1, cameraTarget;
	public Transform truck1Aram, diggerArm, diggerDirt;
	public Animation anim;
	public Transform dirtParticles;
	/// <summary>
	/// Each flag marks its zone as already handled, so the zone acts once until another handler
	/// clears the flag; for example, reaching Parking3 clears parking2Check.
	/// </summary>
	public bool parking3Check, parking2Check, parking2bCheck, parking3bCheck;
	GamePlayScript gamePlayScript;
	CarController carController;
	public GameObject barrelPrefab;
	/// <summary>
	/// The Parking zone starts the timed bar only while this is true; other vehicles' Detection
	/// components set it when control passes to this vehicle.
	/// </summary>
	public bool pking;
	public GameObject carrierTruck;
	public GameObject truck1itSelf;
	public Transform tankbBodyCollider;
	public Transform tankbLoadDirt;
	public Transform tankbLoader;
	public  Camera UpperCamera;
	public GameObject buttonAnimationStart;
	public GameObject buttonCamChange;
	public Sprite buttonAni;
	public Sprite buttonAni2;
	public Sprite buttonCam2;
	/// <summary>
	/// Holds the stage of the last zone reached (1 Parking2, 2 Parking2b, 3 Parking3, 4 Parking3b);
	/// AnimationTruckOneStart uses it to pick the sequence to play.
	/// </summary>
	public int  animationStates;
	public bool animationStateCheck;
	public Transform innerCam;
	/// <summary>
	/// With pickTwoTime set, 0 means the first load is still pending and 1 means the next load ends
	/// in the handoff to the other vehicle.
	/// </summary>
	public int pickCounter;
	public Transform barrel_in2Obj, barrel;
	public Transform dirtPileCollider;
	public bool pickOneTime, pickTwoTime, pickThreeTime;
	public  bool beforeParkingCollision;
	AudioClip mudLift, mudDrop;
	AudioClip barrelLift, barrelDown;
	AudioClip parkingStarted;
	public  AudioSource audioSource;
	public  AudioSource asource;
	GameObject arrowSprite;
	BarrelScript barrelScript = new BarrelScript ();
	int layerMask = 8;
	public bool isCars;
	GUISkin guiSkinForLable;
	bool guiCheck;
	public Transform switchCameraButton;

	public GameObject gearLevel;

	void Awake () {
		// Looked up in Awake so that Start can cache the button's default sprite.
		buttonAnimationStart = GameObject.FindWithTag ("startani");
		gearLevel = GameObject.Find ("Gearlevel");
	}

	void Start () {
		if (carrierTruck) {
			// The carrier stays frozen until the Parking3 handler makes it dynamic.
			carrierTruck.rigidbody.isKinematic = true;
		}
		guiSkinForLable = (GUISkin)Resources.Load ("guiSkinForLable");
		buttonAni2 = Resources.Load <Sprite> ("_newgame/LIFT1");
		// Keeps the sprite the button has at load time, so Update can restore it on mouse release
		// after swapping in buttonAni2.
		buttonAni = buttonAnimationStart.GetComponent<SpriteRenderer> ().sprite;
		mudLift = (AudioClip)Resources.Load ("Sounds/mudDrop2");
		mudDrop = (AudioClip)Resources.Load ("Sounds/mudDrop");
		barrelLift = (AudioClip)Resources.Load ("Sounds/");
		barrelDown = (AudioClip)Resources.Load ("Sounds/");

		parkingStarted = (AudioClip)Resources.Load ("Sounds/parkingStarted");
		// Adds a second AudioSource at runtime. The helpers below set clips on it, but playback is
		// started through the legacy audio shortcut.
		asource = gameObject.AddComponent <AudioSource> ();
		asource.rolloffMode = AudioRolloffMode.Linear;

		if (tankbBodyCollider) {
			tankbBodyCollider.gameObject.GetComponent<BoxCollider> ().enabled = true;
		}

		if (tankbLoader) {
			tankbLoader.transform.rigidbody.isKinematic = true;
		}

		if (barrel_in2Obj) {
			barrel_in2Obj.gameObject.SetActive (false);
		}

		if (dirtParticles) {
			dirtParticles.gameObject.SetActive (false);
		}

		if (diggerArm) {
			anim = diggerArm.GetComponent <Animation> ();
		}
		gamePlayScript = new GamePlayScript ();
		cameraMain = GameObject.FindWithTag ("GamePlay");
		// Each reference is replaced by a fixed hierarchy-path lookup only if the field was
		// already assigned; a field left unassigned stays null.
		if (changeTruck) {
			changeTruck = GameObject.Find ("Cars/truck").transform;
		}
		if (truck1) {
			truck1 = GameObject.Find ("Cars/truck1").transform;
		}
		if (truck1Aram) {
			truck1Aram = GameObject.Find ("Cars/truck1/pviotArm").transform;
		}
		if (cameraTarget) {
			cameraTarget = GameObject.Find ("Cars/truck1/TruckTarget").transform;
		}
		UpperCamera = GameObject.FindWithTag ("MainCamera").camera;
		startDetection = false;
		start = Time.time;
		loading1 = (Texture2D)Resources.Load ("GamePlay/loading1", typeof(Texture2D));
		loading2 = (Texture2D)Resources.Load ("GamePlay/loading2", typeof(Texture2D));
		// This is the bar's full-width rect: it is centred horizontally at 100 scaled units from
		// the top and is 116 by 20 scaled units. Update refills it and OnGUI shrinks it.
		rect1 = new Rect (Screen.width / 2 - Utils.getX (116f) / 2, Utils.getY (100f), Utils.getX (116f), Utils.getY (20f));
	}

	void Update () {

		switch (emscreen) {
		case enMenuScreen.Truck1 :
			// A press over the sprite shows the pressed image, runs the current stage and disarms
			// the button until a zone handler or coroutine arms it again.
			if (Input.GetMouseButtonDown (0) && Mybutton.HitChecker (buttonAnimationStart, UpperCamera) && animationStateCheck == true) {
				buttonAnimationStart.GetComponent <SpriteRenderer> ().sprite = buttonAni2;
			 
				AnimationTruckOneStart (animationStates);
				print ("enum1");
				animationStateCheck = false;  

			}
			if (Input.GetMouseButtonUp (0) && Mybutton.HitChecker (buttonAnimationStart, UpperCamera)) {
				buttonAnimationStart.GetComponent <SpriteRenderer> ().sprite = buttonAni;
			}
			break;
		case enMenuScreen.Truck2 :
			if (Input.GetMouseButtonDown (0) && Mybutton.HitChecker (buttonAnimationStart, UpperCamera) && animationStateCheck == false) {
				AnimationTruckOneStart (animationStates);
				print ("enum2");
				animationStateCheck = false;
			}
			break;
		}

		// Zone detection stops entirely while the game is crashed, over or paused, and leaves
		// startDetection and the bar as they were.
		if (!GamePlayScript.isCrashed && !GamePlayScript.isGameOver && !GamePlayScript.isGamePaused) {
		
			// The ray runs along the negation of the local up axis held in right, so it points
			// below the vehicle and reaches 20 units.
			Vector3 right = transform.TransformDirection (Vector3.up);
			if (Physics.Raycast (transform.position, -right, out hit, 20)) {
				// Both zone handlers run on every hit, and their flags stop a zone from acting
				// again while the vehicle stays on it.
				VehicleA ();
				VehicleB ();
				// Staying on Parking with pking set keeps startDetection true, so OnGUI keeps
				// draining the bar; any other hit resets start and refills the bar to full width.
				if (hit.collider.name == "Parking" && !GamePlayScript.isCrashed && !GamePlayScript.isGameOver && pking) {
					if (!asource.isPlaying) {
						PlayDesireAudioClip (parkingStarted);
						audio.Play ();
					}
					startDetection = true;
					Debug.Log ("here in this section");
					Debug.DrawLine (transform.position, hit.point);
				} else {
					startDetection = false;

					start = Time.time;
					rect1.width = Utils.getX (116f);
				}
			} else if (hit.collider == null && startDetection == false) {
				start = Time.time;
				rect1.width = Utils.getX (116f);
				startDetection = false;
			} else {
				start = Time.time;
				rect1.width = Utils.getX (116f);
				startDetection = false;
			}
		}
	}

	RaycastHit hit;
	void VehicleB () {

		// Parking2b works only when the digger arm and its dirt are assigned. It disables the dirt
		// pile's collider, sets stage 2 and arms the button.
		if (hit.collider.name == "Parking2b" && parking2bCheck == false && diggerArm && diggerDirt) {
			ColOnOff (dirtPileCollider.gameObject, false);
			guiCheck = false;
			Debug.Log ("Parking 2b");
			rigidbody.isKinematic = true;
			// The snap keeps the vehicle's own height, takes the zone's x, z and rotation, and
			// freezes physics so the vehicle stays put during the animation.
			transform.position = new Vector3 (hit.collider.transform.position.x, transform.position.y, hit.collider.transform.position.z);
			transform.rotation = hit.collider.transform.rotation;
			parking2bCheck = true;
			animationStates = 2;
			animationStateCheck = true;

			// With two pickups, the tank body collider is disabled and Parking3b reopened only on
			// the visit where pickCounter is 1; with one pickup this happens on every visit.
			if (pickTwoTime) {
				if (pickCounter == 1) {

					tankbBodyCollider.gameObject.GetComponent <BoxCollider> ().enabled = false;
					parking3bCheck = false;
				}

			} else {
				tankbBodyCollider.gameObject.GetComponent <BoxCollider> ().enabled = false;
				parking3bCheck = false;
			}
		}

		// Arriving at Parking3b starts dumping at once, without the button: the crane clip plays,
		// DirtDownAnimation starts after 0.3 s and the dump sound after 1 s, and Parking2b
		// reopens.
		if (hit.collider.name == "Parking3b" && parking3bCheck == false) {
			transform.position = new Vector3 (hit.collider.transform.position.x, transform.position.y, hit.collider.transform.position.z);
			transform.rotation = hit.collider.transform.rotation;
			rigidbody.isKinematic = true;
			diggerArm.gameObject.GetComponent <Animation> ().PlayQueued ("AniDiggertcrain2B", QueueMode.PlayNow);
			StartCoroutine (DirtDownAnimation (0.3f));
			animationStates = 4;
			parking3bCheck = true;
			parking2bCheck = false;

			StartCoroutine (AnimationSound3bParking (1f));

			if (pickCounter == 1) {
				animationStateCheck = true;
			}
			animationStateCheck = false;
		}
	}

	void VehicleA () {

		if (hit.collider.name == "Parking2" && parking2Check == false) {

			isCars = true;
			Debug.Log ("<color=red> Parking 2 </color>" + hit.collider.name);
			// Turns the camera target 60 degrees about y each time this zone triggers.
			cameraTarget.Rotate (0, 60, 0);
			rigidbody.isKinematic = true;
			transform.position = new Vector3 (hit.collider.transform.position.x, transform.position.y, hit.collider.transform.position.z);
			transform.rotation = hit.collider.transform.rotation;
			animationStates = 1;
			// On the second visit with two pickups, the barrel is hidden and its loaded copy
			// barrel_in2Obj is shown.
			if (pickTwoTime) {
				if (pickCounter == 1) {
					parking3Check = false;
					if (barrel) {
						barrel.gameObject.SetActive (false);
					}
					if (barrel_in2Obj) {
						barrel_in2Obj.gameObject.SetActive (true);
					}
				}
			} else {
				parking3Check = false;
			}
			animationStateCheck = true;
			parking2Check = true;
			guiCheck = false;
		}

		if (hit.collider.name == "Parking3" && parking3Check == false) {
			Debug.Log ("Parking3");
			rigidbody.isKinematic = true;

			transform.position = new Vector3 (hit.collider.transform.position.x, transform.position.y, hit.collider.transform.position.z);
			// Parking3 aligns the vehicle to the inverse of the zone's rotation, not the zone's
			// rotation itself.
			transform.rotation = Quaternion.Inverse (hit.collider.transform.rotation);
			parking3Check = true;
			parking2Check = false;
			if (pickCounter == 1) {
				guiCheck = true;
			}

			animationStates = 3;
			animationStateCheck = true;
			// The carrier becomes dynamic so that physics moves it from here on.
			carrierTruck.rigidbody.isKinematic = false;

			StartCoroutine ("ButtonStop");
		
		}
	}

	/// <summary>
	/// One second after Parking3, disables the camera switch and hides its button.
	/// </summary>
	IEnumerator ButtonStop () {

		yield return new WaitForSeconds (1f);
		if (buttonCamChange) {
			buttonCamChange.gameObject.GetComponent <CameraSwitchScript> ().CameraEnableDisable (false);
			buttonCamChange.SetActive (false);
		}
		
	}

	/// <summary>
	/// Unity calls OnGUI several times per frame, so the drain per frame depends on the event
	/// count. If Utils.getX scales linearly, the bar empties after 116 / 0.4 = 290 calls.
	/// </summary>
	void OnGUI () {
		if (pickTwoTime && guiCheck) {
			GUI.skin = guiSkinForLable;
			GUI.Label (new Rect (Screen.width / 2 - 60, Screen.height / 2, 200, 50), "Go Pick Again");
		}
		if (startDetection && !GamePlayScript.isCrashed && !GamePlayScript.isGameOver && !GamePlayScript.isGamePaused) {
			if (rect1.width > 0) {
				rect1.width -= Utils.getX (0.4f);
				GUI.DrawTexture (new Rect (Screen.width / 2 - Utils.getX (116f) / 2, Utils.getY (100f),
                                       Utils.getX (116f), Utils.getY (20f)), loading1);
				// The texture coordinates crop loading2 to the same fraction as the remaining
				// width, so a half-width bar shows the left half of the image instead of squeezing
				// the whole image.
				GUI.DrawTextureWithTexCoords (rect1, loading2, new Rect (0, 0,
                                                                 rect1.width / Utils.getX (116f), 1));

			} else {
				startDetection = false;
				Debug.Log ("GameOver");
				// Once the bar is empty, startDetection is cleared so the message is sent once,
				// and the GamePlay object ends the game with UnsuccessfulPark.
				GameObject.FindGameObjectWithTag ("GamePlay").SendMessage ("SetGameOverWithCrash", GamePlayScript.GameOverReasons.UnsuccessfulPark);
			}
		}
	}

	IEnumerator ActiveOtherTruck (float t) {
		yield return new WaitForSeconds (t);
		changeTruck.gameObject.GetComponent <CarController> ().isGameStarted (true);
	}

	/// <summary>
	/// Setting speed to -1 and time to the clip length plays the arm clip backward from its last
	/// frame. The vehicle is then released, ParkingController is reactivated and the button is
	/// disarmed.
	/// </summary>
	IEnumerator ArmAnimationReverse (float t) {
		yield return new WaitForSeconds (t);
		truck1Aram.animation ["armanimationtruck2"].speed = -1;
		truck1Aram.animation ["armanimationtruck2"].time = truck1Aram.animation ["armanimationtruck2"].length;
		truck1Aram.gameObject.GetComponent <Animation> ().Play ("armanimationtruck2");
		rigidbody.isKinematic = false;
		cameraMain.GetComponent <ParkingController> ().ActiveAgain (true);
		animationStateCheck = false;
	}

	IEnumerator ChangeTruckDelay (float t) {
		yield return new WaitForSeconds (t);
		// The barrel is parented under changeTruck and given a Rigidbody, so it travels with that
		// truck under physics.
		GameObject barrelObject = GameObject.FindGameObjectWithTag ("barrel");
		barrelObject.transform.parent = changeTruck;
		barrelObject.AddComponent <Rigidbody> ();
		
		// The forward arm clip started at stage 3 is played backward here, in the same way as in
		// ArmAnimationReverse.
		truck1Aram.animation ["armanimationtruck"].speed = -1;
		truck1Aram.animation ["armanimationtruck"].time = truck1Aram.animation ["armanimationtruck"].length;
		truck1Aram.gameObject.GetComponent <Animation> ().Play ("armanimationtruck");
		// With two pickups, pickCounter 1 hands control to "truck". pickCounter 0 instead
		// relocates the barrel, moves the counter to 1 and frees this vehicle to fetch again.
		if (pickTwoTime) {
			if (pickCounter == 1) {
				if (carrierTruck) {
					carrierTruck.GetComponent <Detection> ().pking = true;
				}
				GameObject.FindGameObjectWithTag ("GamePlay").SendMessage ("ChangeCar", "truck");
				
				GameObject.FindGameObjectWithTag ("GamePlay").SendMessage ("StopGameObjects", false);
				
				GameObject.FindWithTag ("Cars").GetComponent <CarController> ().enabled = false;
		
				// Turning gearLevel off and on makes its components run OnDisable and then
				// OnEnable once more.
				gearLevel.SetActive(false);
				gearLevel.SetActive(true);
		
				cameraMain.GetComponent <ParkingController> ().ActiveAgain (true);
				
				pking = true;

							
			
			} else if (pickCounter == 0) {
				barrelPrefab.gameObject.GetComponent <BarrelScript> ().ChangeLocationBarrel (true);
				if (pickTwoTime) {
					pickCounter++;
				}
			
				rigidbody.isKinematic = false;
				animationStateCheck = false;
			}

		} else {
			if (carrierTruck) {
				carrierTruck.GetComponent <Detection> ().pking = true;
			}
			GameObject.FindGameObjectWithTag ("GamePlay").SendMessage ("ChangeCar", "truck");
			
			GameObject.FindGameObjectWithTag ("GamePlay").SendMessage ("StopGameObjects", false);
			
			GameObject.FindWithTag ("Cars").GetComponent <CarController> ().enabled = false;
		
			gearLevel.SetActive(false);
			gearLevel.SetActive(true);
			
			cameraMain.GetComponent <ParkingController> ().ActiveAgain (true);
			
			pking = true;
			animationStateCheck = false;

		}
	
	}

	/// <summary>
	/// Half a second after stage 2 starts, shows the dirt on the digger and lets the vehicle move
	/// again.
	/// </summary>
	IEnumerator DiggerArmAnimation (float t) {
		yield return new WaitForSeconds (t);
		
		diggerDirt.gameObject.SetActive (true);
		
		cameraMain.GetComponent <ParkingController> ().ActiveAgain (true);
		rigidbody.isKinematic = false;
		
	}

	/// <summary>
	/// With t = 0.3, particles appear at 0.3 s, loaded dirt at 0.3 + 1.1 = 1.4 s (growing over 3
	/// s), and the particles turn off at 4.4 s.
	/// </summary>
	IEnumerator DirtDownAnimation (float t) {
		yield return new WaitForSeconds (t);
		if (dirtParticles) {
			dirtParticles.gameObject.SetActive (true);
			yield return new WaitForSeconds (t + 0.8f);
			if (tankbBodyCollider) {
				if (tankbLoadDirt) {
					tankbLoadDirt.gameObject.SetActive (true);
					if (pickCounter == 0) {
						// The first load sets guiCheck, so the "Go Pick Again" label appears when
						// pickTwoTime is set; the second load grows to a different scale.
						iTween.ScaleTo (tankbLoadDirt.gameObject, iTween.Hash ("scale", new Vector3 (0.01411914f, 0.01411914f, 0.01411914f), "time", 3f, "easeType", iTween.EaseType.easeOutSine));
						guiCheck = true;
					}
					if (pickCounter == 1) {
						iTween.ScaleTo (tankbLoadDirt.gameObject, iTween.Hash ("scale", new Vector3 (0.01211914f, 0.01911914f, 0.01911914f), "time", 3f, "easeType", iTween.EaseType.easeOutSine));
					}
				}
				tankbBodyCollider.gameObject.GetComponent <BoxCollider> ().enabled = true;
			}
			diggerDirt.gameObject.SetActive (false);
			yield return new WaitForSeconds (3);
			dirtParticles.gameObject.SetActive (false);
			// After the final load, control passes to "truckb". Turning its CarController off and
			// on runs that controller's enable logic again.
			if (pickCounter == 1) {
				if (tankbLoader) {
					tankbLoader.GetComponent <Detection> ().pking = true;
				}
				if (innerCam) {
					innerCam.gameObject.GetComponent <CameraSwitchScript> ().CameraEnableDisable (false);
					innerCam.gameObject.SetActive (false);
				}
			
				GameObject.FindGameObjectWithTag ("GamePlay").SendMessage ("ChangeCarb", "truckb");
			
				GameObject.FindGameObjectWithTag ("GamePlay").SendMessage ("StopGameObjects", false);
			
				GameObject.FindWithTag ("Cars").GetComponent <CarController> ().enabled = false;
				if (tankbLoader) {
					tankbLoader.GetComponent <CarController> ().enabled = false;
					tankbLoader.GetComponent <CarController> ().enabled = true;
					gearLevel.SetActive(false);
					gearLevel.SetActive(true);
				}
            
            
				tankbLoader.transform.rigidbody.isKinematic = false;
				cameraMain.GetComponent <ParkingController> ().ActiveAgain (true);
			} else if (pickCounter == 0) {
				if (pickTwoTime) {
					pickCounter++;
					rigidbody.isKinematic = false;
				} else {
					if (tankbLoader) {
						tankbLoader.GetComponent <Detection> ().pking = true;
					}
					if (innerCam) {
						innerCam.gameObject.GetComponent <CameraSwitchScript> ().CameraEnableDisable (false);
						innerCam.gameObject.SetActive (false);
					}
				
					GameObject.FindGameObjectWithTag ("GamePlay").SendMessage ("ChangeCarb", "truckb");
				
					GameObject.FindGameObjectWithTag ("GamePlay").SendMessage ("StopGameObjects", false);
				
					GameObject.FindWithTag ("Cars").GetComponent <CarController> ().enabled = false;
					if (tankbLoader) {
						tankbLoader.GetComponent <CarController> ().enabled = false;
						tankbLoader.GetComponent <CarController> ().enabled = true;
					
						gearLevel.SetActive(false);
						gearLevel.SetActive(true);
					}
				
					tankbLoader.transform.rigidbody.isKinematic = false;
					cameraMain.GetComponent <ParkingController> ().ActiveAgain (true);
				}
			}
		}
      
	}

	/// <summary>
	/// Each stage also needs its zone flag. Stages 3 and 4 clear that flag, so a second tap cannot
	/// start them twice.
	/// </summary>
	void AnimationTruckOneStart (int a) {

		if (a == 1 && parking2Check == true) {//START  PARKING2
			if (!asource.isPlaying) {
				PlayDesireAudioClip (mudLift);
				audio.Play ();
			}
			truck1Aram.gameObject.GetComponent <Animation> ().Play ();
			// The raised arm is lowered again after 6 s.
			StartCoroutine (ArmAnimationReverse (6f));
		}
		if (a == 2 && parking2bCheck == true) {
			if (!asource.isPlaying) {
				PlayDesireAudioClip (mudLift);
				asource.loop = false;
				audio.Play ();
			}
			Debug.Log ("<color=red>error</color>");
			diggerArm.GetComponent <Animation> ().Play ();
			StartCoroutine (DiggerArmAnimation (0.5f));
		}

		if (a == 3 && parking3Check == true) {//START  PARKING3
			
			truck1Aram.animation ["armanimationtruck"].speed = 1;
			truck1Aram.gameObject.GetComponent <Animation> ().Play ("armanimationtruck");
			StartCoroutine (ChangeTruckDelay (4f));
			parking3Check = false;
			
		}
		if (a == 4 && parking3bCheck == true) {
		
			diggerArm.gameObject.GetComponent <Animation> ().PlayQueued ("AniDiggertcrain2B", QueueMode.PlayNow);

			StartCoroutine (DirtDownAnimation (0.3f));
			parking3bCheck = false;
		}
	
	}

	public void ColOnOff (GameObject obj, bool a) {
		// obj must carry a BoxCollider.
		obj.GetComponent <BoxCollider> ().enabled = a;
	}

	void OnCollisionEnter (Collision col) {
		
		if (col.collider.name == "body") {

			GameObject.FindGameObjectWithTag ("GamePlay").SendMessage ("SetGameOverWithCrash", GamePlayScript.GameOverReasons.CrashWithTruck);
			Debug.Log ("tank hit");
		}
		// isCars is set at Parking2, so hitting a barrel ends the game only before this vehicle
		// has reached that zone.
		if (transform.tag == "Cars" && !isCars) {

			if (col.collider.name == "Barrel" || col.collider.name == "Barrel0") {
				
				GameObject.FindGameObjectWithTag ("GamePlay").SendMessage ("SetGameOverWithCrash", GamePlayScript.GameOverReasons.CrashWithTruck);
				
			}
		}
	}

	/// <summary>
	/// Only assigns the clip; callers start playback themselves.
	/// </summary>
	void PlayDesireAudioClip (AudioClip desireClip) {
		asource.clip = desireClip;
		
	}

	/// <summary>
	/// With t = 1, looping mudDrop starts at 1 s if nothing is playing and stops at 1 + 3 = 4 s.
	/// </summary>
	IEnumerator AnimationSound3bParking (float t) {
		yield return new WaitForSeconds (t);
		if (!asource.isPlaying) {
			PlayDesireAudioClip (mudDrop);
			asource.loop = true;
			audio.Play ();
		}
		yield return new WaitForSeconds (t + 2f);
		if (asource.isPlaying) {
			audio.Stop ();
		}
		
	}

	/// <summary>
	/// Same timing as the Parking3b sound, but the clip does not loop.
	/// </summary>
	IEnumerator AnimationSound3Parking (float t) {
		yield return new WaitForSeconds (t);
		if (!asource.isPlaying) {
			PlayDesireAudioClip (mudDrop);
			audio.Play ();
		}
		yield return new WaitForSeconds (t + 2f);
		if (asource.isPlaying) {
			audio.Stop ();
		}
		
	}
      
}
