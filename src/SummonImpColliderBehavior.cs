/*
 * Forwards trigger stay and exit events from this collider's object to the assigned
 * SummonImpController.
 */
using UnityEngine;

public class SummonImpColliderBehavior : MonoBehaviour {

    public SummonImpController SpellController;

    private void OnTriggerStay2D(Collider2D other)
    {
        SpellController.OnTriggerStay2D(other);
    }

    private void OnTriggerExit2D(Collider2D other)
    {
        SpellController.OnTriggerExit2D(other);
    }
}
