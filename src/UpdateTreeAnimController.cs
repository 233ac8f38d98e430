/*
 * Sets the UpgradeTreeEnd trigger on the assigned animator when UpgradeTreeEnd is called.
 */
using UnityEngine;

public class UpdateTreeAnimController : MonoBehaviour {

	public Animator UpdateTreeAnimator;
	
	public void UpgradeTreeEnd(){
		UpdateTreeAnimator.SetTrigger("UpgradeTreeEnd");
	}
}
