/*
 * Starts the play transition by firing triggers on the camera, buttons, own and main GUI animators
 * together.
 */
using UnityEngine;

public class PlayScript: MonoBehaviour
{

	public Animator CameraAnimator;
	public Animator ButtonsAnimator;
	public Animator MainSceneGUIAnimator;

	public void play()
	{
		CameraAnimator.SetTrigger("ButtonPlayPressed");
		ButtonsAnimator.SetTrigger("ButtonsFadeDown");
		GetComponent<Animator>().SetTrigger("PlayButtonFadeDown");
		MainSceneGUIAnimator.SetTrigger("ButtonPressed");
	}
}
