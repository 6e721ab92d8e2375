/*
 * Starts the attached Animator in its idle state. Once EnemyInteligence.GetIntelligent is true, it
 * clears walk, idle and Runing every frame, unless dead is set.
 */
using UnityEngine;

public class IdlePublic : MonoBehaviour {
	Animator anim;
	void Start () {
		anim=gameObject.GetComponent<Animator>();
		anim.SetBool("walk",false);
		anim.SetBool("idle",true);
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
