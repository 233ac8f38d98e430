using UnityEngine;

/// <summary>
/// Draws the trail on "UILayer" at the configured order.
/// </summary>
public class TrailRender : MonoBehaviour {
	public TrailRenderer trail;
	public int numberInOrder;

	void Start () {
		trail.sortingLayerName = "UILayer";
		trail.sortingOrder = numberInOrder;

	}	
}
