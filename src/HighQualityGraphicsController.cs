/*
 * Removes its object at start unless the high-quality graphics setting is on.
 */
using UnityEngine;

public class HighQualityGraphicsController : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        if (!GameControl.instance.GameSettings.highQualityGraphics)
        {
            Destroy(gameObject);
        }
    }
}
