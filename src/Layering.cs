/*
 * Sets this particle system renderer's sorting layer and order from the inspector fields at start.
 */
using UnityEngine;

public class Layering : MonoBehaviour {
	public string Layer;
	public int orderInLayer;

	// Use this for initialization
	void Start () {
		particleSystem.renderer.sortingLayerName = Layer;
		particleSystem.renderer.sortingOrder = orderInLayer;
	}
}
