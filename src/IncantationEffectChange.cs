using UnityEngine;

/// <summary>
/// Script to reverse scale while wizard is flipped
/// </summary>
public class IncantationEffectChange : MonoBehaviour
{
    public void ReverseScale()
    {
        // Localscale is a copy, so it must be modified and assigned back to take effect.
        Vector3 scale = transform.localScale;
        scale.y *= -1;
        transform.localScale = scale;
    }
}
