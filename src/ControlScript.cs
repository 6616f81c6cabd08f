/*
 * Drives the player object. Each physics step it turns toward the nearest object tagged
 * "Checkpoint uncleared", applies keyboard, touch or joystick steering, and moves forward at a
 * speed chosen by ScoringScript.Life and SlowDown. Start holds the speed at zero for 2.5 seconds,
 * then starts the music, and half a second later sets Started, which gates all input. Entering a
 * checkpoint retags it as cleared and adds score. It also starts coroutines that raise the
 * "+2"/"+1" flags read by GUI_Game and blink the player material. Much of the state is static so
 * other scripts can read it, and Start resets several of those statics for each scene.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]

public class ControlScript : MonoBehaviour 
{

	/// <summary>
	/// Set true half a second after movement begins; steering input and GUI_Game's pre-start arrows
	/// both key off it. Being static, it keeps its value across scene loads until Start resets it.
	/// </summary>
	public static bool Started = false;
	private bool KeyboardControl;
	public GameObject Scripts;
	
	[Space(10)]


	public AudioSource BackgroundMusic;
	public AudioSource ClearedSound;
	public AudioSource StartSound;
	
	/// <summary>
	/// Zero during the intro delay, then 50; it also shortens the score popup time in
	/// ShowHowMuchScoreFunction.
	/// </summary>
	public static float PlayerSpeed;
	float RotationSpeed; 
	private Transform target;
	
	/// <summary>
	/// Multiplier used while Life is 1, here and in FollowerScript; 1.25 turns a speed of 50 into
	/// 62.5 units per second.
	/// </summary>
	public static float IncreasedSpeedFactor;

	/// <summary>
	/// Loaded from PlayerPrefs: 0 is normal, 1 swaps the roll direction and the start arrows in
	/// GUI_Game.
	/// </summary>
	public static int InvertedControls;
	
	/// <summary>
	/// With Life 1 the player does not roll; input only sets these flags, and they are cleared when
	/// nothing is pressed.
	/// </summary>
	public static bool SteeringLeft;
	public static bool SteeringRight;
		
	public Renderer MeteoritePlayerPrefab;
	
	/// <summary>
	/// Selects which of the four materials MeteoritePlayerColorBlink tints, 0 to 3.
	/// </summary>
	int SelectedMode;
	
	public Material MaterialMeteoritePlayer;
	public Material MaterialMeteoritePlayerWireframe1;
	public Material MaterialMeteoritePlayerWireframe2;
	public Material MaterialMeteoritePlayerWireframe3;

	/// <summary>
	/// While true, movement runs at half PlayerSpeed whatever Life is; Update schedules it to clear
	/// after 1.5 seconds.
	/// </summary>
	public static bool SlowDown;

	/// <summary>
	/// Limits the score popups: counters 0, 1 and 2 pass the &lt;= 2 check, so each kind shows
	/// three times and later points are added silently.
	/// </summary>
	int DoubleScoreCounter;
	int SingleScoreCounter;

	public static bool ShowHowMuchScoreDouble;
	public static bool ShowHowMuchScoreSingle;

	private Transform myTransform;

	public virtual void Awake()
	{
		myTransform = transform;
	}
	public virtual IEnumerator Start()
	{	
		// Together the two checks just copy the switch's flag, so KeyboardControl always ends up
		// equal to it.
		if (Scripts.GetComponent<KeyboardControlSwitch>().KeyboardControl)
		{
			KeyboardControl = true;
		}
		
		if (!Scripts.GetComponent<KeyboardControlSwitch>().KeyboardControl)
		{
			KeyboardControl = false;
		}
		
		// GetInt returns 0 for a key never saved, so the defaults are mode 0 and normal controls.
		SelectedMode = PlayerPrefs.GetInt("SelectedMode");
		InvertedControls = PlayerPrefs.GetInt("InvertedControls");
	
		Started = false;
		
		PlayerSpeed = 0f;
		RotationSpeed = 5f;
		
		IncreasedSpeedFactor = 1.25f;
		
		// The player sits still for 2.5 s; Started waits a further 0.5 s after motion begins, so
		// steering only starts once the player is moving.
		yield return new WaitForSeconds(2.5f);
		
		PlayerSpeed = 50f;
		
		BackgroundMusic.Play();
		
		yield return new WaitForSeconds(0.5f);
		
		Started = true;
	}	
	
	public virtual void FixedUpdate () 
	{

		// Captured before the homing turn below. Later only its z (roll) is written back onto the
		// turned orientation, so homing sets the heading and input sets the roll.
		Vector3 euler = transform.eulerAngles; 
		
		
		
		//Find Closest Waypoint

		GameObject[] AllWaypoints = GameObject.FindGameObjectsWithTag("Checkpoint uncleared");
		// Squared distances keep the same ordering without square roots. If no uncleared
		// checkpoint exists, target keeps whatever it held last.
		GameObject closest = null; 
		float distance = Mathf.Infinity; 
		Vector3 position = transform.position;
		foreach (GameObject waypoint in AllWaypoints)
		{ 
			Vector3 diff = waypoint.transform.position - position; 
			float curDistance = diff.sqrMagnitude; 
			if (curDistance < distance)
			{ 
				closest = waypoint; 
				distance = curDistance; 
			} 
		}
		if (closest != null) 
		{
			target = closest.transform;
		}

		
		// Inside FixedUpdate Time.deltaTime returns the fixed step, so at 5 rad/s and a 0.02 s
		// step the heading turns at most 0.1 rad per step.
		if(target != null)
		{
			// Grab the direction
			Vector3 direction = target.position - transform.position;
			
			// Fetch this frame's travel amount
			float singleStep = RotationSpeed * Time.deltaTime;
			
			// Grab our temporary vector which gives us the step in our allowed direction.
			Vector3 rotation = Vector3.RotateTowards(transform.forward, direction, singleStep, 0f);

			// Draw vector for debugging (not final game)
			Debug.DrawRay(transform.position, rotation, Color.red);

			// Adjust rotation of our object
			transform.rotation = Quaternion.LookRotation(rotation);
		}

		
		// GetAxisRaw yields exactly -1, 0 or 1 for key input, so the equality tests below cover
		// every case.
		if (KeyboardControl && Started && !ScoringScript.GameOver )
		{
			
			
			if (Input.GetAxisRaw ("Horizontal") == -1f )
			{
				
				if (ScoringScript.Life == 2)
				{
					if (InvertedControls == 0)
					{
						// At a 0.02 s fixed step this rolls 6 degrees per step.
						euler.z -= 300 * Time.fixedDeltaTime;
					}
				
					if (InvertedControls == 1)
					{
						euler.z += 300 * Time.fixedDeltaTime;
					}
				}
					
				
				if (ScoringScript.Life == 1)
				{
					SteeringLeft = true;
					SteeringRight = false;
				}
				
			}
			
			
			if (Input.GetAxisRaw ("Horizontal") == 1f )
			{	
				
				if (ScoringScript.Life == 2)
				{
					if (InvertedControls == 0)
					{
						euler.z += 300 * Time.fixedDeltaTime;
					}
				
					if (InvertedControls == 1)
					{
						euler.z -= 300 * Time.fixedDeltaTime;
					}
				}
				
				if (ScoringScript.Life == 1)
				{
					SteeringLeft = false;
					SteeringRight = true; 
				}
				
				
			}
			
			// Releasing the keys clears both flags; pressing a direction replaces them only when
			// Life is 1.
			if (Input.GetAxisRaw ("Horizontal") == 0f ) 
			{
				
				SteeringLeft = false;
				SteeringRight = false;
				
			}	
			
		}
		
		
		if (!KeyboardControl && Started && !ScoringScript.GameOver )
		{
			
			// && binds before ||, so joystick button 11 steers left on its own. Otherwise exactly
			// one touch on the left half (integer half of the width) is needed.
			if (Input.touchCount == 1 && Input.GetTouch(0).position.x < Screen.width/2 || Input.GetKey(KeyCode.JoystickButton11))
				
			{
				
				if (ScoringScript.Life == 2)
				{
					if (InvertedControls == 0)
					{
						// Touch and joystick roll at 250 degrees per second, 5 degrees per 0.02 s
						// step.
						euler.z -= 250 * Time.fixedDeltaTime;
					}
				
					if (InvertedControls == 1)
					{
						euler.z += 250 * Time.fixedDeltaTime;
					}
				}
				
				
				
				if (ScoringScript.Life == 1)
				{
					SteeringLeft = true;
					SteeringRight = false;
				}
				
			}
			
		
			if (Input.touchCount == 1 && Input.GetTouch(0).position.x > Screen.width/2 || Input.GetKey(KeyCode.JoystickButton9))	
				
				{
				
				if (ScoringScript.Life == 2)
				{
					if (InvertedControls == 0)
					{
						euler.z += 250 * Time.fixedDeltaTime;
					}
				
					if (InvertedControls == 1)
					{
						euler.z -= 250 * Time.fixedDeltaTime;
					}
				}
				   
				if (ScoringScript.Life == 1)
				{
					SteeringLeft = false;
					SteeringRight = true; 
				}
				
			}
			
			// The flags clear only with zero or several touches and neither joystick button held,
			// so a single held touch keeps its flag.
			if (Input.touchCount == 0 || Input.touchCount > 1) 
			{
				
				if (!Input.GetKey(KeyCode.JoystickButton11) && !Input.GetKey(KeyCode.JoystickButton9))
				{
					SteeringLeft = false;
					SteeringRight = false;
				}
				
			}
		}
		
		
		// Life 2 applies the accumulated roll, while Life 1 forces the roll to 0 so the player
		// flies level.
		if (ScoringScript.Life == 2)
		{
			Vector3 currentEuler = myTransform.eulerAngles;
			currentEuler.z = euler.z;
			myTransform.eulerAngles = currentEuler;
		}
		
		if (ScoringScript.Life == 1)
		{
			Vector3 currentEuler = myTransform.eulerAngles;
			currentEuler.z = 0;
			myTransform.eulerAngles = currentEuler;
		}
		
		
		

		// The cases in order: Life 2 moves at 50, Life 1 at 62.5, and SlowDown at 25 regardless of
		// Life. Any other Life value without SlowDown leaves the player still.
		if (ScoringScript.Life == 2 && !SlowDown)
		{		
			transform.Translate(Vector3.forward * Time.deltaTime * PlayerSpeed);
		}

		if (ScoringScript.Life == 1 && !SlowDown)
		{	
			transform.Translate(Vector3.forward * Time.deltaTime * PlayerSpeed * IncreasedSpeedFactor);
		}
		
		if (SlowDown)
		{
			transform.Translate(Vector3.forward * Time.deltaTime * PlayerSpeed/2);
		}
		
		
	
	}	
	
	
	/// <summary>
	/// Guards against starting a second Accelerate while one is already running.
	/// </summary>
	public bool AlreadySlowingDown;
	
	
	public void Update () 
	{
		if (SlowDown && !AlreadySlowingDown) 
		{
			AlreadySlowingDown = true;
			StartCoroutine (Accelerate ());
		}
	}
	
	/// <summary>
	/// Plays the start sound at lower pitch, then after 1.5 s clears both SlowDown and the guard,
	/// so a later SlowDown can trigger it again.
	/// </summary>
	public IEnumerator Accelerate ()
	{
		
		
		StartSound.pitch = 0.75f;	
		StartSound.Play();
		
		
		yield return new WaitForSeconds (1.5f);
		SlowDown = false;
		AlreadySlowingDown = false;
		
	}
	
	public virtual void OnTriggerEnter(Collider other)
	{
		
		// Retagging removes the checkpoint from the homing search in FixedUpdate and stops it from
		// scoring again.
		if (other.gameObject.tag == "Checkpoint uncleared")
		{
			other.gameObject.tag = "Checkpoint cleared";		
			ScoringScript.ClearedWaypoints++;
			
			if (ScoringScript.Life == 2)
			{
				ScoringScript.Score += 2;
				if (DoubleScoreCounter <= 2)
				{
					DoubleScoreCounter ++;
					StartCoroutine(ShowHowMuchScoreFunction(2));
				}
			}
		
			if (ScoringScript.Life == 1)
			{
				ScoringScript.Score += 1;
				if (SingleScoreCounter <= 2)
				{
					SingleScoreCounter ++;
					StartCoroutine(ShowHowMuchScoreFunction(1));
				}
			}
			
			ClearedSound.Play();
			
			StartCoroutine(MeteoritePlayerColorBlink());
		}
	}	
	
	/// <summary>
	/// x is 1 or 2 and raises the matching static flag that GUI_Game draws as "+1" or "+2".
	/// </summary>
	public IEnumerator ShowHowMuchScoreFunction (int x)
	{
		
		
		if (x == 2)
		{
			ShowHowMuchScoreDouble = true;
		}
		
		if (x == 1)
		{
			ShowHowMuchScoreSingle = true;
		}
		
		// For example, PlayerSpeed 50 gives 0.5 + 0 = 0.5 s, and PlayerSpeed 0 gives 1.0 s.
		float DisplayTime = 0.5f + (0.5f - PlayerSpeed/100f);
		yield return new WaitForSeconds(DisplayTime);
		
		if (x == 2)
		{
			ShowHowMuchScoreDouble = false;
		}
		
		if (x == 1)
		{
			ShowHowMuchScoreSingle = false;
		}
	}

	/// <summary>
	/// Tints the selected mode's material with ScoringScript.FollowerColor for 0.1 s, then restores
	/// it.
	/// </summary>
	public IEnumerator MeteoritePlayerColorBlink ()
	{
		
		if (SelectedMode == 0)
		{
			MaterialMeteoritePlayer.SetColor("_Color", ScoringScript.FollowerColor);
		}
		
		if (SelectedMode == 1)
		{
			MaterialMeteoritePlayerWireframe1.SetColor("_Color", ScoringScript.FollowerColor);
			MaterialMeteoritePlayerWireframe1.SetColor("_V_WIRE_Color", Color.black);
		}
		
		if (SelectedMode == 2)
		{
			MaterialMeteoritePlayerWireframe2.SetColor("_Color", ScoringScript.FollowerColor);
			MaterialMeteoritePlayerWireframe2.SetColor("_V_WIRE_Color", Color.cyan);
		}
		
		if (SelectedMode == 3)
		{
			MaterialMeteoritePlayerWireframe3.SetColor("_Color", ScoringScript.FollowerColor);
			MaterialMeteoritePlayerWireframe3.SetColor("_V_WIRE_Color", Color.magenta);
		}



		
		// On restore, modes 0 and 1 return to mid-grey (128,128,128) and modes 2 and 3 to black;
		// the wire colours are set to the same values as before.
		yield return new WaitForSeconds(0.1f);
		
		if (SelectedMode == 0)
		{
			MaterialMeteoritePlayer.SetColor("_Color", new Color32(128,128,128,255));
		}
		
		if (SelectedMode == 1)
		{
			MaterialMeteoritePlayerWireframe1.SetColor("_Color", new Color32(128,128,128,255));
			MaterialMeteoritePlayerWireframe1.SetColor("_V_WIRE_Color", Color.black);
		}
		
		if (SelectedMode == 2)
		{
			MaterialMeteoritePlayerWireframe2.SetColor("_Color", Color.black);
			MaterialMeteoritePlayerWireframe2.SetColor("_V_WIRE_Color", Color.cyan);
		}
		
		if (SelectedMode == 3)
		{
			MaterialMeteoritePlayerWireframe3.SetColor("_Color", Color.black);
			MaterialMeteoritePlayerWireframe3.SetColor("_V_WIRE_Color", Color.magenta);
		}
	}

	
}
