/*
 * Shows the game-over or mission-complete panel and handles the retry, exit and next buttons on
 * it. Start hides both panels and clears the two static flags. Update then polls the static
 * isgameOver and MissionController.isMission4Complete every frame, shows the matching panel and
 * turns off MissionController.InputControl. Each button handler turns input back on and clears
 * GamePlayCanvasUIManager.timerStop before loading a scene, so the next scene starts with those
 * shared statics restored.
 */
using UnityEngine;

public class GameOverCompleteUIManager : MonoBehaviour {
	public GameObject gameOverBG;
    public GameObject gameCompleteBG;
    public static bool isgameComplete;
    public static bool isgameOver;
	public GameObject btn_Retry;
	public GameObject btn_Exit;
	public GameObject btn_next;


	// Use this for initialization
	void Start () {
        gameOverBG.SetActive(false);
		gameCompleteBG.SetActive(false);
		isgameComplete=false;
		// These flags are static and keep their values across scene loads, so they are reset here
		// each time the scene starts.
		isgameOver=false;

	}

	// Update is called once per frame
	void Update () {
		if (isgameOver==true) {
			Debug.Log("game khatam h");
			MissionController.InputControl =false;
			gameOverBG.SetActive (true);
            gameCompleteBG.SetActive(false);
		}
		// This check is independent of the one above. In a frame where both hold, the game-over
		// branch hides the complete panel and this branch shows it again.
		if (MissionController.isMission4Complete == true) {
            Debug.Log("game on h");
			gameCompleteBG.SetActive(true);
			MissionController.InputControl=false;
		}
	}

	public void OnRetry(){
		MissionController.InputControl=true;
		GamePlayCanvasUIManager.timerStop=false;
		Application.LoadLevel (Application.loadedLevelName);
	}
	public void OnExit(){
		MissionController.InputControl=true;
		GamePlayCanvasUIManager.timerStop=false;
		Application.LoadLevel ("LevelSelection");
	}
	public void OnNext(){
		MissionController.InputControl=true;
		GamePlayCanvasUIManager.timerStop=false;
		// Maps the current scene name to its successor. City6 goes straight to City8, and no
		// branch matches sniper City9, so Next loads nothing there.
		if(Application.loadedLevelName.Equals("SniperCity")) {
			Application.LoadLevel("Sniper City2");
		}
		if(Application.loadedLevelName.Equals("Sniper City2")) {
			Application.LoadLevel("sniper City3");
		}
		if(Application.loadedLevelName.Equals("sniper City3")) {
			Application.LoadLevel("sniper City4");
		}
		if(Application.loadedLevelName.Equals("sniper City4")) {
			Application.LoadLevel("sniper City5");
		}
		if(Application.loadedLevelName.Equals("sniper City5")) {
			Application.LoadLevel("sniper City6");
		}
		if(Application.loadedLevelName.Equals("sniper City6")) {
			Application.LoadLevel("sniper City8");
		}
		if(Application.loadedLevelName.Equals("sniper City8")) {
			Application.LoadLevel("sniper City9");
		}
	}
}
