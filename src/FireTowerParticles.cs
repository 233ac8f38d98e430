using UnityEngine;

public class FireTowerParticles : MonoBehaviour {
	public ParticleSystem[] listOfEffectsToSortLayer;
	// Use this for initialization
	void Start () {
		foreach (ParticleSystem t in listOfEffectsToSortLayer) {
			// The layer moves particles above the UI sprites.
			t.renderer.sortingLayerName = "UserLayer";
			t.renderer.sortingOrder = 3;
		}
	}
	
	public void EndEffects(){
		//stop loop for particle system
		foreach (ParticleSystem t in listOfEffectsToSortLayer) {
			// Turning off looping lets running particles finish instead of cutting them off.
			t.loop=false;
		}
	}
}
