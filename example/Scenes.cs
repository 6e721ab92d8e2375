/*
 * Builds a scene's objects in code when the engine asks for it by name: the main menu, level
 * selection, loading screen, or one city layout for every other name. Make places a tagged object,
 * and Prefab makes inactive templates for later Instantiate calls. Fill's optional parent callback
 * decides where its new children go. Wiring happens while Engine holds back Awake during the
 * build, so every field is set before any script wakes. Objects left inactive, such as templates
 * and enemy groups, wake only when they are set active.
 */
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds each scene's objects in code, joined as the scene would join them. Unset public
/// GameObject fields are filled with new child objects named after the field.
/// </summary>
public static class Scenes {
	public static void Build (string name) {
		if (name == "MainMenu") MainMenu ();
		else if (name == "LevelSelection") LevelSelection ();
		else if (name == "Loading") Loading ();
		else City ();
	}

	/// <summary>
	/// Parenting keeps the world pose, which shifts localPosition. Setting localPosition afterwards
	/// makes x, y and z relative to the parent.
	/// </summary>
	static GameObject Make (string name, Transform parent = null, float x = 0, float y = 0, float z = 0, string tag = "Untagged") {
		GameObject g = new GameObject (name) { tag = tag };
		g.transform.parent = parent;
		g.transform.localPosition = new Vector3 (x, y, z);
		return g;
	}

	/// <summary>
	/// The object is inactive from the start, and Instantiate copies that flag, so each copy stays
	/// asleep until it is set active.
	/// </summary>
	static GameObject Prefab (string name) {
		GameObject g = Make (name);
		g.SetActive (false);
		return g;
	}

	static AudioClip Clip (string name) { return new AudioClip { name = name }; }
	static GameObject Label (string name, Transform parent) { GameObject g = Make (name, parent); g.AddComponent<Text> (); return g; }
	static GameObject Bar (string name, Transform parent) { GameObject g = Make (name, parent); g.AddComponent<Slider> (); return g; }

	static void Fill (Component c, Func<string, Transform> parent = null) {
		// Only exact GameObject fields that compare equal to null are filled, so fields wired
		// earlier keep their values. Without parent, the new child goes under the component's own
		// object.
		foreach (FieldInfo f in c.GetType ().GetFields (BindingFlags.Public | BindingFlags.Instance).Where (f => f.FieldType == typeof (GameObject) && (GameObject)f.GetValue (c) == null))
			f.SetValue (c, Make (f.Name, parent != null ? parent (f.Name) : c.transform));
	}

	/// <summary>
	/// A missing field is skipped, which lets Walker offer the same names to any script type. A
	/// value of the wrong type makes SetValue throw.
	/// </summary>
	static void Set (Component c, string field, object value) {
		FieldInfo f = c.GetType ().GetField (field);
		if (f != null) f.SetValue (c, value);
	}

	static void MainMenu () {
		GameObject screen = Make ("MainScreen"), inventory = Make ("WeaponInventory");
		MainScreenUIManager main = screen.AddComponent<MainScreenUIManager> ();
		// Set before Fill so the inventory object is not replaced by a new child.
		main.WeaponInventoryCanvas = inventory;
		main.energy = Label ("energy", screen.transform).GetComponent<Text> ();
		Fill (main);
		main.ExitPanel.SetActive (false);
		WeaponInventoryController weapons = inventory.AddComponent<WeaponInventoryController> ();
		inventory.AddComponent<adsCaller> ();
		weapons.MainMenuCanvas = screen;
		Fill (weapons);
		weapons.Brown.AddComponent<RotateGun> ();
		weapons.Black.AddComponent<RotateGun> ();
		// Black and BlackI start hidden, and the whole inventory is hidden below, so only the main
		// screen shows at first.
		weapons.Black.SetActive (false);
		weapons.BlackI.SetActive (false);
		inventory.SetActive (false);
		Make ("AdTest").AddComponent<NewBehaviourScript> ();
	}

	static void LevelSelection () {
		GameObject menu = Make ("LevelSelection");
		// Range(2, 7) yields 2 through 8, so btns holds Level2 to Level8 at indexes 0 to 6. Each
		// button starts disabled and has a lock child.
		menu.AddComponent<LevelManager> ().btns = Enumerable.Range (2, 7).Select (n => {
			GameObject b = Make ("Level" + n, menu.transform);
			b.AddComponent<Button> ().enabled = false;
			Make ("lock", b.transform);
			return b;
		}).ToArray ();
		Fill (Make ("MissionMenu").AddComponent<LevelMenuController> ());
	}

	static void Loading () {
		Loading loading = Make ("Loading").AddComponent<Loading> ();
		loading.fullProgressBar = new Texture2D { name = "fullProgressBar" };
		loading.halfProgressBar = new Texture2D { name = "halfProgressBar" };
	}

	static void City () {
		// A 2000 x 1 x 2000 box centred 0.5 below the origin, so its top face is at y = 0.
		Make ("Ground", null, 0, -0.5f, 0).AddComponent<BoxCollider> ().size = new Vector3 (2000, 1, 2000);
		// Centred at y 1 with a box 2 high, the player stands on the ground's top. Its tag matches
		// the targettag given to each neweeen.
		GameObject player = Make ("Player", null, 0, 1, 0, "Player");
		player.AddComponent<DamageManager> ().hitsound = new[] { Clip ("hit1"), Clip ("hit2"), Clip ("hit3") };
		player.AddComponent<AudioSource> ();
		player.AddComponent<BoxCollider> ().size = new Vector3 (1, 2, 1);
		PlayerHealth health = player.AddComponent<PlayerHealth> ();
		health.Player = player;
		Fill (health);
		GameObject view = Make ("Camera", player.transform, 0, 0.6f, 0);
		Camera fpsCamera = view.AddComponent<Camera> ();
		view.AddComponent<EdgeDetectEffect> ().shader = new Shader { name = "EdgeDetect" };

		// Inactive templates shared below by the helicopters, the grenade, the soldiers and the
		// walkers.
		GameObject explosion = Prefab ("Explosion"), effect = Prefab ("ExplosionEffect"), bullet = Prefab ("Bullet"), muzzle = Prefab ("MuzzleFlash");
		muzzle.AddComponent<ParticleSystem> ();
		Grenade grenade = Prefab ("Grenade").AddComponent<Grenade> ();
		grenade.explosionPrefab = explosion;
		grenade.blastSound = Clip ("blast");
		grenade.pinPullSound = Clip ("pinPull");

		GameObject helicopter = Helicopter ("Helicopter", new Vector3 (60, 30, 0), 100, player, explosion, effect, muzzle);
		Helicopter ("WoundedHelicopter", new Vector3 (0, 30, 120), 30, player, explosion, effect, muzzle);
		foreach (string cube in new[] { "LeftCube", "RightCube" }) {
			// Trigger boxes at z 40 and -40, either side of the first helicopter at (60, 30, 0).
			BoxCollider box = Make (cube, null, 60, 30, cube == "LeftCube" ? 40 : -40).AddComponent<BoxCollider> ();
			box.size = new Vector3 (20, 20, 4);
			box.isTrigger = true;
		}

		GameObject hud = Make ("HUD");
		GamePlayCanvasUIManager ui = hud.AddComponent<GamePlayCanvasUIManager> ();
		ui.Player = player;
		ui.fpsCamera = fpsCamera;
		ui.Helicopter = helicopter;
		ui.EnvironmentHealth = 100;
		ui.MissionTimer = Label ("MissionTimer", hud.transform);
		ui.MissionTimerf = Label ("MissionTimerf", hud.transform);
		ui.MissionEfficiency = Label ("MissionEfficiency", hud.transform);
		ui.Slider = Bar ("Slider", hud.transform);
		ui.Slider1 = Bar ("Slider1", hud.transform);
		Fill (ui);
		// timer, the HUD and the pause menu share one MissionTimer label object.
		hud.AddComponent<timer> ().Missiontimer = ui.MissionTimer;

		// All soldiers below get this same array and hiding object, not copies.
		GameObject[] points = { Make ("petrolpoint", null, 10, 0, 20), Make ("petrolpoint", null, 20, 0, 20), Make ("petrolpoint", null, 20, 0, 30) };
		GameObject hiding = Make ("hidingpoint", null, -10, 0, 35);
		Soldier (null, 10, 0, 10, neweeen.Status.petrol, points, hiding, bullet);
		Soldier (null, -5, 0, 30, neweeen.Status.firing, points, hiding, bullet);
		GameObject walker = Make ("Soldier", null, -10, 3, 15, "Enemy");
		walker.AddComponent<AudioSource> ();
		walker.AddComponent<Animation> ();
		MoveTo move = walker.AddComponent<MoveTo> ();
		move.target = player.transform;
		move.targetPosition = Make ("marker", null, -15, 1, 15);
		move.ShootingSound = Clip ("shooting");

		GameObject missions = Make ("Missions");
		MissionController mc = missions.AddComponent<MissionController> ();
		missions.AddComponent<missionControllerUIManager> ();
		mc.enemies_5 = Group ("enemies_5", 5, 40, points, hiding, bullet);
		mc.enemies_7 = Group ("enemies_7", 7, 50, points, hiding, bullet);
		mc.enemies_10 = Group ("enemies_10", 10, 60, points, hiding, bullet);
		// Chooses the parent by field-name prefix: enemy10 goes under M4, enemy7 under M3, enemy5
		// under M2, any other enemy name under M1, and the rest under Missions. Plain enemy is
		// tested last because the other prefixes start with it. M1 to M4 are read at the moment
		// each field is filled.
		Fill (mc, f => (f.StartsWith ("enemy10") ? mc.M4 : f.StartsWith ("enemy7") ? mc.M3 : f.StartsWith ("enemy5") ? mc.M2 : f.StartsWith ("enemy") ? mc.M1 : missions).transform);
		Fill (Make ("GameOver").AddComponent<GameOverCompleteUIManager> ());
		Pause_Menu pause = Make ("PauseMenu").AddComponent<Pause_Menu> ();
		pause.Helicopter = helicopter;
		pause.MissionTimer = ui.MissionTimer;
		Fill (pause);

		Walker<Navigation> ("Navigation", 20, effect);
		Walker<Navigation1> ("Navigation1", 25, effect);
		Walker<Navigation2> ("Navigation2", 30, effect);
		Walker<punchscript> ("punchscript", 35, effect);
		foreach (Type pose in new[] { typeof (IdlePublic), typeof (NormalLeader), typeof (NormalPublic), typeof (bombattack), typeof (kick) }) {
			// z comes from the length of the type name: kick (4 letters) stands at z -24 and
			// NormalLeader (12 letters) at -32.
			GameObject person = Make (pose.Name, null, -30, 0, -20 - pose.Name.Length);
			person.AddComponent<Animator> ();
			person.AddComponent (pose);
		}
		GameObject runner = Make ("HumanRunPose", null, -32, 0, -30);
		runner.AddComponent<Animation> ();
		runner.AddComponent<HumanRunPose> ().Myself = runner.transform;
		GameObject guard = Make ("Guard", null, -28, 1, -30, "zombie");
		guard.AddComponent<BoxCollider> ().size = new Vector3 (1, 2, 1);
		guard.AddComponent<EnemyInteligence> ();
		Vehicle<bus> ("Bus", 30, new Vector3 (3, 3, 10));
		Vehicle<car> ("Car", -40, new Vector3 (2, 1.5f, 4));
	}

	static neweeen Soldier (Transform parent, float x, float y, float z, neweeen.Status status, GameObject[] points, GameObject hiding, GameObject bullet) {
		GameObject s = Make ("Soldier", parent, x, y, z, "Enemy");
		s.AddComponent<NavMeshAgent> ();
		s.AddComponent<BoxCollider> ();
		s.AddComponent<Animation> ();
		neweeen n = s.AddComponent<neweeen> ();
		n.cruttentStatus = status;
		n.targettag = "Player";
		n.petrolpoints = points;
		n.relaxingpoint = new[] { 0, 1, 0 };
		n.standwhilepetroltime = 3;
		n.hidingpoint = hiding;
		n.firingrate = 1;
		n.accuracy = 2;
		n.bullet = bullet;
		// The firing points move with the soldier: firingpositionmain sits 1.5 above its origin,
		// and firingposition sits on top of that.
		n.firingpositionmain = Make ("firingpositionmain", s.transform, 0, 1.5f, 0);
		n.firingposition = Make ("firingposition", n.firingpositionmain.transform);
		return n;
	}

	static GameObject Group (string name, int count, float x, GameObject[] points, GameObject hiding, GameObject bullet) {
		GameObject group = Make (name);
		// Soldier i sits at local (x, 0, 3i), so a group of 5 spans z 0 to 12. The group is
		// deactivated last, so none of its soldiers wake until it is set active.
		for (int i = 0; i < count; i++) Soldier (group.transform, x, 0, 3 * i, neweeen.Status.idel, points, hiding, bullet);
		group.SetActive (false);
		return group;
	}

	static GameObject Helicopter (string name, Vector3 at, int health, GameObject player, GameObject explosion, GameObject effect, GameObject muzzle) {
		GameObject h = Make (name, null, at.x, at.y, at.z);
		h.AddComponent<Rigidbody> ().useGravity = false;
		BoxCollider box = h.AddComponent<BoxCollider> ();
		box.size = new Vector3 (4, 3, 8);
		box.isTrigger = true;
		Make ("rotor", h.transform, 0, 1.5f, 0).AddComponent<helicopter> ();
		Make ("body", h.transform).AddComponent<MeshRenderer> ();
		// The wreck renderer starts switched off beside the visible body.
		Make ("wreck", h.transform).AddComponent<MeshRenderer> ().enabled = false;
		helicoptermovement m = h.AddComponent<helicoptermovement> ();
		m.health = health;
		m.Player = player;
		m.explosion = explosion;
		// explosionEffect and Fire point to one shared template.
		m.explosionEffect = m.Fire = effect;
		m.muzzleEffect = muzzle;
		m.healthSlider = Bar ("healthSlider", h.transform).GetComponent<Slider> ();
		// Fill runs last, so the fields set above keep their values.
		Fill (m);
		return h;
	}

	static void Walker<T> (string name, float x, GameObject effect) where T : MonoBehaviour, new() {
		GameObject w = Make (name, null, x, 0, 0);
		w.AddComponent<NavMeshAgent> ();
		w.AddComponent<Animator> ();
		T script = w.AddComponent<T> ();
		// Two waypoints at z -10 and -20 in the walker's own x column. A script without a field
		// named points simply skips them, as with the two effect fields.
		Set (script, "points", new[] { Make ("point", null, x, 0, -10).transform, Make ("point", null, x, 0, -20).transform });
		Set (script, "explosionEffect", effect);
		Set (script, "explosion", effect);
		Fill (script);
	}

	static void Vehicle<T> (string name, float x, Vector3 size) where T : MonoBehaviour, new() {
		// Placing the centre at half the height puts the box bottom on the ground's top: the bus,
		// 3 high, sits at y 1.5. Both vehicles stand at z -40.
		GameObject v = Make (name, null, x, size.y / 2, -40);
		v.AddComponent<Rigidbody> ();
		v.AddComponent<BoxCollider> ().size = size;
		v.AddComponent<T> ();
	}
}
