using UnityEngine;

public class helicopter : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		// Rotates 100 degrees every frame with no deltaTime, so spin speed depends on frame rate.
		transform.Rotate(0 , 100 , 0);
	}
}
