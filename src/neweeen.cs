/*
 * Enemy soldier driven by a state machine: cruttentStatus picks the behaviour each frame and
 * currentanimation is played through the legacy animation component. Patrol loops through
 * petrolpoints, and the relaxed patrol also pauses at points marked 1 in relaxingpoint. Changing
 * position and running to hide move the NavMeshAgent to a target and switch to firing on arrival.
 * Firing turns toward the player and calls fireray every firingrate seconds. After more than three
 * shots the soldier crouches in hiding for six to ten seconds, then fires again. The box collider
 * is resized for crouched or standing poses.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class neweeen : MonoBehaviour {
	
	public GameObject[] petrolpoints;
	public int[] relaxingpoint;
	public enum Status
	{
		firing,
		hiding,
		changeingposition,
		idel,
		runtohide,
		petrol,
		holdingcaptive,
		relaxedpetrol
	}
	
	public int currentindex;
	public int previousindex;
	public Status cruttentStatus;
	string currentanimation;
	public string targettag;
	bool dead;
	bool pointchange;
	float timer;
	float timer1;
	float timer2;
	float hidingtimer;
	public GameObject player;
	public GameObject hidingpoint;
	public bool flag2;
	public float ideltimer;
	public float standwhilepetroltime;
	
	public bool flag;
	public bool flag5;
	
	public int shotfired;
	public float firingrate;
	public GameObject firingpositionmain;
	public GameObject firingposition;
	public GameObject bullet;
	public float accuracy;
	
	void Start () {
		
		
		
		Debug.Log("asdasdasd");
		
		
		// The target is looked up once by tag, so an object tagged targettag must exist when Start
		// runs.
		player = GameObject.FindGameObjectWithTag(targettag);
		
		
		if(transform.name=="Human")
		{
			currentanimation = "ShootStraight";
		}else
		{
			currentanimation = "CrouchRun";
		}
		
		
		// Patrol states only set a new destination on arrival, so the first one has to be set
		// here.
		if(cruttentStatus ==  Status.petrol||cruttentStatus ==Status.relaxedpetrol)
		{
			gameObject.GetComponent<NavMeshAgent>().SetDestination(petrolpoints[currentindex].transform.position);
		}
	}
	
	void Update () {
		Debug.DrawRay (transform.position,GameObject.FindGameObjectWithTag(targettag).transform.position, Color.red);
		if(dead==false)
		{
			// currentanimation is set further down, so a change shows from the next frame.
			animation.Play(currentanimation);
			
			
			if(cruttentStatus == Status.changeingposition)
			{
				
				gameObject.GetComponent<NavMeshAgent>().enabled = true;
				// pointchange makes the point choice run once per entry into this state; hiding
				// and the shot limit reset it.
				if(pointchange==false)
				{
					pointchange=true;
					
					currentanimation = "walking";
					
					gameObject.GetComponent<BoxCollider>().center = new Vector3(0,0.5f,0.15f);
					gameObject.GetComponent<BoxCollider>().size = new Vector3(0.63f,1f,0.79f);
					
					
					// Picks a different random patrol point; a single point is kept as it is.
					while(currentindex== previousindex && petrolpoints.Length>1)
					{
						currentindex = Random.Range(0,petrolpoints.Length);
					}
					
					// Storing the pick means the next change of position must choose a different
					// point.
					previousindex = currentindex;
					
					gameObject.GetComponent<NavMeshAgent>().SetDestination(petrolpoints[currentindex].transform.position);
				}
				
				
				// Arriving within one unit of the chosen point switches to firing.
				if((Vector3.Distance(transform.position,petrolpoints[currentindex].transform.position))<1)
				{
					cruttentStatus = Status.firing;
				}
			}
			
			
			if(cruttentStatus == Status.petrol)
			{
				gameObject.GetComponent<NavMeshAgent>().enabled = true;
				
				if(transform.name=="commander")
				{
					currentanimation = "Move_Walk225";
				}else
				{
					currentanimation = "RelaxedWalk";
				}
				
				gameObject.GetComponent<NavMeshAgent>().speed = 1;
				
				
				if((Vector3.Distance(transform.position,petrolpoints[currentindex].transform.position))<1)
				{
					// Wraps around: with three points, leaving index 2 gives 3, which resets to 0.
					currentindex ++;
					if(currentindex>=petrolpoints.Length)
					{
						currentindex = 0;
					}
					gameObject.GetComponent<NavMeshAgent>().SetDestination(petrolpoints[currentindex].transform.position);
				}
				
			}
			
			
			
			if(cruttentStatus == Status.relaxedpetrol)
			{
				if((Vector3.Distance(transform.position,petrolpoints[currentindex].transform.position))<1)
				{
					print("relax : "+relaxingpoint[currentindex]);
					// relaxingpoint is indexed like petrolpoints, so it needs at least as many
					// entries.
					if(relaxingpoint[currentindex]==1)
					{
						currentanimation = "Idle";
						gameObject.GetComponent<NavMeshAgent>().enabled = false;
						flag2 = true;
					}else
					{
						currentanimation = "RelaxedWalk";
					}
					
					currentindex ++;
					if(currentindex>=petrolpoints.Length)
					{
						currentindex = 0;
					}
					// After a pause point the agent is off, so the next destination is set only
					// when the wait ends.
					if(gameObject.GetComponent<NavMeshAgent>().enabled)
					{
						gameObject.GetComponent<NavMeshAgent>().SetDestination(petrolpoints[currentindex].transform.position);
					}
				}
				
				if(flag2)
				{
					// Counts the pause; with standwhilepetroltime 3 the soldier stands about three
					// seconds, then walks to the next point.
					ideltimer +=Time.deltaTime;
					if(ideltimer>= standwhilepetroltime)
					{
						ideltimer = 0;
						gameObject.GetComponent<NavMeshAgent>().enabled = true;
						flag2 = false;
						currentanimation = "RelaxedWalk";
						
						if(gameObject.GetComponent<NavMeshAgent>().enabled)
						{
							gameObject.GetComponent<NavMeshAgent>().SetDestination(petrolpoints[currentindex].transform.position);
						}
						
						
					}
				}
			}
			
			if(cruttentStatus == Status.idel)
			{
				currentanimation = "Idle";
				gameObject.GetComponent<NavMeshAgent>().enabled = false;
			}
			
			if(cruttentStatus == Status.holdingcaptive)
			{
				currentanimation = "Standing";
			}
			if(cruttentStatus == Status.runtohide)
			{
				gameObject.GetComponent<NavMeshAgent>().enabled = true;
				
				
				
				// The commander sprints at speed 5 and the others crouch-run at speed 3.
				if(transform.name=="commander")
				{
					currentanimation = "Move_Sprint450";
					gameObject.GetComponent<NavMeshAgent>().speed = 5;
				}else
				{
					currentanimation = "CrouchRun";
					gameObject.GetComponent<NavMeshAgent>().speed = 3;
				}
				
				
				
				gameObject.GetComponent<BoxCollider>().center = new Vector3(0,0.5f,0.15f);
				gameObject.GetComponent<BoxCollider>().size = new Vector3(0.63f,1f,0.79f);
				
				
				
				
				// The destination is refreshed every frame, so the agent follows a hiding point
				// that moves.
				gameObject.GetComponent<NavMeshAgent>().SetDestination(hidingpoint.transform.position);
				
				
				if(Vector3.Distance(transform.position,hidingpoint.transform.position)<1)
				{
					cruttentStatus = Status.firing;
				}
			}
			
			
			
			if(cruttentStatus ==  Status.firing)
			{
				gameObject.GetComponent<BoxCollider>().center = new Vector3(0.11f,0.77f,0.02f);
				gameObject.GetComponent<BoxCollider>().size = new Vector3(0.52f,1.62f,0.36f);
				
				currentanimation = "ShootStraight";
				
				
				
				Vector3 forward = player.transform.position - transform.position;
				// Flattening the direction keeps the turn to yaw only.
				forward.y= 0;
				
				// The turn step is Time.time*2 degrees, so it grows with play time: at ten seconds
				// up to 20 degrees per frame.
				transform.rotation = Quaternion.RotateTowards(transform.rotation,  
				                                              Quaternion.LookRotation(forward),Time.time*2);
				
				
				timer+= Time.deltaTime;
				// With firingrate 0.5, a shot fires once more than half a second has built up,
				// then the timer restarts.
				if(timer> firingrate)
				{
					timer = 0;
					fireray();
				}
			}
			
			if(cruttentStatus == Status.hiding)
			{
				currentanimation = "Crouch";
				gameObject.GetComponent<BoxCollider>().center = new Vector3(0,0.5f,0.15f);
				gameObject.GetComponent<BoxCollider>().size = new Vector3(0.63f,1f,0.79f);
				
				timer1+= Time.deltaTime;
				
				// Random.Range with ints returns 6 to 9, drawn anew each frame, so hiding lasts
				// between six and a bit over nine seconds.
				if(timer1>Random.Range(6,10))
				{
					timer1 = 0;
					cruttentStatus = Status.firing;
					pointchange=false;
					
					
				}
			}
			
			// This runs in every state: the fourth shot sends the soldier into hiding and clears
			// the count.
			if(shotfired>3)
			{
				shotfired = 0;
				cruttentStatus = Status.hiding;
				pointchange=false;
			}
			
			
			
			
		}
		
	}
	/// <summary>
	/// Switches to running for cover one second after it is started.
	/// </summary>
	IEnumerator delaytochangestate()
	{
		yield return new WaitForSeconds(1);
		
		cruttentStatus = Status.runtohide;
		
	}
	
	/// <summary>
	/// Each shot aims the main mount at the player, tilts firingposition by up to accuracy degrees
	/// in pitch and yaw, spawns the bullet along that tilt, then zeroes the local rotation so the
	/// spread does not build up.
	/// </summary>
	public void fireray()
	{
		shotfired++;
		firingpositionmain.transform.LookAt(player.transform);
		
		
		firingposition.transform.Rotate(Random.Range(-accuracy,accuracy),Random.Range(-accuracy,accuracy),0);
		
		
		Instantiate (bullet, firingposition.transform.position, firingposition.transform.rotation);
		
		
		firingposition.transform.localEulerAngles = new Vector3(0,0,0);
	}
	
	
}
