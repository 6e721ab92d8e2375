using UnityEngine;

/// <summary>
/// First-person input. isZoom says whether the scope is zoomed in; the HUD clears it when the
/// level ends.
/// </summary>
public class FPSInputController : MonoBehaviour {

	public static bool isZoom;
}
