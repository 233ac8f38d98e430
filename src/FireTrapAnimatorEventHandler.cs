/*
 * Forwards calls to the linked FireTrapController, which destroy its whole object, move it onto
 * the target or throw its traps.
 */
using UnityEngine;

public class FireTrapAnimatorEventHandler : MonoBehaviour {
		
	public FireTrapController SpellController;
		
	public void DestroyObject(){
		Destroy(this.SpellController.gameObject);
	}
		
	public void CastOnTarget(){
		this.SpellController.CastOnTarget();
	}
			
	public void ThrowTraps(){
		this.SpellController.ThrowTraps();
	}
		
}
