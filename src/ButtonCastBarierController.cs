/*
 * Lets a UI event or animation hide the object this component sits on.
 */
using UnityEngine;

public class ButtonCastBarierController : MonoBehaviour
{
    public void DeactivateObject()
    {
        gameObject.SetActive(false);
    }
}
