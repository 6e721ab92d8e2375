using UnityEngine;

/// <summary>
/// Set once something nearby is alerted. MissionController clears the static flag before each
/// wave, and the crowd scripts read it.
/// </summary>
public class EnemyInteligence : MonoBehaviour {

	public static bool GetIntelligent;

	// Receiver of the grenade's "alertNearBySound" message to "zombie"-tagged roots.
	void alertNearBySound () {
		GetIntelligent = true;
	}
}
