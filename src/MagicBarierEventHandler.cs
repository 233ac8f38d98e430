/*
 * An animation event clears the isDamaged flag on this object's Animator.
 */
using UnityEngine;
using System;

public class MagicBarierEventHandler : MonoBehaviour {

	public void DamageEnded(){
		GetComponent<Animator> ().SetBool ("isDamaged", false);
	}
}
