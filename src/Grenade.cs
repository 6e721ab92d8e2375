/*
 * Handles a thrown grenade. It plays the pin-pull clip on Start, waits explosionDelay seconds in
 * blow, then spawns the explosion effect, plays the blast clip and sends Damage(power) to the
 * roots of colliders within radius. Roots whose tag contains "zombie" within radius, and again
 * within three times radius, get alertNearBySound.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(AudioSource))]
[RequireComponent(typeof(Rigidbody))]

public class Grenade : MonoBehaviour {
	
	public GameObject explosionPrefab;
	
	public AudioClip blastSound;
	public AudioClip pinPullSound;
	
	
	public float radius = 5.0F;
	public float power = 0.2F ;
	public float explosionDelay = 5.0f ;
	private AudioSource source;
	
	void Awake() {
		source = transform.GetComponent<AudioSource>();
	}
	
	
	void Start () {
		print("start grenade");
		
		source.clip = pinPullSound ;
		source.volume = 1 ;
		
		source.Play();
		StartCoroutine (blow ());
		
		
		
	}
	
	public IEnumerator blow(){
		yield return new WaitForSeconds(explosionDelay);
		
		GameObject explosion =  Instantiate(explosionPrefab,transform.position,Quaternion.identity) as GameObject ;
		source.clip = blastSound ;
		source.Play();
		
		// The half-second delay lets the blast clip start and the rest of this coroutine run
		// before the object is removed.
		Destroy(gameObject,0.5f);
		Destroy(explosion,5.0f);
		string prevObj = string.Empty;
		
		Collider[] hitColliders = Physics.OverlapSphere(transform.position,radius);
		
		int i = 0;
		while(i < hitColliders.Length) {
			if(hitColliders[i].gameObject.transform.root.tag.Contains("zombie")){
				hitColliders[i].gameObject.transform.root.SendMessage ("alertNearBySound");
			}
			
			// Only a repeat of the previous collider's root name is skipped: roots A, A, B, A get
			// Damage three times, A twice.
			if( prevObj == string.Empty || prevObj != hitColliders[i].transform.root.name){
				hitColliders[i].transform.root.SendMessage("Damage",power,SendMessageOptions.DontRequireReceiver);
				prevObj = hitColliders[i].transform.root.name;
			}
			i++;
		}
		
		
		Collider[] hitColliders1 = Physics.OverlapSphere(transform.position,radius*3);
		int j = 0;
		while(j < hitColliders1.Length) {
			if(hitColliders1[j].gameObject.transform.root.tag.Contains("zombie")){
				// Sent without DontRequireReceiver, so a zombie-tagged root lacking that method
				// makes Unity log an error.
				hitColliders1[j].gameObject.transform.root.SendMessage ("alertNearBySound");
			}
			j++;
		}
		
	} //blow
	
} //class
