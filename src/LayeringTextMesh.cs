/*
 * Sets this object's renderer sorting layer and order from the inspector fields at start.
 */
using UnityEngine;

public class LayeringTextMesh : MonoBehaviour {
	public string Layer;
	public int OrderInLayer;
	// Use this for initialization
	void Start () {
		renderer.sortingLayerName = Layer;
		renderer.sortingOrder = OrderInLayer;
	}
}
