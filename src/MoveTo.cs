/*
 * Moves a character with a CharacterController toward targetPosition, then stands and fires at
 * target. Until it is within 1 unit of targetPosition, Update turns it horizontally toward that
 * spot, eases moveDirection toward it, adds falling speed while GroundChecking finds no ground,
 * and moves the controller. Once reachedTarget is set it is never cleared. From then on, each
 * frame faces target, plays the shooting animations and replays ShootingSound whenever the
 * AudioSource has stopped.
 */
using UnityEngine;

[RequireComponent (typeof(CharacterController))]
[RequireComponent (typeof(DamageManager))]

public class MoveTo : MonoBehaviour {
	
	
	public Transform target;
	public Transform Myself;
	
	public float Speed = 3f;
	public float Slip=10f;
	public float GravityMult = 1.0f;
	public string ShootingPose="ShootStraight";
	public string idle="Idle";
	public string Aim="AimDown";
	public AudioClip[] footstepSound;
	/// <summary>
	/// Becomes more negative by 90 * GravityMult per second while airborne and is written into
	/// moveDirection.y. Nothing here resets it on landing.
	/// </summary>
	private float fallvelocity;
	private Vector3 moveDirection = Vector3.zero;
	public float damage=0.0f;
	public GameObject targetPosition;
	public int timethink;
	public float DistanceToGround = 0.1f;
	private int state;
	private bool reachedTarget;
	 AudioSource source ;
	public AudioClip ShootingSound;	
	private float posY;
	
	void Awake () 
	{		
		source=transform.GetComponent<AudioSource>();
	}
	
	private CharacterController characterController;
	
	private bool isGrounded;
	
	void Start () {
		
		reachedTarget=false;
		if(Myself==null) Myself=gameObject.transform;
		
		characterController = GetComponent<CharacterController>();
		
		if (Myself.animation) {
			Myself.animation.CrossFade(Aim, 0.3f);
		}
		
		posY=transform.position.y;
		
		print("PosY: "+posY);
	}
	
	void Update () {
		
		if(!reachedTarget){
			isGrounded=GroundChecking();
			
			Quaternion lookAtRotation;
			
			Vector3 flatTarget=targetPosition.transform.position;
			// Uses the target point at this object's own height, so LookRotation only turns around
			// the vertical axis.
			flatTarget.Set(targetPosition.transform.position.x, transform.position.y,targetPosition.transform.position.z);
			lookAtRotation = Quaternion.LookRotation((flatTarget-transform.position).normalized);
			transform.rotation=Quaternion.Lerp(transform.rotation, lookAtRotation, Time.deltaTime * 5);
			if (Myself.animation) Myself.animation.CrossFade(ShootingPose, 0.3f);
			
			Vector3 toMove=(targetPosition.transform.position-transform.position).normalized;
			// Slip sets how fast the direction catches up. With Slip 10 at 60 fps, each frame
			// closes about a sixth of the gap.
			moveDirection = Vector3.Lerp(moveDirection, toMove, Time.deltaTime * Slip);
			
			moveDirection.y = fallvelocity;
			
			// Speed scales the whole vector, including the fall component in y.
			characterController.Move (moveDirection * Speed  * Time.deltaTime);
			
			if(!isGrounded){
				fallvelocity -= 90 * GravityMult * Time.deltaTime;
			}
			// Uses 3D distance, so a height difference between this object and targetPosition
			// counts toward the 1-unit threshold.
			if(Vector3.Distance(transform.position,targetPosition.transform.position)<=1.0f){
				reachedTarget=true;
			}
			
		}else{
			
			
			transform.LookAt(target);
			if (Myself.animation) Myself.animation.CrossFade(ShootingPose, 0.3f);
			if (animation) animation.Play("ShootUp");
			
			source=gameObject.GetComponent<AudioSource>();
			source.clip=ShootingSound;
			if (source.isPlaying==false){
				source.Play();
			}
			
		}
	}
	
	public bool GroundChecking(){
		if (collider) {
			if (characterController.isGrounded){
				return true;
			}else{	
				// check distance to ground
				RaycastHit hit;
				// Casts down from the collider's centre for DistanceToGround + 0.1 units, which is
				// 0.2 with the default.
				if (Physics.Raycast(collider.bounds.center, -Vector3.up, out hit, DistanceToGround + 0.1f)) {
					return true;
				}
			}
		}
		return false;
	}
}
