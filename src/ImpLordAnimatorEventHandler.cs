/*
 * Passes animation events to the assigned ImpLordController. Turning looping off lets the particle
 * effect end after its current cycle.
 */
using UnityEngine;
using System;

public class ImpLordAnimatorEventHandler : MonoBehaviour {

	public ImpLordController SpellController;
	
	public void DestroyObject(){
		Destroy (SpellController.gameObject);
	}
	
	public void CastSpellOnChosenPlace(){
		SpellController.CastSpellOnChosenPlace ();
	}
	
	public void StopParticlesEffect(){
		SpellController.ParticlesEffect.loop = false;
	}
}
