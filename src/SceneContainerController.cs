/*
 * Fires the trigger of each listed AnimatorTriggerActivator in array order.
 */
using UnityEngine;

public class SceneContainerController : MonoBehaviour {

	public AnimatorTriggerActivator[] AnimatorActivators;

	public void AcitivateTriggers(){
		foreach (AnimatorTriggerActivator animatorTriggerActivator in AnimatorActivators) {
			animatorTriggerActivator.ActivateTrigger();
		}
	}
}
