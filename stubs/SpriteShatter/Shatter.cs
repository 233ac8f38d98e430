// Stand-in for the Sprite Shatter plug-in (SpriteShatter), not the effect: it records what it is told.
using UnityEngine;

namespace SpriteShatter
{
    public class Shatter : MonoBehaviour
    {
        public Vector2 explodeFrom;
        /// <summary>Stand-in side: how often each call came.</summary>
        public int shattered, shatteredPartially;
        public void shatter() => shattered++;
        public void shatterPartial() => shatteredPartially++;
    }
}
