/*
 * Runs the main menu. It toggles global audio with a pair of swapping buttons, shows the stored
 * energy count each frame and opens store pages. Play hides this canvas to reveal the weapon
 * inventory. Escape freezes time and shows an exit panel whose No button undoes both.
 */
using UnityEngine;

public class MainScreenUIManager : MonoBehaviour {
	public GameObject play;
	public GameObject soundOn;
	public GameObject soundOff;
	public GameObject WeaponInventoryCanvas;
	public GameObject Buttonpanel;

	public UnityEngine.UI.Text energy;
	public GameObject ExitPanel;

	void Start () {

		soundOn.SetActive (true);
		soundOff.SetActive (false);
	
	}
	

	void Update () {
	
		// GetKey stays true while Escape is held, so this repeats on every held frame; only No
		// sets timeScale back to 1.
		if (Input.GetKey(KeyCode.Escape)) {
						Time.timeScale = 0;
						ExitPanel.SetActive (true);
						Buttonpanel.SetActive (false);
				}

		energy.text = PlayerPrefs.GetInt ("energy").ToString ();
	}


	public void Try(){
		Application.OpenURL ("https://play.google.com/store/apps/details?id=com.example.zombies.death.trigger");
	}
	public void OnPlay()
	{
		
		LocalNotification.SendNotification(2, 3600, "Commando city sniper", "Whole New Exciting levels are waiting for you", new Color32(0xff, 0x44, 0x44, 255), true, true, true, "app_icon", LocalNotification.NotificationExecuteMode.Inexact);


		gameObject.SetActive (false);
		WeaponInventoryCanvas.SetActive (true);
	}

	/// <summary>
	/// The visible On button turns sound off: it swaps to the Off button and pauses the
	/// AudioListener, and OnSoundOff reverses both.
	/// </summary>
	public void OnSoundOn()
	{
		soundOn.SetActive (false);
		soundOff.SetActive (true);
		AudioListener.pause = true;
	}
	public void OnSoundOff()
	{
		soundOn.SetActive (true);
		soundOff.SetActive (false);
		AudioListener.pause = false;
	}

	public void OnMore()
	{
		Application.OpenURL ("https://play.google.com/store/apps/developer?id=Example+Studio");
	}

	public void Yes(){

		Application.Quit ();
		}

	public void No(){
		Time.timeScale = 1;
		ExitPanel.SetActive (false);
		Buttonpanel.SetActive (true);
		}
} // class
