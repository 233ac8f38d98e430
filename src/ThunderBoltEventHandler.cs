/*
 * Relays JumpToNextGameObject from this child object to the ThunderBoltController on its parent.
 */
using UnityEngine;

public class ThunderBoltEventHandler : MonoBehaviour {

    public void JumpToNextGameObject()
    {
        transform.parent.GetComponent<ThunderBoltController>().JumpToNextGameObject();
    }
}
