/*
 * Shows the pause overlay's background while GamePlayCanvasUIManager.isPause is set and hides it
 * once isResume is set. Each button restores InputControl and clears timerStop before resuming or
 * loading a scene.
 */
using UnityEngine;

public class Pause_Menu : MonoBehaviour {

	public GameObject bgImage;

	public GameObject btn_restart;
	public GameObject btn_LevelMenu;
	public GameObject btn_Exit;

	public static bool isResume;
	public GameObject Helicopter;
	public GameObject MissionTimer;

	UnityEngine.UI.Text time;

	void Start () {
		bgImage.SetActive (false);
		isResume = false;
	}

	void Update () {
		if (GamePlayCanvasUIManager.isPause) {
						bgImage.SetActive (true);
						Debug.Log ("game pause h");
				}

		// isResume is checked after isPause, which is never cleared here, so after a resume both
		// hold and the overlay is turned on and then off within the same frame.
		if(isResume)
		{
			bgImage.SetActive(false);
		}
	
	}

	public void OnResume()
	{
		// Setting timeScale here resumes at once; GamePlayCanvasUIManager.Update would also
		// restore it on the next frame now that timerStop is false.
		Time.timeScale = 1;
		MissionController.InputControl = true;
		GamePlayCanvasUIManager.timerStop = false;
		isResume = true;
	}

	public void OnRestart()
	{
		MissionController.InputControl = true;
		GamePlayCanvasUIManager.timerStop = false;
		// Time.timeScale is not changed here; after the reload GamePlayCanvasUIManager.Update sets
		// it back to 1 because timerStop is false, if the reloaded scene contains that manager.
		Application.LoadLevel (Application.loadedLevelName);
	}

	public void OnLevels()
	{
		Time.timeScale = 1;
		MissionController.InputControl = true;
		GamePlayCanvasUIManager.timerStop = false;
		// Build index 3, the level selection.
		Application.LoadLevel (3);
	}

	public void OnExit()
	{	
		MissionController.InputControl = true;
		GamePlayCanvasUIManager.timerStop = false;
		Application.LoadLevel (0);
	}


} //class
