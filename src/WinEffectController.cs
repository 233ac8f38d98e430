/*
 * On start, turns on the incantation effect. Then, every timeToInitEffect seconds, spawns one win
 * effect as a child, up to 20, and gives each new effect a larger volume cut than the one before.
 */
using UnityEngine;

public class WinEffectController : MonoBehaviour {
	
    // effects for all score
    public GameObject IncantationEffect;
    public GameObject WinnEffect;
    public float timeToInitEffect = 0.5f;
    
    private int maxWinEffectsObjects = 20;
    private float decreaseSoundValue = 0.075f;
    private float period;
    private int objects;
	
    #region triggered methods
    private void Start() {
        IncantationEffect.SetActive(true);
    }
	
    // all instantiating will be here
    private void Update() {
        // The timer resets after each spawn. The volume cut grows by 0.075 per spawn: 0.075, 0.15,
        // 0.225, and so on, reaching 1.5 for the 20th.
        if (period > timeToInitEffect && objects < maxWinEffectsObjects) {
            GameObject obj = (GameObject)Instantiate(WinnEffect,transform.position, Quaternion.identity);
            obj.transform.SetParent(transform);
            // Expects the first child of the spawned effect to carry a WinTrailController.
            obj.transform.GetChild(0).GetComponent<WinTrailController>().DecreaseSound(decreaseSoundValue);
            decreaseSoundValue += 0.075f;
            period = 0f;
            objects++;
        }
        else {
            period += Time.deltaTime;
        }
    }
    #endregion
}
