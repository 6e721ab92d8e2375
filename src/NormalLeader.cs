/*
 * Starts the Animator in its applauseLeader state. Once EnemyInteligence.GetIntelligent is true,
 * it clears walk, idle and Runing each frame while dead is unset. applauseLeader itself is never
 * cleared here.
 */
using UnityEngine;

public class NormalLeader : MonoBehaviour {
Animator anim;
	void Start () {		
		anim=gameObject.GetComponent<Animator>();
		anim.SetBool("walk",false);
		anim.SetBool("applauseLeader",true);
		anim.SetBool("idle",false);
		anim.SetBool("Runing",false);
		anim.SetBool("dead",false);
	
	}
	
	void Update () {
		if(EnemyInteligence.GetIntelligent){
			if(anim.GetBool("dead")==false){
				anim.SetBool("walk",false);
				anim.SetBool("idle",false);
				anim.SetBool("Runing",false);
				anim.SetBool("dead",false);
			}
		}
	}
}
