/*
 * Pins a child part to the local position and rotation it had at Start while it has a parent; once
 * detached, it enables the SpellScaleCompresion component every frame.
 */
using UnityEngine;

public class PartController : MonoBehaviour {

	private SpellScaleCompresion SpellScaleCompresion;
	private Vector3 localPosition;
	private Quaternion localRotation;

	void Start () {
		localPosition = transform.localPosition;
		localRotation = transform.localRotation;
		SpellScaleCompresion = GetComponent<SpellScaleCompresion> ();
	}

	void Update () {
		if (transform.parent != null) {
			transform.localPosition = localPosition;
			transform.localRotation = localRotation;
		} else {
			SpellScaleCompresion.enabled = true;
		}
    }
}
