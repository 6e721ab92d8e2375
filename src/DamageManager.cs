using UnityEngine;

/// <summary>
/// Health of the object it sits on. The HUD slider and the game over check read hp, the helicopter
/// takes 1 off per hit and plays one of the first three hitsound clips, and the grenade sends
/// Damage.
/// </summary>
public class DamageManager : MonoBehaviour {

	public float hp = 100f;
	public AudioClip[] hitsound;

	// Receiver of the grenade's "Damage" message.
	public void Damage (float damage) {
		hp -= damage;
	}
}
