/*
 * Animation events that destroy the assigned force field's object or move the field to its chosen
 * cast point.
 */
using UnityEngine;
using System;

public class ForceFieldAnimatorEventHandler : MonoBehaviour {

	public ForceFieldController SpellController;

	public void DestroyObject(){
		Destroy (SpellController.gameObject);
	}

	public void CastOnChosenPlace(){
		SpellController.CastSpellOnChosenPlace ();
	}
}
