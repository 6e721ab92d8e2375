/*
 * Cross-fades Myself's legacy animation to the RunPose clip once, at start.
 */
using UnityEngine;

public class HumanRunPose : MonoBehaviour {
	
	
	public Transform Myself;
	public string RunPose="walk";
		
	
	void Start() {		
		Myself.animation.CrossFade(RunPose, 0.3f);
	}
	
	void Update () {
		
	}
}
