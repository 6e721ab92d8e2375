/*
 * Every frame, sets the Animator's idle flag on this object to true.
 */
using UnityEngine;

public class bombattack : MonoBehaviour {
	Animator anim;

	void Start () {
		anim= gameObject.GetComponent<Animator>();
		
	}

	void Update () {
		anim.SetBool("idle",true);	
	}
}
