/*
 * Fires the configured trigger on the assigned Animator when called.
 */
using UnityEngine;

public class AnimatorTriggerActivator : MonoBehaviour {

	public Animator AnimatorToSetTrigger;
	public string triggerName;

	public void ActivateTrigger(){
		AnimatorToSetTrigger.SetTrigger(triggerName);
	}
}
