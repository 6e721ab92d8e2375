/*
 * Drives an enemy helicopter while the gameplay timer runs. While unhurt it flies forward and
 * turns back at each end cube; once health drops below 40 it faces the player, closes to 50 units
 * and shoots. ExplosiveGenerator and shooterFlag each pair with a coroutine so that one explosion
 * spawns and one shot is pending at a time, about every two seconds. At zero health gravity takes
 * over and the object is destroyed five seconds later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class helicoptermovement : MonoBehaviour {

	private bool movingFlag;
	public float movespeed = 10f;
	public int health;
	public bool wounded;
	private bool ExplosiveGenerator = true;
	public Slider healthSlider;

	public GameObject explosion;
	public GameObject Fire;
	public GameObject explosionEffect;
	public GameObject Player;

	public GameObject muzzleEffect;
	public GameObject muzzleEffectPlaceOne;
	public GameObject muzzleEffectPlaceSecond;
	bool shooterFlag = true;

		/// <summary>
		/// At zero health or below, spawns two explosion effects, swaps the visible mesh from child
		/// 1 to child 2 and makes the box collider solid, so the object needs at least three
		/// children.
		/// </summary>
		public void OnDead () {
		if (health <= 0) {
			Instantiate(explosionEffect,transform.position,transform.rotation);
			Instantiate(explosionEffect,transform.position,transform.rotation);
			transform.GetChild(1).gameObject.GetComponent<MeshRenderer>().enabled = false;
			transform.GetChild(2).gameObject.GetComponent<MeshRenderer>().enabled = true;
			gameObject.GetComponent<BoxCollider>().isTrigger = false;
		}
	}

	// Use this for initialization 
	void Start () {}
		
	/// <summary>
	/// Update clears ExplosiveGenerator before starting this, and setting it again after the wait
	/// lets the next frame start another cycle.
	/// </summary>
	IEnumerator GenerateExplosion (){
		yield return new WaitForSeconds(2f) ;
		Instantiate(explosion,transform.position,transform.rotation);
		ExplosiveGenerator = true;
		yield break;
	}

	// Update is called once per frame
	void Update () {
		// While GamePlayCanvasUIManager.timerStop is true, none of this runs and the helicopter
		// stays frozen.
		if(GamePlayCanvasUIManager.timerStop == false){
			healthSlider.value = health;
		if (health <= 0) {
			health = 0;
			gameObject.GetComponent<Rigidbody>().useGravity = true;
			Destroy(gameObject,5f);

		} else {

			if (!wounded) {
				// Moves 0.9 units per frame along local forward, not scaled by frame time.
				transform.Translate (0, 0, 0.9f);

			} else {
				// While wounded, every frame spawns two new muzzle effects, one per mount,
				// parented to it and aimed at the player.
				GameObject newmuzzleFx = Instantiate (muzzleEffect, muzzleEffectPlaceOne.transform.position, muzzleEffectPlaceOne.transform.rotation) as GameObject;
				newmuzzleFx.transform.parent = muzzleEffectPlaceOne.transform;
				newmuzzleFx.transform.LookAt (Player.transform);
				newmuzzleFx.GetComponent<ParticleSystem>().enableEmission = true;
				GameObject newmuzzleFxTwo = Instantiate (muzzleEffect, muzzleEffectPlaceSecond.transform.position, muzzleEffectPlaceSecond.transform.rotation) as GameObject;
				newmuzzleFxTwo.transform.parent = muzzleEffectPlaceSecond.transform;
				newmuzzleFxTwo.transform.LookAt (Player.transform);
				newmuzzleFxTwo.GetComponent<ParticleSystem>().enableEmission = true;

				if (shooterFlag) {
					StartCoroutine(DelayShot());
					shooterFlag = false;
				}
				// Keeps approaching only beyond 50 units, so it holds at about that range.
				if(Vector3.Distance(transform.position,Player.transform.position)>50){
					transform.Translate (0, 0, 0.9f);
				}
			}
			if(ExplosiveGenerator)
			{
				StartCoroutine(GenerateExplosion());
				ExplosiveGenerator = false;
			}
		}

		// Zero health falls in this range too, and nothing here clears the flag again.
		if (health >= 0 && health <40) {
			wounded = true;
		}

		if (wounded == false) {

			if (movingFlag == false) { 
				transform.rotation = new Quaternion (0, 180, 0, 0);
			} else if (movingFlag == true) {
				transform.rotation = new Quaternion (0, 0, 0, 1);
			}

		} else {
			transform.LookAt (Player.transform);
		}
		}
	}

	/// <summary>
	/// Names containing LeftCube clear movingFlag and RightCube sets it, which picks the fixed
	/// heading used while unhurt.
	/// </summary>
	void OnTriggerEnter (Collider col) {

		if (col.name.Contains ("LeftCube")) {
			movingFlag = false;
		} else if (col.name.Contains ("RightCube")) {
			movingFlag = true;
		}

	}
	IEnumerator DelayShot(){
		yield return new WaitForSeconds(2f);
		Debug.DrawRay (transform.position,Player.transform.position - transform.position, Color.red);
		RaycastHit hit;
		// Only a hit on the player's colliders counts, so cover blocks the shot. Each hit costs 1 hp
		// and plays one of the first three hit sounds.
		if (Physics.Raycast (transform.position, Player.transform.position - transform.position, out hit, 1000) && hit.collider.transform.IsChildOf (Player.transform)) {
				Player.GetComponent<DamageManager> ().hp = Player.GetComponent<DamageManager> ().hp - 1;
				Player.GetComponent<AudioSource>().clip = Player.GetComponent<DamageManager>().hitsound[Random.Range(0,3)];
				Player.GetComponent<AudioSource>().Play();
		}
		// Re-arms shooting so the next Update schedules another delayed shot.
		shooterFlag = true;
		yield break;
	}

}
