/*
 * Runs the in-game HUD every frame. It copies the player's DamageManager hp and EnvironmentHealth
 * into two sliders, counts the static Mtimer1 down in scaled time, and writes the time as m:ss to
 * two text fields next to a remaining-time percentage. MissionController drives it through static
 * flags: InputControl shows or hides the gun objects, isMission1Complete with timer2 ends the
 * level as won and saves a LevelN key for the loaded scene, and time under 1 s, hp at 0 or
 * EnvironmentHealth at 0 ends it as lost. Both endings and OnPause start ShowAdThenStop, whose
 * timerStop makes Update hold Time.timeScale at 0 until Pause_Menu clears it.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class GamePlayCanvasUIManager : MonoBehaviour {

	public GameObject Brown;
	public GameObject Black;
	
	public GameObject MissionTimer;
	public GameObject MissionTimerf;
	public GameObject MissionEfficiency;
	public GameObject Player;
	public static int PlayerHealth;
	public GameObject Slider;
	public GameObject Slider1;
	public GameObject Envo;
	public GameObject Pub;
	public int EnvironmentHealth;

	/// <summary>
	/// Seconds left in the mission. It is static, so it keeps its value across a scene reload,
	/// which is why Start copies TotalMtimer1 back in.
	/// </summary>
	public static float Mtimer1 = 65f;
	public static float TotalMtimer1 = 65f;

	/// <summary>
	/// Set once Update has started the ad-then-stop coroutine, so the win and loss branches, which
	/// stay true on later frames, start it only once per scene load.
	/// </summary>
	bool flag;
	Text missionTimerfText, missionTimerText;
	public static bool timer2,timer3,timer4;
	float secs, mins;
	string textTime;

	public GameObject btn_pause;
	public static bool isPause;

	public GameObject enemies5_UI;
	public GameObject enemies7_UI;
	public GameObject enemies10_UI;
	public GameObject enemies15_UI;

	public static bool timerStop;

	public GameObject howTo;

	public GameObject ObjectiveImage;

	public GameObject Helicopter;
	float minutes, seconds;

	public GameObject Scope;

	public GameObject gun1;
	public GameObject gunView;
	public Camera fpsCamera;
	void Awake()
	{
		// GetInt returns 0 for a missing "Gun" key, so a fresh install shows Brown and any other
		// stored value shows Black.
		if (PlayerPrefs.GetInt ("Gun") == 0) {
			Brown.SetActive (true);
			Black.SetActive (false);
				} else {
			Brown.SetActive(false);
			Black.SetActive(true);
				}

		Slider.GetComponent<Slider> ().value = Player.GetComponent<DamageManager>().hp;
		Slider1.GetComponent<Slider> ().value = EnvironmentHealth;
	}

	void Start () {

		Envo.SetActive (true);
		Pub.SetActive (true);

				if (PlayerPrefs.GetInt ("Gun") == 0) {
			Brown.SetActive (true);
			Black.SetActive (false);
				} else {
			Brown.SetActive(false);
			Black.SetActive(true);
				}
		Destroy (ObjectiveImage, 3);

		missionTimerText = MissionTimer.GetComponent<Text> ();
		missionTimerfText = MissionTimerf.GetComponent<Text> ();
		// These statics keep old values after Pause_Menu reloads the scene, so each one is reset
		// here before the first Update.
		Mtimer1 = TotalMtimer1;
		isPause = false;
		enemies5_UI.SetActive (false);
		enemies7_UI.SetActive (false);
		enemies10_UI.SetActive (false);
		enemies15_UI.SetActive (false);
		timerStop = false;
		timer2 = false;
		timer3 = false;
		timer4 = false;

		howTo.SetActive (false);
		// The how-to panel stays up until Update stores howtodisabled = 1, which happens once
		// Mtimer1 reaches 60, about 5 s in with the default 65.
		if (PlayerPrefs.GetInt ("howtodisabled") == 0) {
			howTo.SetActive (true);
		} else {
			howTo.SetActive (false);
		}
	}

	public void CloseObjective()
	{
		ObjectiveImage.SetActive (false);
	}

	// Update is called once per frame
	void Update ()
	{
		Slider.GetComponent<Slider> ().value = Player.GetComponent<DamageManager>().hp;
		Slider1.GetComponent<Slider> ().value = EnvironmentHealth;

		if (Mtimer1 <= 60) {
			howTo.SetActive(false);
			PlayerPrefs.SetInt("howtodisabled",1);
			PlayerPrefs.Save();
		}
	
		if (MissionController.InputControl) {
			gun1.SetActive(true);
			gunView.SetActive(true);
			if(!fpsCamera.enabled){
			fpsCamera.enabled = true;
			}
				
		} else {
			gun1.SetActive(false);
			gunView.SetActive(false);
		}

		// While timerStop is false the clock runs and timeScale is forced back to 1 each frame,
		// which is what unfreezes the game after Pause_Menu clears timerStop.
		if (!timerStop) {
			Time.timeScale= 1;

			Mtimer1 -= 1 * Time.deltaTime;
			
			// Mtimer1 = 65 gives minutes 1.08 and seconds 5, so the else branch pads the seconds
			// and shows "1:05"; at 72.4 the text is "1:12".
			minutes = Mtimer1 / 60;
			seconds = Mtimer1 % 60;

			if (seconds>=10) {
				missionTimerText.text = ((int)minutes).ToString() + ":" + ((int)seconds%60).ToString();
				missionTimerfText.text = ((int)minutes).ToString() + ":" + ((int)seconds%60).ToString();
			} else {
				missionTimerText.text = ((int)minutes).ToString() + ":0" + ((int)seconds%60).ToString();
				missionTimerfText.text = ((int)minutes).ToString() + ":0" + ((int)seconds%60).ToString();
			}

			// Remaining share of the total time, floored: 32.5 of 65 s shows "50 %".
			MissionEfficiency.GetComponent<Text> ().text = Mathf.Floor (Mtimer1 / TotalMtimer1 * 100).ToString ()+ " %";

		}else
		{
			Time.timeScale = 0f;
		}

		// This branch runs again every frame while both flags hold and writes the unlock key again
		// each time; scene names must match exactly, case and spaces included.
		if (MissionController.isMission1Complete && timer2) {

			if(Application.loadedLevelName.Equals("SniperCity")){
				PlayerPrefs.SetInt("Level1",1);
			}
			if(Application.loadedLevelName.Equals("Sniper City2")){
				PlayerPrefs.SetInt("Level2",1);
			}
			if(Application.loadedLevelName.Equals("sniper City3")){
				PlayerPrefs.SetInt("Level3",1);
			}

			if(Application.loadedLevelName.Equals("sniper City4")){
				PlayerPrefs.SetInt("Level4",1);
			}
			if(Application.loadedLevelName.Equals("sniper City5")){
				PlayerPrefs.SetInt("Level5",1);
			}
			if(Application.loadedLevelName.Equals("sniper City6")){
				PlayerPrefs.SetInt("Level6",1);
			}
			if(Application.loadedLevelName.Equals("sniper City8")){
				PlayerPrefs.SetInt("Level7",1);
			}
			if(Application.loadedLevelName.Equals("sniper City9")){
				PlayerPrefs.SetInt("Level8",1);
			}
			MissionController.InputControl = false;
			if (!flag) {
				StartCoroutine (ShowAdThenStop ());
				flag = true;
			}

					FPSInputController.isZoom = false;
					Scope.SetActive (false);

		}
	
		// Besides flagging game over, the loss check clears isMission1Complete, so the win branch
		// above stops firing from the next frame.
		if (Mtimer1 < 1 || Player.GetComponent<DamageManager>().hp <= 0 || EnvironmentHealth<=0) {
			MissionController.InputControl = false;
		
			if (!flag) {
				StartCoroutine (ShowAdThenStop ());
				flag = true;
			}

					Scope.SetActive (false);
					FPSInputController.isZoom = false;
					GameOverCompleteUIManager.isgameOver = true;
					MissionController.isMission1Complete = false;
					GameOverCompleteUIManager.isgameComplete = false;

		}

	}

	/// <summary>
	/// The freeze is not immediate. The ShowAdThenStop coroutine sets timerStop about 0.5 s later,
	/// and isPause makes Pause_Menu show its overlay.
	/// </summary>
	public void OnPause()
	{
		StartCoroutine (ShowAdThenStop ());
		MissionController.InputControl = false;

		// Pause_Menu.Update shows its overlay while isPause is true; isResume is cleared so that
		// the overlay is not hidden again at once.
		isPause = true;
		Pause_Menu.isResume = false;
	}

	/// <summary>
	/// WaitForSeconds counts scaled time, and both waits elapse because Update keeps timeScale at 1
	/// until timerStop is set here.
	/// </summary>
	IEnumerator ShowAdThenStop()
	{
		yield return new WaitForSeconds(0.2f);
		AdsManager.ShowHeyzapInterstitial ();
		yield return new WaitForSeconds (0.3f);
		timerStop = true;

				Time.timeScale = 0f;
	}

} //class
