// Stand-in for the particle effects pack's EffectSettings component: nothing of it is called.
using UnityEngine;

public class EffectSettings : MonoBehaviour { }
