/*
 * Destroys the linked ArcaneShotsController's whole object, not just this handler's own object.
 */
using UnityEngine;

public class ArcaneShotsAnimatorEventHandler : MonoBehaviour {
		
	public ArcaneShotsController SpellController;
		
	public void DestroyObject(){
		Destroy(this.SpellController.gameObject);
	}

}
