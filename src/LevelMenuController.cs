/*
 * Drives the level-select screen. Mission 1 is always shown, mission 2 shows as unlocked only when
 * LockedLevel2 is non-zero, and each button shows the loading image and then loads build index 1
 * or 2.
 */
using UnityEngine;

public class LevelMenuController : MonoBehaviour {
	public GameObject btn_mission1;

	public GameObject btn_mission2_locked;
	public GameObject btn_mission2;

	public GameObject loadingImg;

	void Start () {
		btn_mission1.SetActive(true);

		btn_mission2_locked.SetActive(true);
		btn_mission2.SetActive(false);

		loadingImg.SetActive (false);

		PlayerPrefs.SetInt("LockedLevel1",1);
		PlayerPrefs.Save ();

		// A missing LockedLevel2 key reads as 0, so mission 2 stays locked until a non-zero value
		// is stored.
		if (PlayerPrefs.GetInt ("LockedLevel2") == 0) {
						btn_mission2_locked.SetActive (true);
						btn_mission2.SetActive (false);
				} else {
						btn_mission2.SetActive (true);
						btn_mission2_locked.SetActive (false);
				}
	}
	

	void Update () {
	
	}

	public void OnMissionOne()
	{
		loadingImg.SetActive (true);
		Application.LoadLevel (1);
	}

	public void OnMissionTwo()
	{
		loadingImg.SetActive (true);
		Application.LoadLevel (2);
	}

} //class
