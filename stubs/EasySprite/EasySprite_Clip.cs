// Stand-in for the EasySprite clipping component, not the effect: a plain field, nothing drawn.
using UnityEngine;

public class EasySprite_Clip : MonoBehaviour
{
    public float _ClipRight;
}
