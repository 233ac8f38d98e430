/*
 * Each public method sets the FadeUp bool on its own animator, so three fade-in animations can be
 * started separately.
 */
using UnityEngine;

public class AnimatorFireBallController : MonoBehaviour {
	public Animator animNormalG;
	public Animator animInverseG;
	public Animator animBelowText;

	//First animation
	public void showNormalG(){
		animNormalG.SetBool("FadeUp",true);
	}
	//Second animation
	public void showInverseG(){
		animInverseG.SetBool("FadeUp",true);
	}
	//Third and last animation
	public void showBelowText(){
		animBelowText.SetBool("FadeUp",true);
	}
}
