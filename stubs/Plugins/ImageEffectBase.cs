// Stand-in for the image effect base class that the effect scripts derive from: holds the effect's
// shader and makes its material once. Written from its callers.
using UnityEngine;

public class ImageEffectBase : MonoBehaviour {
	public Shader shader;
	Material effectMaterial;

	protected Material material {
		get {
			if (effectMaterial == null) effectMaterial = new Material (shader);
			return effectMaterial;
		}
	}
}
