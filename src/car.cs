/*
 * Moves the object along its local right axis at speed units per second each frame, and draws one
 * green debug ray at start.
 */
using UnityEngine;

public class car : MonoBehaviour {
	
	public float speed = 200;

	void Start () {
		rigidbody.transform.Translate (Vector3.right * Time.deltaTime  * speed);
		Debug.DrawRay (transform.position,transform.right, Color.green);
	}

	void Update () {
		rigidbody.transform.Translate (Vector3.right * Time.deltaTime  * speed);
	}
}
