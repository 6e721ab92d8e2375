/*
 * Same waypoint loop as Navigation1, but sets the Animator's walk flag at each waypoint switch.
 * The first time Destpoint reads 1, it sets the static explosive, which all instances share, and
 * spawns explosionEffect at this object's position.
 */
using UnityEngine;

public class Navigation2 : MonoBehaviour {
	
	public Transform[] points;
	private int Destpoint = 0;
	private NavMeshAgent agent;
	
	public GameObject explosion;
	public GameObject explosionEffect;
	
	public static bool explosive;
	
	public bool explosiveOne;


	Animator anim;
	
	void Start()
	{
		
		agent = GetComponent<NavMeshAgent>();
		agent.autoBraking = false;
		anim=gameObject.GetComponent<Animator>();
		
		explosive=false;
		
		GotoNextPoint();
	}
	
	void GotoNextPoint()
	{				
		if (points.Length == 0)
			return;
		
		
		
		agent.destination = points[Destpoint].position;
		Destpoint = (Destpoint + 1) % points.Length;
		Debug.Log(Destpoint+ "Destination Point");
	}

	
	void Update(){	
		
		if (agent.enabled && !agent.pathPending && agent.remainingDistance < 0.5){
			GotoNextPoint();	
			anim.SetBool("walk",true);
		
		}
		Debug.Log(Destpoint+ "Destination Point");
		
		if(!explosiveOne){
			// Start's first GotoNextPoint leaves Destpoint at 1 when there are at least two
			// points, so the effect spawns almost immediately. explosiveOne then blocks any
			// further spawns.
			if(Destpoint==1){ 
			
		explosive=true;
			 	if (explosive) {
					Instantiate (explosionEffect, transform.position, transform.rotation);
					explosiveOne=true;
				}
			}
		}
	}	
}
