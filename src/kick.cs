/*
 * Every frame, sets the Animator's punch flag on this object to true.
 */
using UnityEngine;

public class kick : MonoBehaviour {

	
	Animator anim;


	void Start () {
		anim= gameObject.GetComponent<Animator>();

	}

	void Update () {

		anim.SetBool("punch",true);

	
	}

}
