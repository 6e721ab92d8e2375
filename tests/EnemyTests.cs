/*
 * Runs the SniperCity scene and checks the behaviour of its enemies, helicopters, crowd props and
 * player health. Each test starts the scene, lets time pass with Play.Do waits or with Play.Until,
 * which watches a condition up to a time limit, and then asserts positions, counts of spawned
 * clones, animator flags and health. Some tests restart the scene partway through and change a
 * field or an object first, to check a second case from a fresh state.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

public class EnemyTests {
	/// <summary>
	/// LINQ's First throws if no soldier in the scene is in the firing status, so the tests that
	/// use this need one placed that way.
	/// </summary>
	static neweeen FiringSoldier () { return Engine.Objects.Select (g => g.GetComponent<neweeen> ()).First (n => n != null && n.cruttentStatus == neweeen.Status.firing); }

	[Fact]
	public void PatrolWalksItsPointsAndWrapsRound () {
		Play.Start ("SniperCity");
		neweeen soldier = Play.Get<neweeen> ();
		List<int> targets = new List<int> ();
		// Adds an index only when it differs from the last one recorded, so targets holds the
		// visiting order without repeats; the fourth entry being 0 shows the wrap back after point
		// 2.
		Play.Until (() => {
			if (targets.Count == 0 || targets.Last () != soldier.currentindex) targets.Add (soldier.currentindex);
			return targets.Count == 4;
		}, 45);
		Assert.Equal (new[] { 0, 1, 2, 0 }, targets);
		Assert.Equal (soldier.petrolpoints[0].transform.position, soldier.GetComponent<NavMeshAgent> ().destination);
	}

	[Fact]
	public void RelaxedPatrolStopsAtARelaxingPointThenWalksOn () {
		Play.Start ("SniperCity");
		neweeen soldier = Play.Get<neweeen> ();
		soldier.cruttentStatus = neweeen.Status.relaxedpetrol;
		NavMeshAgent agent = soldier.GetComponent<NavMeshAgent> ();
		// A disabled agent marks that the soldier has stopped, and the stop must lie within 1 unit
		// of point 1.
		Assert.True (Play.Until (() => !agent.enabled, 20));
		Vector3 stop = soldier.transform.position;
		Assert.True (Vector3.Distance (stop, soldier.petrolpoints[1].transform.position) < 1);
		// Still stopped and idle after 2.5 s, but walking toward point 2 one second later, so the
		// pause ends between 2.5 and 3.5 s.
		Play.Do ("wait 2.5");
		Assert.Equal (stop, soldier.transform.position);
		Assert.True (soldier.animation.IsPlaying ("Idle"));
		Play.Do ("wait 1");
		Assert.True (agent.enabled);
		Assert.Equal (soldier.petrolpoints[2].transform.position, agent.destination);
		Assert.NotEqual (stop, soldier.transform.position);
	}

	[Fact]
	public void FiringSoldierShootsHidesAfterFourShotsAndFiresAgain () {
		Play.Start ("SniperCity");
		neweeen soldier = FiringSoldier ();
		// One bullet after 1.1 s, and four in total by the time the soldier hides.
		Play.Do ("wait 1.1");
		Assert.Equal (1, Play.Count ("Bullet (Clone)"));
		Assert.True (Play.Until (() => soldier.cruttentStatus == neweeen.Status.hiding, 5));
		Assert.Equal (4, Play.Count ("Bullet (Clone)"));
		Assert.True (Play.Facing (soldier.transform, Play.Obj ("Player").transform.position) > 0.99f);
		// Hiding lasts at least 5 s, and firing resumes within 5 more. Earlier bullets still
		// count, so one new shot raises the count from 4 to 5.
		Play.Do ("wait 5");
		Assert.Equal (neweeen.Status.hiding, soldier.cruttentStatus);
		Assert.True (Play.Until (() => soldier.cruttentStatus == neweeen.Status.firing, 5));
		Play.Do ("wait 1.1");
		Assert.Equal (5, Play.Count ("Bullet (Clone)"));
	}

	[Fact]
	public async Task RunToHideAndChangingPositionReachTheirPointThenFire () {
		Play.Start ("SniperCity");
		neweeen soldier = FiringSoldier ();
		soldier.cruttentStatus = neweeen.Status.runtohide;
		Assert.True (Play.Until (() => soldier.cruttentStatus == neweeen.Status.firing, 10));
		Assert.True (Vector3.Distance (soldier.transform.position, soldier.hidingpoint.transform.position) < 1);
		// No bullet has been fired yet at the moment firing starts at the hiding point.
		Assert.Equal (0, Play.Count ("Bullet (Clone)"));
		Play.Do ("wait 1.1");
		Assert.Equal (1, Play.Count ("Bullet (Clone)"));

		Play.Start ("SniperCity");
		soldier = FiringSoldier ();
		// With the hiding point as the only patrol point, changing position has to end at a known,
		// reachable spot.
		soldier.petrolpoints = new[] { soldier.hidingpoint };
		soldier.cruttentStatus = neweeen.Status.changeingposition;
		// Runs the wait on a worker thread and races it against a 20000 ms delay, so the test
		// fails rather than hangs if the loop never returns.
		Task<bool> moved = Task.Run (() => Play.Until (() => soldier.cruttentStatus == neweeen.Status.firing, 10));
		Assert.Same (moved, await Task.WhenAny (moved, Task.Delay (20000)));
		Assert.True (await moved);
	}

	[Fact]
	public void MoveToLandsWalksToItsMarkerThenShootsAtTheTarget () {
		Play.Start ("SniperCity");
		MoveTo soldier = Play.Get<MoveTo> ();
		AudioSource source = soldier.GetComponent<AudioSource> ();
		// After 0.5 s the soldier has come down to a height of 1, within two decimal places, and
		// is not yet shooting.
		Play.Do ("wait 0.5");
		Assert.Equal (1f, soldier.transform.position.y, 2);
		Assert.False (source.isPlaying);
		Assert.True (Play.Until (() => source.isPlaying, 10));
		Assert.True (Vector3.Distance (soldier.transform.position, soldier.targetPosition.transform.position) <= 1);
		Assert.True (soldier.animation.IsPlaying ("ShootUp"));
		Assert.Equal ("shooting", source.clip.name);
		Assert.True (Play.Facing (soldier.transform, soldier.target.position) > 0.99f);

		Play.Start ("SniperCity");
		soldier = Play.Get<MoveTo> ();
		// Without its Animation component the soldier must still reach the point where the
		// shooting sound plays.
		Object.Destroy (soldier.animation);
		Assert.True (Play.Until (() => soldier.GetComponent<AudioSource> ().isPlaying, 10));
	}

	[Fact]
	public void PatrolHelicopterTurnsAtTheCubesAndDropsExplosions () {
		Play.Start ("SniperCity");
		Play.Obj ("WoundedHelicopter").SetActive (false);
		Transform helicopter = Play.Obj ("Helicopter").transform;
		float low = 0, high = 0;
		// low and high start at 0, so each records the farthest z on its side of 0 over 5 s. Turns
		// between 33 and 40 from the centre are accepted on both sides.
		Play.Until (() => { low = System.Math.Min (low, helicopter.position.z); high = System.Math.Max (high, helicopter.position.z); return false; }, 5);
		Assert.InRange (low, -40, -33);
		Assert.InRange (high, 33, 40);
		Assert.Equal (2, Play.Count ("Explosion (Clone)"));
		Play.Do ("wait 1.5");
		Assert.Equal (3, Play.Count ("Explosion (Clone)"));
	}

	[Fact]
	public void WoundedHelicopterClosesInAndShootsThePlayer () {
		Play.Start ("SniperCity");
		Play.Obj ("Helicopter").SetActive (false);
		Transform helicopter = Play.Obj ("WoundedHelicopter").transform, player = Play.Obj ("Player").transform;
		DamageManager damage = player.GetComponent<DamageManager> ();
		Play.Do ("wait 5");
		// After 5 s the wounded helicopter holds 49 to 50 units from the player, has dealt 2
		// damage, and deals 1 more over the next 2 s.
		Assert.InRange (Vector3.Distance (helicopter.position, player.position), 49, 50);
		Assert.True (Play.Facing (helicopter, player.position) > 0.99f);
		Assert.Equal (98, damage.hp);
		Assert.StartsWith ("hit", player.GetComponent<AudioSource> ().clip.name);
		Play.Do ("wait 2");
		Assert.Equal (97, damage.hp);
	}

	[Fact]
	public void HelicopterAtZeroHealthFallsAndGoes () {
		Play.Start ("SniperCity");
		GameObject helicopter = Play.Obj ("Helicopter");
		helicoptermovement movement = helicopter.GetComponent<helicoptermovement> ();
		// With health above zero OnDead changes nothing. At zero it swaps the renderers of
		// children 1 and 2 and spawns two explosion effects.
		movement.OnDead ();
		Assert.True (helicopter.transform.GetChild (1).GetComponent<MeshRenderer> ().enabled);
		movement.health = 0;
		movement.OnDead ();
		Assert.False (helicopter.transform.GetChild (1).GetComponent<MeshRenderer> ().enabled);
		Assert.True (helicopter.transform.GetChild (2).GetComponent<MeshRenderer> ().enabled);
		Assert.Equal (2, Play.Count ("ExplosionEffect (Clone)"));
		Play.Do ("wait 1");
		// Height is 20 to 29 after 1 s and 1.5 to 2 after 4.5 s; the helicopter still exists then
		// and is gone 0.6 s later.
		Assert.InRange (helicopter.transform.position.y, 20, 29);
		Play.Do ("wait 3.5");
		Assert.InRange (helicopter.transform.position.y, 1.5f, 2f);
		Assert.True (helicopter);
		Play.Do ("wait 0.6");
		Assert.False (helicopter);
	}

	[Fact]
	public void GrenadeBlastsDamagesEachRootAndAlertsZombies () {
		Play.Start ("SniperCity");
		Play.Obj ("Helicopter").SetActive (false);
		Play.Obj ("WoundedHelicopter").SetActive (false);
		// Moves the Guard to 8 units along x, which keeps it inside the blast test region for the
		// grenade.
		Play.Obj ("Guard").transform.position = new Vector3 (8, 1, 0);
		Play.Do ("wait 0.1", "grenade 1 1 0");
		GameObject grenade = Play.Obj ("Grenade (Clone)");
		AudioSource source = grenade.GetComponent<AudioSource> ();
		Assert.Equal ("pinPull", source.clip.name);
		Assert.True (source.isPlaying);
		// No explosion at 4.9 s but one by 5.1 s, so the fuse ends in between; the player loses
		// 0.2 health.
		Play.Do ("wait 4.9");
		Assert.Equal (0, Play.Count ("Explosion (Clone)"));
		Assert.Equal (100, Play.Get<DamageManager> ("Player").hp);
		Play.Do ("wait 0.2");
		Assert.Equal ("blast", source.clip.name);
		Assert.Equal (1, Play.Count ("Explosion (Clone)"));
		Assert.Equal (99.8f, Play.Get<DamageManager> ("Player").hp, 3);
		// The blast sets the shared intelligence flag and clears the idle pose of the public
		// crowd.
		Assert.True (EnemyInteligence.GetIntelligent);
		Assert.False (Play.Get<Animator> ("IdlePublic").GetBool ("idle"));
		Assert.True (grenade);
		Play.Do ("wait 0.5");
		Assert.False (grenade);
	}

	[Fact]
	public void WalkersLoopTheirPointsAndExplodeOnce () {
		Play.Start ("SniperCity");
		Navigation walker = Play.Get<Navigation> ();
		NavMeshAgent agent = walker.GetComponent<NavMeshAgent> ();
		Play.Do ("wait 0.1");
		// Three effects appear within 0.1 s and the count is still 3 after 10 more s, so none
		// repeat.
		Assert.Equal (3, Play.Count ("ExplosionEffect (Clone)"));
		Assert.Equal (walker.points[0].position, agent.destination);
		// The destination flips from point 0 to point 1 and back, each within 4 s.
		Assert.True (Play.Until (() => agent.destination.Equals (walker.points[1].position), 4));
		Assert.True (Play.Until (() => agent.destination.Equals (walker.points[0].position), 4));
		Assert.True (Play.Get<Animator> ("Navigation1").GetBool ("Runing"));
		Assert.True (Play.Get<Animator> ("Navigation2").GetBool ("walk"));
		Assert.True (Play.Get<Animator> ("punchscript").GetBool ("idle"));
		Play.Do ("wait 10");
		Assert.Equal (3, Play.Count ("ExplosionEffect (Clone)"));

		Play.Start ("SniperCity");
		walker = Play.Get<Navigation> ();
		// With no points the walker stays where it started.
		walker.points = new Transform[0];
		Vector3 start = walker.transform.position;
		Play.Do ("wait 1");
		Assert.Equal (start, walker.transform.position);
	}

	[Fact]
	public void CrowdPosesPropsAndEdgeEffect () {
		Play.Start ("SniperCity");
		Vector3 bus = Play.Obj ("Bus").transform.position, car = Play.Obj ("Car").transform.position;
		Play.Do ("wait 1");
		Assert.True (Play.Get<Animator> ("IdlePublic").GetBool ("idle"));
		Assert.True (Play.Get<Animator> ("NormalLeader").GetBool ("applauseLeader"));
		Assert.True (Play.Get<Animator> ("NormalPublic").GetBool ("Normalapplause"));
		Assert.True (Play.Get<Animator> ("bombattack").GetBool ("idle"));
		Assert.True (Play.Get<Animator> ("kick").GetBool ("punch"));
		Assert.True (Play.Get<Animation> ("HumanRunPose").IsPlaying ("walk"));
		// Over 1 s the bus moves about 2 along z and the car about 200 along x. After both are
		// turned 90 degrees about y, the bus moves along +x and the car along −z, so each moves
		// along its own local axis.
		Assert.InRange (Play.Obj ("Bus").transform.position.z - bus.z, 1.9f, 2.1f);
		Assert.InRange (Play.Obj ("Car").transform.position.x - car.x, 190, 210);
		Transform rotor = Play.Obj ("rotor").transform;
		Vector3 before = rotor.forward;
		Play.Do ("wait 0.03");
		// Compares the horizontal part of the rotor's forward direction before and after 0.03 s.
		Assert.Equal (-0.1736f, before.x * rotor.forward.x + before.z * rotor.forward.z, 3);
		// material is a non-public instance property of ImageEffectBase, so it is read by
		// reflection from the EdgeDetectEffect in the scene.
		Material material = (Material)typeof (ImageEffectBase).GetProperty ("material", BindingFlags.NonPublic | BindingFlags.Instance).GetValue (Play.Get<EdgeDetectEffect> ());
		Assert.Equal (0.04f, material.GetFloat ("_Treshold"), 5);

		Play.Start ("SniperCity");
		Transform turnedBus = Play.Obj ("Bus").transform, turnedCar = Play.Obj ("Car").transform;
		turnedBus.Rotate (0, 90, 0);
		turnedCar.Rotate (0, 90, 0);
		bus = turnedBus.position;
		car = turnedCar.position;
		Play.Do ("wait 1");
		Assert.InRange (turnedBus.position.x - bus.x, 1.9f, 2.1f);
		Assert.InRange (car.z - turnedCar.position.z, 190, 210);
	}

	[Fact]
	public void PlayerHealthTakesDamageUntilDeadThenIgnoresIt () {
		Play.Start ("SniperCity");
		PlayerHealth health = Play.Get<PlayerHealth> ();
		Play.Do ("wait 0.1");
		health.ApplyDamage (60);
		Play.Do ("wait 0.1");
		// hp and isDead are static. 60 damage leaves 40, and the next 40 brings it to death.
		Assert.Equal (40, PlayerHealth.hp);
		Assert.False (PlayerHealth.isDead);
		health.ApplyDamage (40);
		Play.Do ("wait 0.1");
		Assert.True (PlayerHealth.isDead);
		// Damage after death is ignored, so hp stays at 0 instead of going negative.
		health.ApplyDamage (5);
		Assert.Equal (0, PlayerHealth.hp);
		// Reloading the scene clears isDead again.
		Engine.LoadScene ("SniperCity");
		Play.Do ("wait 0.1");
		Assert.False (PlayerHealth.isDead);
	}
}
