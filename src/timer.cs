/*
 * Each frame, fetches the Text component on Missiontimer and stores it in time.
 */
using UnityEngine;
using UnityEngine.UI;

	public class timer : MonoBehaviour {
	public GameObject Missiontimer;
	Text time;
	public int health;

	void Start () {
	}
	void Update () {
			time = Missiontimer.GetComponent<Text> ();
		Missiontimer.GetComponent<Text> ();

	}
}
