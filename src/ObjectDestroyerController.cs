/*
 * Destroys any object that collides with this one in 2D.
 */
using UnityEngine;

public class ObjectDestroyerController : MonoBehaviour {

	void OnCollisionEnter2D(Collision2D coll){
		if (coll.gameObject != null) {
				
			Destroy (coll.gameObject);
		}
	}
}
