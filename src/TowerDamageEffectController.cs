/*
 * Destroys the whole effect object when EndDamageControlEffect is called.
 */
using UnityEngine;

public class TowerDamageEffectController : MonoBehaviour {
	public void EndDamageControlEffect()
	{
		Destroy (this.gameObject);
	}
}
