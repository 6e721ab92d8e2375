using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Empty component with no fields; it holds no UI state and reacts to nothing.
/// </summary>
public class missionControllerUIManager : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
