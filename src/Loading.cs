/*
 * Picks a scene from the Goto Level number in PlayerPrefs, loads it asynchronously and draws a
 * progress bar. Start maps 1 through 8 to scene names: 7 goes to sniper City8 and 8 to sniper
 * City9. Any other value loads nothing and leaves async null, so OnGUI draws nothing. OnGUI reads
 * async.progress every frame to size two overlapping bar textures.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
public class Loading : MonoBehaviour {

	public Texture2D fullProgressBar;

	public Texture2D halfProgressBar;

	/// <summary>
	/// Shared by Start, Update and OnGUI. A non-null value means a load was started.
	/// </summary>
	AsyncOperation async; 
	
	private int screenWidth;
	private int screenHeight;

	void Start ()
	{
		// The screen size is captured once here, so the bar position does not follow later
		// resolution changes.
		screenWidth = Screen.width;
		screenHeight = Screen.height;
		if(PlayerPrefs.GetInt("Goto Level")==1) {
			async = Application.LoadLevelAsync("SniperCity");
			LoadALevel("SniperCity");
		}else if(PlayerPrefs.GetInt("Goto Level")==2){
			async = Application.LoadLevelAsync("Sniper City2");
			LoadALevel ("Sniper City2");
		}else if(PlayerPrefs.GetInt("Goto Level")==3){
			async = Application.LoadLevelAsync("sniper City3");
			LoadALevel ("sniper City3");
		}else if(PlayerPrefs.GetInt("Goto Level")==4){
			async = Application.LoadLevelAsync("sniper City4");
			LoadALevel ("sniper City4");
		}else if(PlayerPrefs.GetInt("Goto Level")==5){
			async = Application.LoadLevelAsync("sniper City5");
			LoadALevel ("sniper City5");
		}else if(PlayerPrefs.GetInt("Goto Level")==6){
			async = Application.LoadLevelAsync("sniper City6");
			LoadALevel ("sniper City6");
		}else if(PlayerPrefs.GetInt("Goto Level")==7){
			async = Application.LoadLevelAsync("sniper City8");
			LoadALevel ("sniper City8");
		}else if(PlayerPrefs.GetInt("Goto Level")==8){
			async = Application.LoadLevelAsync("sniper City9");
			LoadALevel ("sniper City9");
		}
	}
	void Update ()
	{
		if (async != null)
			Debug.Log(""+ async.progress);
	}

	private IEnumerator LoadALevel(string levelName)
	{
		async = Application.LoadLevelAsync(levelName);
		yield return new WaitForSeconds (async.progress);
	}
	void OnGUI() {
		// Display only if LevelLoader is actually doing something (AsyncOperation instance 'async' exists.)
		if (async != null) {
			// The bars start at screenWidth/7 - 100, 60 pixels above the bottom; screenHeight / 1
			// is just the height. At progress 0.5 the full bar is 460 wide and the half bar, drawn
			// over it, is 400.
			GUI.DrawTexture(new Rect((screenWidth / 7) - 100,screenHeight / 1-60, 920 * async.progress, 20), fullProgressBar);
			// Draw the seconds progress bar. The width a function of the progress.
			GUI.DrawTexture (new Rect ((screenWidth / 7) - 100, screenHeight / 1 - 60, 800 * async.progress, 20), halfProgressBar);
		}

	
	}
}
