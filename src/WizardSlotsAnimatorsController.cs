using System;
using UnityEngine;

public class WizardSlotsAnimatorsController : MonoBehaviour
{
    public Animator WizardHatSlotAnimator;
    public Animator WizardShoulderSlotAnimator;
    public Animator WizardRelicSlotAnimator;
    public Animator WizardCloakSlotAnimator;

    /// <summary>
    /// Activates the trigger. Special case for UNEQUIPPED they have their own trigger, cast trigger
    /// </summary>
    /// <param name="triggerName">
    /// A <see cref="String"/>
    /// </param>
    public void ActivateTrigger(String triggerName)
    {
        // The hat skips the prepare trigger, while the shoulder always receives every trigger.
        if (!triggerName.Equals("ToPrepareThrow"))
            WizardHatSlotAnimator.SetTrigger(triggerName);
        WizardShoulderSlotAnimator.SetTrigger(triggerName);
        // Relic and cloak skip throw, prepare and block here; ActivateTriggerRelicAndCloak drives
        // them while casting.
        if (!(triggerName.Equals("ToThrow") || triggerName.Equals("ToPrepareThrow") || triggerName.Equals("ToBlock")))
            WizardRelicSlotAnimator.SetTrigger(triggerName);
        if (!(triggerName.Equals("ToBlock") || triggerName.Equals("ToThrow") || triggerName.Equals("ToPrepareThrow")))
            WizardCloakSlotAnimator.SetTrigger(triggerName);
    }

    /// <summary>
    /// Activates the trigger for relic and cloak for blocking while casting.
    /// </summary>
    /// <param name="triggerName">
    /// A <see cref="String"/>
    /// </param>
    public void ActivateTriggerRelicAndCloak(String triggerName)
    {
        WizardRelicSlotAnimator.SetTrigger(triggerName);
        WizardCloakSlotAnimator.SetTrigger(triggerName);
    }

}
