using UnityEngine;

/// <summary>
/// Animation event target that ends the barrier hit effect.
/// </summary>
public class HoneyCombEventController : MonoBehaviour {

	private Animator barierAnimation;

	// Use this for initialization
	void Start () {
		barierAnimation = GetComponent<Animator>();
	}

	public void EndCollisionEffect(){
		barierAnimation.SetBool ("collisionEffect", false);
	}
}
