/*
 * Starts the Animator with Normalapplause on. After EnemyInteligence.GetIntelligent turns true, it
 * clears walk, idle and Runing every frame until dead is set. Normalapplause is left as set.
 */
using UnityEngine;

public class NormalPublic : MonoBehaviour {
	Animator anim;
	void Start () {
		anim=gameObject.GetComponent<Animator>();
		anim.SetBool("walk",false);
		anim.SetBool("Normalapplause",true);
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
