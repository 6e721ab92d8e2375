/*
 * Patrols a NavMeshAgent through points in order, looping back to the first. With autoBraking off,
 * Update sends the next point once the agent is within 0.5 units and has no pending path.
 * Destpoint holds the index of the next point to visit and wraps by modulo.
 */
using UnityEngine;

public class Navigation : MonoBehaviour {
	
	public Transform[] points;
	private int Destpoint = 0;
	private NavMeshAgent agent;

	void Start()
	{
		
		agent = GetComponent<NavMeshAgent>();
		agent.autoBraking = false;
		GotoNextPoint();
	}
	
	void GotoNextPoint()
	{				
		if (points.Length == 0)
			return;		
		agent.destination = points[Destpoint].position;
		Destpoint = (Destpoint + 1) % points.Length;
	}

	
	void Update(){			
		
		if (agent.enabled && !agent.pathPending && agent.remainingDistance < 0.5)
			GotoNextPoint();
	}	
}
