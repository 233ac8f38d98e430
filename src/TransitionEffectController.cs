using UnityEngine;

/// <summary>
/// Transition of the level map: its animation runs, and its end loads the chosen level.
/// </summary>
public class TransitionEffectController : MonoBehaviour {

	public void StartAnimationToLevel(){
		gameObject.SetActive (true);
		GetComponent<Animator> ().SetTrigger ("ToLevel");
	}

	/// <summary>
	/// Called by the transition animation when it ends.
	/// </summary>
	public void LoadLevel(){
		Application.LoadLevel (GameControl.instance.ActualLevel);
	}
}
