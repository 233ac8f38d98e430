// Stand-in for Unity's built-in components and assets (UnityEngine), not the engine: no rendering and
// no audio device. Animators keep their parameters, audio sources their state, renderers and
// particle systems plain fields.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        private readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        public float speed = 1;
        /// <summary>Host side, not Unity API: the state GetCurrentAnimatorStateInfo reports.</summary>
        public string stateName = "";

        public void SetBool(string name, bool value) => parameters[name] = value;
        /// <summary>A trigger reads as a bool that stays set, for the host to see.</summary>
        public void SetTrigger(string name) => parameters[name] = true;
        public void SetInteger(string name, int value) => parameters[name] = value;
        public void SetFloat(string name, float value) => parameters[name] = value;
        public bool GetBool(string name) => parameters.TryGetValue(name, out object v) && v is bool b && b;
        public float GetFloat(string name) => parameters.TryGetValue(name, out object v) && v is float f ? f : 0;
        public int GetInteger(string name) => parameters.TryGetValue(name, out object v) && v is int i ? i : 0;
        /// <summary>
        /// The layer index is ignored and only stateName is compared, whereas Unity reports the
        /// state of the given layer.
        /// </summary>
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo(stateName);
    }

    public struct AnimatorStateInfo
    {
        private readonly string state;
        public AnimatorStateInfo(string state) { this.state = state; }
        public bool IsName(string name) => state == name;
    }

    public class Animation : Behaviour
    {
        /// <summary>Host side, not Unity API: the clips played, in order.</summary>
        public readonly List<string> played = new List<string>();
        public bool Play(string animation)
        {
            played.Add(animation);
            // This always returns true without looking up a clip, whereas Unity returns false when
            // the animation cannot be played.
            return true;
        }
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        [SerializeField] private float volumeValue = 1;
        public AudioClip clip;
        public bool loop;
        public bool isPlaying { get; private set; }
        public float volume { get => volumeValue; set => volumeValue = Mathf.Clamp(value, 0, 1); }
        /// <summary>
        /// Nothing is heard, so isPlaying stays true until Stop; in Unity a clip that does not loop
        /// ends and isPlaying turns false.
        /// </summary>
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public static class AudioListener
    {
        public static bool pause;
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5, fieldOfView = 60;
        public bool isOrthoGraphic = true;

        public static Camera main => Scene.FindObjectsOfType(typeof(Camera)).Cast<Camera>().FirstOrDefault(c => c.enabled && c.tag == "MainCamera");

        /// <summary>For an orthographic camera: the screen's height spans twice orthographicSize.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float unitsPerPixel = 2 * orthographicSize / Screen.height;
            Vector3 centre = transform.position;
            return new Vector3(centre.x + (position.x - Screen.width / 2f) * unitsPerPixel,
                centre.y + (position.y - Screen.height / 2f) * unitsPerPixel, centre.z + position.z);
        }
    }

    public class Material : Object
    {
        public int renderQueue;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public string sortingLayerName = "Default";
        public int sortingOrder;
        public Material material = new Material();
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class MeshRenderer : Renderer { }

    public class TrailRenderer : Renderer
    {
        public float time = 5;
    }

    public class ParticleSystem : Component
    {
        public float duration = 5;
        public bool loop = true;
    }

    public class TextMesh : Component
    {
        public string text = "";
    }

    public class Sprite : Object { }
}
