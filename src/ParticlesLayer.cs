/*
 * Puts this particle system renderer on UserLayer at sorting order 3.
 */
using UnityEngine;

public class ParticlesLayer : MonoBehaviour {

	// Use this for initialization
	void Start () {
		particleSystem.renderer.sortingLayerName = "UserLayer";
		particleSystem.renderer.sortingOrder = 3;
	}
}
