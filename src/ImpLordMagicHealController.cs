/*
 * Heals one target near this spawned heal effect. Each physics step, until a heal lands, it scans
 * a circle of radius 2 on the chosen layers and heals the first collider named as an imp clone or
 * as one of the two wizards. The object destroys itself 2.5 seconds after Start, so if nothing is
 * found by then, no heal happens.
 */
using UnityEngine;

public class ImpLordMagicHealController : MonoBehaviour {

	public LayerMask LayersToCheck;

	/// <summary>
	/// Latch that stops further scans once one heal has been applied.
	/// </summary>
	private bool objectHealed = false;
	private float amountOfHeal = 15f;
	private float upgradeAmountOfHeal = 5f;
	private float radius = 2f;


	void FixedUpdate () {
		if (!objectHealed) {
			Collider2D[] collidersInRange = Physics2D.OverlapCircleAll (transform.position, radius, LayersToCheck);
		
			foreach (Collider2D colliderInRange in collidersInRange) {
				if (colliderInRange.name.Equals ("SummonImp(Clone)") || colliderInRange.name.Equals("wizardPlayer") || colliderInRange.name.Equals("wizardEnemy")) {
                    if (colliderInRange.name.Equals("SummonImp(Clone)"))
                    {
                        colliderInRange.GetComponent<SummonImpController>().HealImp(amountOfHeal);

                    }
                    else if (colliderInRange.name.Equals("wizardPlayer") || colliderInRange.name.Equals("wizardEnemy") )
                    {
                        colliderInRange.GetComponent<HealthBarController>().HealWizard(amountOfHeal);
                    }

                    // Only the first match of the scan is healed.
                    objectHealed = true;
                    break;
				}	
			}
		}
	}

	/// <summary>
	/// Raises the amount by 5 per call, for example 15 to 20 after one call, so it only changes a
	/// heal that has not been applied yet.
	/// </summary>
	public void UpgradeHeal() {
		amountOfHeal += upgradeAmountOfHeal;
	}

	private void Start() {
		Destroy (this.gameObject, 2.5f);
	}
}
