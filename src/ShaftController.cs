/*
 * CheckToStartShining fires the Shine trigger with roughly PossibilityToShine as its chance per
 * call.
 */
using UnityEngine;

public class ShaftController : MonoBehaviour
{
    [Range(0, 1)]
    public float PossibilityToShine;
    private Animator ShaftAnimator;

    // Use this for initialization
    void Start()
    {
        ShaftAnimator = GetComponent<Animator>();
    }

    public void CheckToStartShining()
    {
        // With PossibilityToShine 0.3, the random value must exceed 0.7, which happens on about
        // 30% of calls. A value of 0 never shines.
        if (Random.Range(0.0f, 1.0f) > (1.0f - PossibilityToShine))
        {
            ShaftAnimator.SetTrigger("Shine");
        }
    }
}
