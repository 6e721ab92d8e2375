using UnityEngine;

public class PlayerHealth : MonoBehaviour {
	
	/// <summary>
	/// Static, so hp keeps its value across scene loads until Start resets it with isDead.
	/// </summary>
	public static float hp = 100.0f;
	public GameObject Player;
	public GameObject GOFuel;
	
	public static  bool isDead;
	private float fuel=60.0f;
	private float  fuelDeduct=2.0f;

	void Awake () 
	{
	}
	
	void Start()
	{
		isDead=false;
		hp=100.0f;
	}
	
	public void ApplyDamage(float damage)
	{
		// Damage is ignored once hp is at or below zero.
		if(hp<=0)
			return;
		hp=hp-damage;	
		
	}
	
	
	void Update()
	{
		if (hp <= 0) {
			isDead = true;
			return;
		}
		

	}
	
	
}
