/*
 * Drives the game's screens end to end through Play. Each test resets the engine with Play.Start,
 * sends text commands (click, wait, key, gui, destroy) through Play.Do, and checks what they
 * print, which named objects are active, the stored prefs, the time scale and the loaded scene.
 * The engine is global state, so tests run one at a time, and each scenario first calls Play.Start
 * to clear what an earlier one left behind.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ScreenTests {
	/// <summary>
	/// Entry n-1 is the scene the loading screen opens for "Goto Level" n, so values 1 to 8 map
	/// here. Spelling, case and spacing must match the scene names exactly.
	/// </summary>
	static readonly string[] cities = { "SniperCity", "Sniper City2", "sniper City3", "sniper City4", "sniper City5", "sniper City6", "sniper City8", "sniper City9" };

	[Fact]
	public void MainMenuPlaySoundStoreAndExit () {
		Play.Start ();
		string said = Play.Do ("click MainScreenUIManager.OnPlay");
		Assert.Contains ("notification 2 in 3600 s: Commando city sniper", said);
		Assert.False (Play.On ("MainScreen"));
		Assert.True (Play.On ("WeaponInventory"));
		// The two waits bracket the delay: no interstitial by 0.9 s after Play, one by 1.1 s, so
		// the delay must be about one second.
		Assert.DoesNotContain ("Admob", Play.Do ("wait 0.9"));
		Assert.Contains ("ad: Admob interstitial", Play.Do ("wait 0.2"));

		// Fresh run, because Play left the main menu.
		Play.Start ();
		Assert.Contains ("ad: Leadbolt interstitial", Play.Do ("gui leadbolt"));
		Assert.Contains ("ad: Admob interstitial", Play.Do ("gui Admob Interstial"));
		Assert.Contains ("ad: Heyzap interstitial", Play.Do ("gui hyzape"));
		// By the code, OnSoundOn pauses audio and shows "soundOff", and OnSoundOff undoes it. The
		// names are used as they stand.
		Play.Do ("click MainScreenUIManager.OnSoundOn");
		Assert.True (AudioListener.pause);
		Assert.True (Play.On ("soundOff"));
		Assert.False (Play.On ("soundOn"));
		Play.Do ("click MainScreenUIManager.OnSoundOff");
		Assert.False (AudioListener.pause);
		Assert.True (Play.On ("soundOn"));
		// Only the link prefix is checked, so the id that follows can change without breaking the
		// test.
		Assert.Contains ("open URL https://play.google.com/store/apps/developer?id=", Play.Do ("click MainScreenUIManager.OnMore"));
		Assert.Contains ("open URL https://play.google.com/store/apps/details?id=", Play.Do ("click MainScreenUIManager.Try"));
		// Escape opens the exit panel and sets the time scale to 0. No restores 1, and Yes only
		// sets the quit request.
		Play.Do ("key Escape");
		Assert.True (Play.On ("ExitPanel"));
		Assert.False (Play.On ("Buttonpanel"));
		Assert.Equal (0, Time.timeScale);
		Play.Do ("click MainScreenUIManager.No");
		Assert.False (Play.On ("ExitPanel"));
		Assert.True (Play.On ("Buttonpanel"));
		Assert.Equal (1, Time.timeScale);
		Play.Do ("click MainScreenUIManager.Yes");
		Assert.True (Engine.quitRequested);
	}

	[Fact]
	public void WeaponChoiceSwapsStoresAndGoesBack () {
		Play.Start ();
		Play.Do ("click MainScreenUIManager.OnPlay");
		Vector3 facing = Play.Obj ("Brown").transform.forward;
		Play.Do ("wait 1");
		Vector3 turned = Play.Obj ("Brown").transform.forward;
		// A dot product of 0.866 is cos 30°, so after one second the horizontal facing has turned
		// about 30 degrees, checked to two decimals.
		Assert.Equal (0.866f, facing.x * turned.x + facing.z * turned.z, 2);
		// One RightLeft swaps Brown for Black in both model and icon, and Proceed then stores Gun
		// 1.
		Play.Do ("click WeaponInventoryController.RightLeft");
		Assert.True (Play.On ("Black") && Play.On ("BlackI"));
		Assert.False (Play.On ("Brown") || Play.On ("BrownI"));
		Play.Do ("click WeaponInventoryController.Back");
		Assert.True (Play.On ("MainScreen"));
		Assert.False (Play.On ("WeaponInventory"));
		Play.Do ("click MainScreenUIManager.OnPlay", "click WeaponInventoryController.Proceed");
		Assert.Equal (1, PlayerPrefs.GetInt ("Gun"));
		Assert.Equal ("LevelSelection", Application.loadedLevelName);

		Play.Start ();
		// Two swaps return to Brown, which stores Gun 0. This reads Engine.Prefs directly rather
		// than going through PlayerPrefs.
		Play.Do ("click MainScreenUIManager.OnPlay", "click WeaponInventoryController.RightLeft", "click WeaponInventoryController.RightLeft", "click WeaponInventoryController.Proceed");
		Assert.Equal (0, Engine.Prefs["Gun"]);
	}

	[Fact]
	public void LevelSelectionUnlocksSelectsAndGoesBack () {
		Play.Start ("LevelSelection");
		Play.Do ("wait 0.1");
		// Setting pref "Level" n enables the button "Level" n+1 within 0.04 s and hides that
		// button's first child. Running n from 1 to 7 unlocks buttons 2 to 8.
		for (int n = 1; n <= 7; n++) {
			Assert.False (Play.Get<Button> ("Level" + (n + 1)).enabled);
			PlayerPrefs.SetInt ("Level" + n, 1);
			Play.Do ("wait 0.04");
			Assert.True (Play.Get<Button> ("Level" + (n + 1)).enabled);
			Assert.False (Play.Obj ("Level" + (n + 1)).transform.GetChild (0).gameObject.activeSelf);
		}
		// Mission two stays locked despite these prefs. Only "LockedLevel2" unlocks it, as below.
		Assert.True (Play.On ("btn_mission2_locked"));
		Assert.False (Play.On ("btn_mission2"));
		Play.Do ("click LevelManager.SelectLevel5");
		Assert.Equal (5, PlayerPrefs.GetInt ("Goto Level"));
		Assert.Equal ("Loading", Application.loadedLevelName);

		Play.Start ("LevelSelection");
		Play.Do ("click LevelManager.Back");
		Assert.Equal ("MainMenu", Application.loadedLevelName);
		PlayerPrefs.SetInt ("LockedLevel2", 1);
		Engine.LoadScene ("LevelSelection");
		Play.Do ("wait 0.1");
		Assert.True (Play.On ("btn_mission2"));
		Assert.False (Play.On ("btn_mission2_locked"));
		Play.Do ("click LevelMenuController.OnMissionTwo");
		Assert.Equal ("Sniper City2", Application.loadedLevelName);
		Engine.LoadScene ("LevelSelection");
		Play.Do ("click LevelMenuController.OnMissionOne");
		Assert.Equal ("SniperCity", Application.loadedLevelName);
	}

	[Fact]
	public void LoadingFillsTheBarsThenOpensTheChosenCity () {
		// Value 0 stays on Loading and draws no textures. Any value 1 to 8 has two textures drawn
		// by 0.5 s and its city loaded by 1.1 s. For example, 3 opens "sniper City3".
		for (int n = 0; n <= 8; n++) {
			Play.Start ();
			PlayerPrefs.SetInt ("Goto Level", n);
			Engine.LoadScene ("Loading");
			Play.Do ("wait 0.5");
			Assert.Equal (n == 0 ? 0 : 2, Engine.drawn.Count (d => d.StartsWith ("texture")));
			Play.Do ("wait 0.6");
			Assert.Equal (n == 0 ? "Loading" : cities[n - 1], Application.loadedLevelName);
		}
	}

	[Fact]
	public void LevelHudCountsDownAndEndsTheLevel () {
		Play.Start ();
		// Gun must be set before the load so the level shows the Black model and not Brown.
		PlayerPrefs.SetInt ("Gun", 1);
		Engine.LoadScene ("sniper City8");
		Play.Do ("wait 0.1");
		Text timer = Play.Get<Text> ("MissionTimer");
		Assert.Equal ("1:04", timer.text);
		Assert.Equal ("99 %", Play.Get<Text> ("MissionEfficiency").text);
		Assert.True (Play.On ("Black") && Play.On ("gun1") && Play.On ("howTo") && Play.On ("ObjectiveImage"));
		Assert.False (Play.On ("Brown"));
		Play.Do ("wait 3");
		Assert.False (Play.On ("ObjectiveImage"));
		Assert.True (Play.On ("howTo"));
		Play.Do ("wait 2");
		Assert.False (Play.On ("howTo"));
		Assert.Equal ("0:59", timer.text);
		// Mtimer1 is static, so writing it moves the running countdown. After 0.1 s more, both
		// timer texts read 0:09.
		GamePlayCanvasUIManager.Mtimer1 = 9.6f;
		Play.Do ("wait 0.1");
		Assert.Equal ("0:09", timer.text);
		Assert.Equal ("0:09", Play.Get<Text> ("MissionTimerf").text);
		Assert.Equal ("14 %", Play.Get<Text> ("MissionEfficiency").text);

		// A second load of the same level in one run skips the how-to.
		Engine.LoadScene ("sniper City8");
		Play.Do ("wait 0.1");
		Assert.False (Play.On ("howTo"));
		// Three Soldier kills finish this level. It is cities[6], so it marks "Level7", which the
		// selection screen turns into an unlocked Level8.
		string said = Play.Do ("destroy Soldier", "destroy Soldier", "destroy Soldier", "wait 1");
		Assert.Equal (1, PlayerPrefs.GetInt ("Level7"));
		Assert.False (Play.On ("gun1"));
		Assert.Contains ("ad: Heyzap interstitial", said);
		Assert.Equal (0, Time.timeScale);
		Assert.False (Play.On ("gameOverBG"));

		// The level is lost three ways: time running out, player hp 0, or environment health 0.
		// Each must show the game-over screen and hide gun1.
		foreach (System.Action lose in new System.Action[] { () => GamePlayCanvasUIManager.Mtimer1 = 1.01f, () => Play.Get<DamageManager> ("Player").hp = 0, () => Play.Get<GamePlayCanvasUIManager> ().EnvironmentHealth = 0 }) {
			Engine.LoadScene ("SniperCity");
			Play.Do ("wait 0.1");
			Assert.False (Play.On ("gameOverBG"));
			lose ();
			Play.Do ("wait 0.1");
			Assert.True (Play.On ("gameOverBG"));
			Assert.False (Play.On ("gun1"));
		}
	}

	[Fact]
	public void WavesFollowTheCountToTheCompleteScreen () {
		Play.Start ("SniperCity");
		Play.Do ("wait 0.1");
		Assert.True (Play.On ("M1") && Play.On ("enemyImg3"));
		Assert.False (Play.On ("enemykilImg3"));
		Play.Do ("destroy Soldier", "wait 0.1");
		Assert.True (Play.On ("enemyImg2") && Play.On ("enemykilImg3"));
		Assert.False (Play.On ("enemykilImg2"));
		string[] panels = { "M2", "M3", "M4" }, lastIcons = { "enemy5Img5", "enemy7Img7", "enemy10Img10" };
		// Waves after the first hold 2, 5 and 7 soldiers. The final wave holds 10, so 9 kills
		// leave it unfinished and the tenth completes the level, for 25 kills in all.
		int[] waves = { 2, 5, 7 };
		for (int w = 0; w < 3; w++) {
			for (int i = 0; i < waves[w]; i++) Play.Do ("destroy Soldier");
			Play.Do ("wait 0.1");
			Assert.True (Play.On (panels[w]) && Play.On (lastIcons[w]));
			Assert.False (Play.On (w == 0 ? "M1" : panels[w - 1]));
		}
		for (int i = 0; i < 9; i++) Play.Do ("destroy Soldier");
		Play.Do ("wait 0.1");
		Assert.True (Play.On ("enemy10Img1") && Play.On ("enemy10kilImg2") && Play.On ("enemy10kilImg10"));
		Assert.False (Play.On ("gameCompleteBG"));
		Play.Do ("destroy Soldier", "wait 0.1");
		Assert.True (Play.On ("gameCompleteBG"));
		Assert.True (Play.On ("enemy10kilImg1"));

		Play.Do ("click GameOverCompleteUIManager.OnNext");
		Assert.Equal ("Sniper City2", Application.loadedLevelName);
		// Retry reloads the same scene, which only the load counter shows.
		int loads = Engine.loads;
		Play.Do ("click GameOverCompleteUIManager.OnRetry");
		Assert.Equal (loads + 1, Engine.loads);
		Assert.Equal ("Sniper City2", Application.loadedLevelName);
		// Next on the last city still loads a scene, seen through the counter.
		Engine.LoadScene ("sniper City9");
		Play.Do ("click GameOverCompleteUIManager.OnNext");
		Assert.Equal (loads + 2, Engine.loads);
		Play.Do ("click GameOverCompleteUIManager.OnExit");
		Assert.Equal ("LevelSelection", Application.loadedLevelName);
	}

	[Fact]
	public void PauseStopsTimeAndLeavesTheLevel () {
		Play.Start ("SniperCity");
		// The pause panel shows at once, but time stops only after about 0.6 s, when the
		// interstitial appears. The frozen timer text proves it.
		Play.Do ("wait 0.1", "click GamePlayCanvasUIManager.OnPause");
		Assert.True (Play.On ("bgImage"));
		Assert.Equal (1, Time.timeScale);
		Assert.Contains ("ad: Heyzap interstitial", Play.Do ("wait 0.6"));
		Assert.Equal (0, Time.timeScale);
		string shown = Play.Get<Text> ("MissionTimer").text;
		Play.Do ("wait 2");
		Assert.Equal (shown, Play.Get<Text> ("MissionTimer").text);
		Play.Do ("click Pause_Menu.OnResume", "wait 2");
		Assert.False (Play.On ("bgImage"));
		Assert.Equal (1, Time.timeScale);
		Assert.NotEqual (shown, Play.Get<Text> ("MissionTimer").text);
		int loads = Engine.loads;
		Play.Do ("click Pause_Menu.OnRestart");
		Assert.Equal (loads + 1, Engine.loads);
		Assert.Equal ("SniperCity", Application.loadedLevelName);
		// Leaving for the level list resets the time scale to 1.
		Play.Do ("wait 0.1", "click GamePlayCanvasUIManager.OnPause", "wait 0.6", "click Pause_Menu.OnLevels");
		Assert.Equal ("LevelSelection", Application.loadedLevelName);
		Assert.Equal (1, Time.timeScale);
		Engine.LoadScene ("SniperCity");
		// Exit works from a running level without pausing first.
		Play.Do ("click Pause_Menu.OnExit");
		Assert.Equal ("MainMenu", Application.loadedLevelName);
	}
}
