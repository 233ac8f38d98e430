using UnityEngine;

/// <summary>
/// Holds the finger trail of the level, which SceneEffectScript copies while a spell is drawn.
/// </summary>
public class SpecialEffectsScript : MonoBehaviour {

	public GameObject trailPrefab;

	/// <summary>
	/// Returns a copy of the trail at the given point, or null when the scene has no effects object.
	/// </summary>
	public static GameObject MakeTrail(Vector3 position){
		SpecialEffectsScript specialEffects = FindObjectOfType<SpecialEffectsScript> ();
		if (specialEffects == null) {
			return null;
		}
		return (GameObject)Instantiate (specialEffects.trailPrefab, position, Quaternion.identity);
	}
}
