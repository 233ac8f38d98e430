/*
 * Fires the FadeDown trigger on the assigned background animator when called.
 */
using UnityEngine;

public class ImageBackgroundHandler : MonoBehaviour {
	
	public Animator ImageBackgroundAnimator;
	
	public void FadeDownImageBackground(){
		ImageBackgroundAnimator.SetTrigger("FadeDown");
	}
}
