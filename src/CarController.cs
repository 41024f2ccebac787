/*
 * Drives a wheeled vehicle from on-screen pedal and gear objects: each frame Update raycasts the
 * mouse (in the editor) or each touch through the camera named hcamera, turns hits on objects
 * named Gas, Break and Gearlevel into lasting gas/brake flags and a gear toggle, then converts
 * them into WheelCollider torque and spins the wheel meshes. Nothing runs until
 * isGameStarted(true), and pausing or game over stops input. Collisions report crashes to
 * GamePlayScript, with a half-second cooldown after each hit. Two looping audio sources play idle
 * and revving sounds, revving only while gas is held.
 */
using UnityEngine;

public class CarController : MonoBehaviour
{
    public Transform[] wheels;
    public Transform[] frdisks;
    public Transform[] tyre;
    public Transform[] handle;

    public float enginePower = 30;
    public float maxSteer = 30;
	public float divider=30;
	
	private string gearstring="Forward";
	private GameObject car;
	public Vector3 Center_of_Mass;
	public Vector3 Center_of_Mass_Break;
	public float power, brake, steer;
	public bool isForwardGear;
	private int keypressed;

    public GameObject gas, breakpad, gear, gear_base;
    

    private Camera hcamera;
    private bool apply_gas = false;
    private bool apply_brakes = false;
    private bool isPaused=false;

	CarController carscript;

	private Vector3 v3StartRot;
	private Vector2 v2Axis;
	private float fStartAngle = 0.0f;
	private bool flag;
	Vector2 lastMousePosition;
	public float totalRotation =0;
	private bool reachedMaxRotation=false;
	private bool isMouseUp;

    private bool isCollisionEnable = true;
    private string previousCollider = string.Empty;

	RuntimePlatform platform;

	RaycastHit hit;
	RaycastHit hit2;
	Ray ray;
	
	bool isGameOver;

    public bool isFourWheelDrive = false;

	bool isGameStart;

	public AudioClip sound_carIdle;
	public AudioClip sound_raceUp;
	public AudioSource carIdle_audio;
	public AudioSource raceUp_audio;

    float timeToCollide=0f;

    Texture2D handleTexture;
    Rect handleRect;

	bool touchDown;
	
	
	
	
    void Start()
    {     
        timeToCollide = Time.timeSinceLevelLoad;   
        isCollisionEnable = true;

        rigidbody.centerOfMass = Center_of_Mass;
		isForwardGear = true;
        apply_gas = false;
        apply_brakes = false;
		platform = Application.platform;

		carscript = (CarController)transform.GetComponent("CarController");
		flag = false;

		isGameStart = false;
		gas = GameObject.Find("Gas");
		breakpad = GameObject.Find("Break");
		gear = GameObject.Find("Gearlevel");
		gear_base = GameObject.Find ("Gear_Base");

        // Fixed pedal scales, then each control is moved to a set distance from the right screen
        // edge while keeping its screen y and depth; for example, gas sits Utils.getX(70) pixels
        // left of the edge.
        breakpad.transform.localScale = new Vector3(7.5f, 7.5f, 7f);
        gas.transform.localScale = new Vector3(4f, 4f, 4f);

        Vector3 screenpos = Camera.main.WorldToScreenPoint(gas.transform.position);
        screenpos.x = Screen.width - Utils.getX(70f);
        Vector3 worldPosition = Camera.main.ScreenToWorldPoint(screenpos);
        gas.transform.position = worldPosition;
        screenpos = Camera.main.WorldToScreenPoint(breakpad.transform.position);
		screenpos.x = Screen.width - Utils.getX(180f);
        worldPosition = Camera.main.ScreenToWorldPoint(screenpos);
        breakpad.transform.position = worldPosition;
        screenpos = Camera.main.WorldToScreenPoint(GameObject.Find("gear").transform.position);
				screenpos.x = Screen.width - Utils.getX(80f);
        worldPosition = Camera.main.ScreenToWorldPoint(screenpos);
        GameObject.Find("gear").transform.position = worldPosition;

		
        
        // Rays in Update are cast from this camera, so the scene needs a camera named hcamera.
        for (int i = 0; i < Camera.allCameras.Length; i++)
        {
            if (Camera.allCameras[i].name == "hcamera")
            {
		hcamera = Camera.allCameras[i];
            }
        }
        // Stored steer setting turned into a divisor: the default 10 gives 270/10 = 27, and a
        // setting of 30 gives 9.
        divider = 270.00f / PlayerPrefs.GetInt("steer", 10);
        enginePower = PlayerPrefs.GetInt("engine", 30);
        isFourWheelDrive = PlayerPrefs.GetInt("fourwheeldrive") == 1;
		
		sound_carIdle = Resources.Load ("Sounds/Car Idle",typeof(AudioClip)) as AudioClip;
		sound_raceUp = Resources.Load ("Sounds/Car RaceUp", typeof(AudioClip)) as AudioClip;

        handleTexture = (Texture2D)Resources.Load("handle", typeof(Texture2D));
		
		
		
		carIdle_audio = gameObject.AddComponent<AudioSource>();
		carIdle_audio.clip = sound_carIdle;
		carIdle_audio.playOnAwake = false;
		carIdle_audio.volume = 1.0f;
		carIdle_audio.loop = true;
		carIdle_audio.rolloffMode = AudioRolloffMode.Linear;
        // The idle loop starts two seconds after start; the revving sound in Update is toggled
        // only while this loop is playing on touch devices.
        carIdle_audio.PlayDelayed(2f);


		raceUp_audio = gameObject.AddComponent<AudioSource>();
		raceUp_audio.clip = sound_raceUp;
		raceUp_audio.playOnAwake = false;
        raceUp_audio.pitch = 1.0f;
		raceUp_audio.loop = true;
        // Revving stays silent until the gas pedal is held.
        raceUp_audio.Stop();
        raceUp_audio.rolloffMode = AudioRolloffMode.Linear;

    }
    bool isInBounds(Vector2 position)
    {
        Vector2 mousePosition = new Vector2(position.x, Screen.height - position.y);
        return handleRect.Contains(mousePosition);
    }
	/// <summary>
	/// Also shows or hides the four controls; Update ignores all input while this is false.
	/// </summary>
	public void isGameStarted(bool started)
	{
		isGameStart =started;
        gas.SetActive(started);
        breakpad.SetActive(started);
        gear.SetActive(started);
        gear_base.SetActive(started);
	}

    void Update()
    {
        // The truck's lower centre of mass is reapplied every frame, overriding inspector values.
        if (transform.name == "truckb")
        {
            Center_of_Mass = new Vector3(0, -2, 0);
            Center_of_Mass_Break = new Vector3(0, -2, 0);
        }
        if (!isPaused && !isGameOver && isGameStart)
        {
            ray = hcamera.ScreenPointToRay(Input.mousePosition);
            if (Input.touchCount > 0)
            {
                ray = hcamera.ScreenPointToRay(Input.GetTouch(0).position);
            }
            // Reset each frame so the braking centre of mass set below lasts only while the brake
            // is held.
            rigidbody.centerOfMass = Center_of_Mass;
			// Pedals return to their rest angle each frame; the pressed angle is set again below
			// if the pedal is active.
			gas.transform.localRotation = Quaternion.Euler (90f, 180f, 0f);
            breakpad.transform.localRotation = Quaternion.Euler(90f, 180f, 0f);
            // Torques are rebuilt every frame from apply_gas/apply_brakes, which persist between
            // frames until released.
            power = 0;
            brake = 0;

            int i = 0;
            Touch touch;
            int numTouches = Input.touches.Length;
            switch(numTouches){
			// On phones, lifting every finger releases both pedals even if no Ended touch was
			// raycast onto a pedal.
			case 0:			
				if(platform==RuntimePlatform.Android || platform==RuntimePlatform.IPhonePlayer)
				{
					power = 0;
					brake = 0;
					apply_brakes = false;
					apply_gas = false;
				}
				break;
			default:
				break;
			}
			touchDown = false;
			// Only the editors use the mouse; every other platform goes through the touch branch.
			if (platform==RuntimePlatform.OSXEditor ||platform==RuntimePlatform.WindowsEditor)
			{
				ray = hcamera.ScreenPointToRay(Input.mousePosition);
				if(Physics.Raycast(ray,out hit))
				{
					// Gas is checked while the button is held, but brake and gear only on the
					// press frame; brake still persists through apply_brakes.
					if(Input.GetMouseButton (0))
					{
						if (hit.collider.gameObject.name=="Gas"){
							apply_gas = true;
							apply_brakes = false;
							touchDown=true;
						}
					}
					if(Input.GetMouseButtonDown(0))
					{
						if(hit.collider.gameObject.name=="Break")
						{
							apply_brakes  = true;
							apply_gas = false;	
						}
						if (hit.collider.gameObject.name=="Gearlevel"){
							if (isForwardGear==true){
								hit.collider.gameObject.animation.Play("GearDownAnimation");}
							else{
								hit.collider.gameObject.animation.Play("GearUpAnimation");}
							// The gear flips once per press; the animation shows the new position.
							isForwardGear = !isForwardGear;
						}
					}
					if(Input.GetMouseButtonUp(0) && Physics.Raycast(ray,out hit))
					{
						if(hit.collider.gameObject.name=="Gas" || hit.collider.gameObject.name=="Break")
						{
							power = 0;
							brake = 0;
							apply_brakes = false;
							apply_gas = false;
						}
					}
				}
				// Any release, even off the pedals, clears both flags.
				if(Input.GetMouseButtonUp(0))
				{
					apply_brakes = false;
					apply_gas = false;
				}
				if(touchDown==true)
				{
					if(raceUp_audio.isPlaying==false)
					{
						raceUp_audio.Play();
					}
				}
				else if(touchDown==false)
				{
					raceUp_audio.Stop();
				}
			}
            else
            {
                // First pass: a touch that begins on a pedal selects it and cancels the other; one
                // that ends on either pedal releases both.
                for (i = 0; i < numTouches && !isGameOver; i++)
                {
                    touch = Input.GetTouch(i);
                    ray = hcamera.ScreenPointToRay(Input.GetTouch(i).position);
                    if (Physics.Raycast(ray, out hit))
                    {
                        if (touch.phase == TouchPhase.Began)
                        {
                            if (hit.collider.gameObject.name == "Gas")
                            {
                                apply_gas = true;
                                apply_brakes = false;
                            }
                            if (hit.collider.gameObject.name == "Break")
                            {
                                apply_brakes = true;
                                apply_gas = false;
                            }
                            if (hit.collider.gameObject.name=="Gearlevel"){
                                if (isForwardGear==true){
                                    hit.collider.gameObject.animation.Play("GearDownAnimation");
                                }
                                else{
                                    hit.collider.gameObject.animation.Play("GearUpAnimation");
                                }
                                isForwardGear = !isForwardGear;
							}
                        }
                        else if (touch.phase == TouchPhase.Ended)
                        {
                            if (hit.collider.gameObject.name == "Gas" || hit.collider.gameObject.name == "Break")
                            {
                                power = 0;
                                brake = 0;
                                apply_brakes = false;
                                apply_gas = false;
                            }
                        }
                    }
				}
				touchDown = false;
                // Second pass only decides the revving sound: true if any current touch lies over
                // Gas.
                for (i = 0; i < numTouches && !isGameOver; i++)
                {
                	touch = Input.GetTouch(i);
                	ray = hcamera.ScreenPointToRay(Input.GetTouch(i).position);
                    if (Physics.Raycast(ray, out hit))
                    {
                    	if(hit.collider.gameObject.name == "Gas")
                    	{
                    		touchDown=true;
							break;
                    	}
                    }	
                }
                if(carIdle_audio.isPlaying && touchDown)
				{
					if(raceUp_audio.isPlaying==false)
					{
						raceUp_audio.Play();
					}
				}
				else if(carIdle_audio.isPlaying && touchDown==false)
				{
					raceUp_audio.Stop();
				}
			}
            // Gas takes priority over brake; the sign follows the gear, so 0.6 times enginePower
            // 30 gives 18 forward or -18 in reverse.
            if (apply_gas)
            {
                gas.transform.localRotation = Quaternion.Euler(65f, 180f, 0f);
                if (isForwardGear == true)
                {
                power=0.6f;
                }
                else
                {
                power=-0.6f;
                }
            }
            else if (apply_brakes)
            {
                breakpad.transform.localRotation = Quaternion.Euler(115f, 180f, 0f);
                rigidbody.centerOfMass = Center_of_Mass_Break;
                // Brake torque scales with mass: a 1000 kg body gets 60.
                brake = rigidbody.mass*0.06f;
            }

			power = power * enginePower * 1f;
			// Only colliders 0 and 1 steer; steer is a public field set from outside this code.
			GetCollider(0).steerAngle = steer;
			GetCollider(1).steerAngle = steer;
			
			// While braking, rear motor torque is cut and all four wheels brake.
			if (brake > 0)
			{
				GetCollider(0).brakeTorque = brake;
				GetCollider(1).brakeTorque = brake;
				GetCollider(2).brakeTorque = brake;
				GetCollider(3).brakeTorque = brake;
				GetCollider(2).motorTorque = 0;
				GetCollider(3).motorTorque = 0;
			}
			else
			{
				GetCollider(0).brakeTorque = 0;
				GetCollider(1).brakeTorque = 0;
				GetCollider(2).brakeTorque = 0;
				GetCollider(3).brakeTorque = 0;
				// Rear wheels (2, 3) always drive; four-wheel drive adds the front pair.
				GetCollider(2).motorTorque = power;
				GetCollider(3).motorTorque = power;
				if (isFourWheelDrive)
				{
					GetCollider(0).motorTorque = power;
					GetCollider(1).motorTorque = power;
				}
			}

			// Front disk meshes turn to the collider steering angle.
			frdisks[0].localRotation = Quaternion.Euler(0, GetCollider(0).steerAngle, 0);
			frdisks[1].localRotation = Quaternion.Euler(0, GetCollider(1).steerAngle, 0);

			// rpm × 6 converts revolutions per minute to degrees per second (360/60), so 100 rpm
			// spins 600 degrees per second; six wheels and six tyres must be assigned.
			tyre[0].Rotate(GetCollider(0).rpm * 6 * Time.deltaTime, 0, 0);
			tyre[1].Rotate(GetCollider(1).rpm * 6 * Time.deltaTime, 0, 0);
			tyre[2].Rotate(GetCollider(2).rpm * 6 * Time.deltaTime, 0, 0);
			tyre[3].Rotate(GetCollider(3).rpm * 6 * Time.deltaTime, 0, 0);
			tyre[4].Rotate(GetCollider(4).rpm * 6 * Time.deltaTime, 0, 0);
			tyre[5].Rotate(GetCollider(5).rpm * 6 * Time.deltaTime, 0, 0);

            // Crash detection turns back on 0.5 s after the last recorded contact time.
            if ((Time.timeSinceLevelLoad - timeToCollide) > 0.5f)
            {
                if (!isCollisionEnable)
                {
                    isCollisionEnable = true;
                }
            }
        }
    }
	public void stopAllSounds()
	{
		carIdle_audio.Stop();
		raceUp_audio.Stop();
	}
	/// <summary>
	/// Looks the component up on every call.
	/// </summary>
	WheelCollider GetCollider(int n)
	{
		return wheels[n].gameObject.GetComponent<WheelCollider>();
	}
	
	/// <summary>
	/// Clears input and holds the car with brake torque of mass × 0.8 on four wheels, e.g. 800 for
	/// 1000 kg.
	/// </summary>
	void Pause(bool val){
		isPaused = val;
		power = 0;
		brake = 0;
		apply_brakes = false;
		apply_gas = false;
        GetCollider(0).brakeTorque = rigidbody.mass* 0.8f;
        GetCollider(1).brakeTorque = rigidbody.mass * 0.8f;
        GetCollider(2).brakeTorque = rigidbody.mass * 0.8f;
        GetCollider(3).brakeTorque = rigidbody.mass * 0.8f;
		GetCollider(2).motorTorque = 0;
		GetCollider(3).motorTorque = 0;
	}

    void SetGameOverWithCrash(bool val)
    {
        isGameOver = val;
    }
    /// <summary>
    /// A non-terrain hit while enabled starts the cooldown; any contact involving a part tagged
    /// Collider ends the game with crash code 0.
    /// </summary>
    void OnCollisionEnter(Collision collision)
    {
        if (isCollisionEnable && (collision.collider.tag != "Terrain"))
        {
            timeToCollide = Time.timeSinceLevelLoad;
            isCollisionEnable = false;
            
            for (int i = 0; i < collision.contacts.Length; i++)
            {
                ContactPoint contactPoint = collision.contacts[i];
                if (contactPoint.thisCollider.tag == "Collider" || contactPoint.otherCollider.tag == "Collider")
                {
                    GameObject gameplay = GameObject.FindGameObjectWithTag("GamePlay");
                    GamePlayScript gameplayscript = gameplay.GetComponent<GamePlayScript>();
			gameplayscript.SetGameOverWithCrash(0);
                    break;
                }
            }
        }
        else
        {
            // Terrain contact, or any hit during the cooldown, refreshes the timestamp, so
            // continued contact keeps detection off.
            timeToCollide = Time.timeSinceLevelLoad;
        }
    }

    /// <summary>
    /// Resting on terrain with a part tagged Collider2 sets life to 0, marks game over and reports
    /// crash code 3, once per game because of the isGameOver check.
    /// </summary>
    void OnCollisionStay(Collision collision)
    {
        if (collision.collider.tag == "Terrain" && !GamePlayScript.isGameOver)
        {
            
            for (int i = 0; i < collision.contacts.Length; i++)
            {
                ContactPoint contactPoint = collision.contacts[i];
                if (contactPoint.thisCollider.tag == "Collider2" || contactPoint.otherCollider.tag == "Collider2")
                {
                    GameObject gameplay = GameObject.FindGameObjectWithTag("GamePlay");
                    GamePlayScript gameplayscript = gameplay.GetComponent<GamePlayScript>();
                    GamePlayScript.life = 0;
                    GamePlayScript.isGameOver = true;
		gameplayscript.SetGameOverWithCrash(3);
                    break;
                }
            }
        }
    }

    /// <summary>
    /// These three helpers look only at the first touch.
    /// </summary>
    bool isTouchDown()
    {
        if (Input.touchCount > 0)
            if (Input.GetTouch(0).phase == TouchPhase.Began)
                return true;
        return false;
    }
    bool isTouchMoved()
    {
        if (Input.touchCount > 0)
            if (Input.GetTouch(0).phase == TouchPhase.Moved)
                return true;
        return false;
    }
    bool isTouchEnded()
    {
        if (Input.touchCount > 0)
            if (Input.GetTouch(0).phase == TouchPhase.Ended)
                return true;
        return false;
    }
    public bool ApplyBreaks()
    {
        return true;
    }
}
