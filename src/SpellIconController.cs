/*
 * Links an icon to its cooldown counter and slot, and gives the slot back when the icon is
 * removed.
 */
using UnityEngine;

public class SpellIconController : MonoBehaviour
{
    private CounterCooldownSpell counterCooldownSpell;
    private int placeIndex;
    public void SetCounterCooldownSpell(CounterCooldownSpell counterCooldownSpell, int placeIndex)
    {
        this.counterCooldownSpell = counterCooldownSpell;
        this.placeIndex = placeIndex;
        // Passes the slot index to this object's Animator as the integer parameter Place.
        GetComponent<Animator>().SetInteger("Place", placeIndex);
    }

    /// <summary>
    /// Needs SetCounterCooldownSpell to have run first; otherwise counterCooldownSpell is null.
    /// </summary>
    public void FreePlaceForNextIcon()
    {
        counterCooldownSpell.FreePlaceForNextGameObject(placeIndex);
        Destroy(gameObject);
    }
}
