/*
 * Moves the object along its local forward axis at speed units per second, every frame.
 */
using UnityEngine;

public class bus : MonoBehaviour {
	public float speed = 2;

	void Start () {
		rigidbody.transform.Translate (Vector3.forward * Time.deltaTime  * speed);
	}

	void Update () {
		rigidbody.transform.Translate (Vector3.forward * Time.deltaTime  * speed);
	}
}
