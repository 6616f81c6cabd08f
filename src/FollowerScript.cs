/*
 * Moves a leader object that the player chases. Each frame it turns toward the nearest
 * "Waypoint"-tagged object and moves forward at FollowerSpeed, scaled by
 * ControlScript.IncreasedSpeedFactor while Life is below 2. When it touches a waypoint, it retags
 * it "Checkpoint uncleared", which is the tag ControlScript homes on and scores. It also switches
 * on child objects of that waypoint, choosing them at random when Life is 1. Start sets the same
 * speed of 50 and turn rate of 5 that the player uses.
 */
using UnityEngine;

[System.Serializable]

public class FollowerScript : MonoBehaviour 
{
	/// <summary>
	/// Static, so other scripts can read it; Start sets it to 50, matching ControlScript's running
	/// speed.
	/// </summary>
	public static float FollowerSpeed;
	float RotationSpeed; 
	
	private Transform target;
	
	bool CanLoadPoint;
	
	public GameObject FollowerTrail;

	private Transform myTransform;

	public virtual void Awake()
	{
		myTransform = transform;
	}

	public virtual void Start () 
	{
		
		FollowerSpeed = 50f;
		
		RotationSpeed = 5f;
		
		CanLoadPoint = true;
	}

	/// <summary>
	/// Runs per rendered frame with the frame's deltaTime, while the player moves in FixedUpdate.
	/// </summary>
	public virtual void Update ()
	{
		
		//Find Closest Waypoint

		GameObject[] AllWaypoints = GameObject.FindGameObjectsWithTag("Waypoint");
		// Squared distances give the nearest waypoint; if none are left, target keeps its previous
		// value.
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
		
		


		
		// Life 2 moves at 50 units per second; any Life below 2, including 0, moves at 50 × 1.25 =
		// 62.5.
		if (ScoringScript.Life == 2)
		{
			
			transform.Translate(Vector3.forward * Time.deltaTime * FollowerSpeed);
			
		}
		
		if (ScoringScript.Life < 2)
		{
			
			transform.Translate(Vector3.forward * Time.deltaTime * FollowerSpeed * ControlScript.IncreasedSpeedFactor);
			
		}
		
		
		// Hides the trail once Life reaches 1; nothing here turns it back on.
		if (ScoringScript.Life == 1)
		{
			FollowerTrail.active = false;
		}
		
		
		
	}
	
	
	public virtual void OnTriggerEnter (Collider other)
	{
		int rand;
		
		if (other.gameObject.tag == "Waypoint")	
		{
			
			// After retagging, the follower no longer targets this waypoint, and it becomes a
			// target for the player's homing and scoring.
			other.gameObject.tag = "Checkpoint uncleared";
		
		if (ScoringScript.Life == 2)
		{
			// Assumes the waypoint's first child has at least two children, and three on the Life
			// 1 path. With Life 2 that child gets a random yaw of 0–360 degrees and its first two
			// children are shown.
			other.gameObject.transform.GetChild(0).gameObject.transform.Rotate(0, Random.Range(0f, 360f), 0);
			other.gameObject.transform.GetChild(0).GetChild(0).gameObject.active = true;	
			other.gameObject.transform.GetChild(0).GetChild(1).gameObject.active = true;	
			other.gameObject.transform.GetChild(0).GetChild(0).gameObject.GetComponent<Renderer>().enabled = true;
			other.gameObject.transform.GetChild(0).GetChild(1).gameObject.GetComponent<Renderer>().enabled = true;
		}
		
		
		
			if (ScoringScript.Life == 1)
		{
			// The integer Range excludes 5, giving 0–4. 0 or 3 (2 in 5) activates grandchildren 0
			// and 2; 1 or 4 (2 in 5) activates 1 and 2; 2 (1 in 5) activates 0 and 1.
			rand = Random.Range(0, 5); 
			
			if (rand == 0 || rand == 3)
			{
				other.gameObject.transform.GetChild(0).GetChild(0).gameObject.active = true;	
				other.gameObject.transform.GetChild(0).GetChild(1).gameObject.active = false;	
				other.gameObject.transform.GetChild(0).GetChild(2).gameObject.active = true;	
				
				other.gameObject.transform.GetChild(0).GetChild(0).gameObject.GetComponent<Renderer>().enabled = true;
				other.gameObject.transform.GetChild(0).GetChild(1).gameObject.GetComponent<Renderer>().enabled = false;
				other.gameObject.transform.GetChild(0).GetChild(2).gameObject.GetComponent<Renderer>().enabled = true;

			}
			
			if (rand == 1 || rand == 4)
			{
				other.gameObject.transform.GetChild(0).GetChild(0).gameObject.active = false;	
				other.gameObject.transform.GetChild(0).GetChild(1).gameObject.active = true;	
				other.gameObject.transform.GetChild(0).GetChild(2).gameObject.active = true;	
				
				other.gameObject.transform.GetChild(0).GetChild(1).gameObject.GetComponent<Renderer>().enabled = false;
				other.gameObject.transform.GetChild(0).GetChild(1).gameObject.GetComponent<Renderer>().enabled = true;
				other.gameObject.transform.GetChild(0).GetChild(2).gameObject.GetComponent<Renderer>().enabled = true;
			}
			
			if (rand == 2)
			{
				other.gameObject.transform.GetChild(0).GetChild(0).gameObject.active = true;	
				other.gameObject.transform.GetChild(0).GetChild(1).gameObject.active = true;	
				other.gameObject.transform.GetChild(0).GetChild(2).gameObject.active = false;	
				
				other.gameObject.transform.GetChild(0).GetChild(0).gameObject.GetComponent<Renderer>().enabled = true;
				other.gameObject.transform.GetChild(0).GetChild(1).gameObject.GetComponent<Renderer>().enabled = true;
				other.gameObject.transform.GetChild(0).GetChild(2).gameObject.GetComponent<Renderer>().enabled = false;
			}
		}
		
		
			CanLoadPoint = true;
		
	}
	
	
}
	
	
}
