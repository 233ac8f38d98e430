/*
 * Relays each animator event to the SummonStoneController on the parent object, so animation clips
 * can drive dropping, summoning and upgrading stones.
 */
using UnityEngine;
public class AnimatorEventController : MonoBehaviour
{
    public void DropTheStone()
    {

        // The controller is looked up again on every call, and a parent without one throws.
        transform.parent.GetComponent<SummonStoneController>().DropTheStone();
    }
    public void SummonStoneOnChosenPlace()
    {

        transform.parent.GetComponent<SummonStoneController>().SummonStoneOnChosenPlace();
    }

    public void UpgradeSummonedStone()
    {

        transform.parent.GetComponent<SummonStoneController>().UpgradeSummonedStone();
    }
}
