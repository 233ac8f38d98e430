/*
 * A collectible coin. At start it removes its parent if its slot in the current level's goldGained
 * array is already set. A qualifying hit plays the gain animation. ActivateEffect shows the effect
 * and adds gold to the GUI. DestroyObject records the coin's index and removes the parent after
 * the effect's duration.
 */
using UnityEngine;

public class GoldCoinController : MonoBehaviour {
	public GuiGoldController GuiGoldController;
	public int IndexOfGoldToGain;
	public GameObject EffectOnGain;
	
	private GuiGoldCounterIndex guiGoldCounterIndex;
	private Animator goldAnimator;
	
	void Start(){
		if (GameControl.instance.GetActualWizardLevelData().goldGained[IndexOfGoldToGain] == true) {
			// we cannot gain gold again
			Destroy(transform.parent.gameObject);
		}

		guiGoldCounterIndex = GuiGoldController.GetComponent<GuiGoldCounterIndex>();
		goldAnimator = GetComponent<Animator>();
	}
	
	void OnTriggerEnter2D(Collider2D otherCollider){
		// Only colliders whose name ends with "(Clone)" or starts with "ArcaneSingleShot" count,
		// and only when their world x scale is positive.
		if(otherCollider.gameObject.name.EndsWith("(Clone)") || otherCollider.gameObject.name.StartsWith("ArcaneSingleShot")){
            if (otherCollider.transform.lossyScale.x > 0)
            {
                goldAnimator.SetTrigger("GoldGained");
            }
		}
	}

	public void ActivateEffect(){
		EffectOnGain.SetActive(true);
		this.GuiGoldController.AddGold ();
	}

	public void DestroyObject(){
		guiGoldCounterIndex.AddIndexToArray(IndexOfGoldToGain);
		Destroy(transform.parent.gameObject,EffectOnGain.particleSystem.duration);
	}
	
}
