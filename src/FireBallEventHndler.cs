/*
 * Passes an animation event to the parent's FireBallController, which destroys its spell
 * container.
 */
using UnityEngine;
using System;

public class FireBallEventHndler : MonoBehaviour {

	public void DestroySpellContainer(){
		transform.parent.GetComponent<FireBallController> ().DestroySpellContainer ();
	}
}
