/*
 * Walks a NavMeshAgent around points in a loop, with autoBraking off so it does not slow near each
 * point. Each arrival advances the target, sets the idle flag and starts bomber, which spawns the
 * explosion effect 15.6 seconds later. Update also spawns it when the next index is 1.
 * explosiveOne lets the effect appear only once per object.
 */
using UnityEngine;
using System.Collections;

public class punchscript : MonoBehaviour {


	public Transform[] points;
	private int Destpoint;
	private NavMeshAgent agent;
	public GameObject explosion;
	public GameObject explosionEffect;
	public static bool explosive;
	public bool explosiveOne;
	public GameObject ActionCamera;
	Animator anim;




	void Start () {
		agent = GetComponent<NavMeshAgent>();
		agent.autoBraking = false;
		anim= gameObject.GetComponent<Animator>();
		explosive = false;
		GotoNextPoint();
		
	}

	IEnumerator bomber(){
		yield return new WaitForSeconds(15.6f);
		if(!explosiveOne)
		{
				explosive = true;
				if(explosive)
				{
					Instantiate(explosionEffect,transform.position,transform.rotation);
					explosiveOne = true;
				}
		}
		
	}
	
	void GotoNextPoint() {

		if (points.Length == 0)
			return;

		agent.destination = points[Destpoint].position;

		// Destpoint holds the index after the one just sent: with three points, sending 0 leaves
		// 1, so the check in Update fires on the first frame.
		Destpoint = (Destpoint + 1) % points.Length;
		Debug.Log (Destpoint+"Destination Point");
	}
	
	void Update () {
		// Each arrival starts another bomber, but explosiveOne stops repeat effects.
		if(agent.enabled && !agent.pathPending && agent.remainingDistance < 0.5)
		{
			GotoNextPoint();
			anim.SetBool("idle",true);
			StartCoroutine(bomber());
		}
		Debug.Log (Destpoint+"Destination Point");
		if(!explosiveOne && Destpoint == 1)
		{
			explosive = true;
			if(explosive)
			{
				Instantiate(explosionEffect,transform.position,transform.rotation);
				explosiveOne = true;
			}
			
		}
	}
}
