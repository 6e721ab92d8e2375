using UnityEngine;

public class RotateGun : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

		// Turns one degree per frame, so the speed follows the frame rate: 60 degrees a second at
		// 60 fps.
		transform.Rotate(0,1f,0);
	}
}
