// Stand-in for Unity's engine API (UnityEngine), not the engine: objects, components and Unity's
// null rules. Only the members the game's scripts call; EngineHost (Host.cs) plays the engine.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        internal virtual bool Alive => !destroyed;
        public virtual string name { get; set; }

        // Unity's rule: a destroyed object equals null and converts to false.
        public static implicit operator bool(Object o) => !ReferenceEquals(o, null) && o.Alive;
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = !a, bNull = !b;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => other is Object o ? this == o : other == null && !this;
        public override int GetHashCode() => System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
        /// <summary>
        /// Only the name is returned, whereas Unity adds the type in parentheses after it.
        /// </summary>
        public override string ToString() => name;

        public static Object Instantiate(Object original) => Scene.Instantiate(original, null, null);
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Scene.Instantiate(original, position, rotation);
        public static void Destroy(Object obj) => Scene.Destroy(obj, 0f);
        public static void Destroy(Object obj, float t) => Scene.Destroy(obj, t);
        public static void DestroyObject(Object obj) => Scene.Destroy(obj, 0f);

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? ((Component)target).gameObject;
            // For a child object the root is kept instead, whereas Unity applies DontDestroyOnLoad
            // only to root objects and warns otherwise.
            go.transform.root.gameObject.keep = true;
        }

        public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));
        public static Object FindObjectOfType(Type type) => Scene.FindObjectsOfType(type).FirstOrDefault();

        public static Object[] FindObjectsOfType(Type type)
        {
            Object[] found = Scene.FindObjectsOfType(type).ToArray();
            Array result = Array.CreateInstance(type, found.Length);
            Array.Copy(found, result, found.Length);
            return (Object[])result;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true, asset, keep;
        private string tagName = "Untagged";
        /// <summary>Like Unity, a tag cannot be set to null.</summary>
        public string tag { get => tagName; set => tagName = value ?? throw new ArgumentNullException(nameof(tag)); }
        public int layer;

        public GameObject(string name, params Type[] componentTypes)
        {
            this.name = name;
            Attach(componentTypes.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform());
            Scene.objects.Add(this);
            foreach (Type type in componentTypes.Where(t => !typeof(Transform).IsAssignableFrom(t)))
                AddComponent(type);
        }

        internal bool InScene => Alive && !transform.root.gameObject.asset;
        public Transform transform => (Transform)components[0];
        public GameObject gameObject => this;
        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            bool wasActive = activeInHierarchy;
            active = value;
            // Becoming active only runs Awake where it has not run yet, whereas Unity also sends
            // OnEnable on activation and OnDisable on deactivation.
            if (!wasActive && activeInHierarchy && InScene) Scene.Wake(this);
        }

        /// <summary>Set while a component's constructor and field initializers run, where Unity
        /// forbids most of its API.</summary>
        internal static bool constructing;

        internal static Component Construct(Type type)
        {
            constructing = true;
            try { return (Component)Activator.CreateInstance(type, true); }
            finally { constructing = false; }
        }

        internal Component Attach(Component component)
        {
            component.go = this;
            components.Add(component);
            return component;
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            Component component = Attach(Construct(type));
            if (InScene && activeInHierarchy) Scene.Awake(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);
        public Component GetComponent(string type) => components.FirstOrDefault(c => c.GetType().Name == type);
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            if (!includeInactive && !activeInHierarchy) return new T[0];
            return GetComponents<T>().Concat(transform.children.SelectMany(c => c.gameObject.GetComponentsInChildren<T>(includeInactive))).ToArray();
        }

        public Rigidbody2D rigidbody2D => GetComponent<Rigidbody2D>();
        public Collider2D collider2D => GetComponent<Collider2D>();
        public Renderer renderer => GetComponent<Renderer>();
        public AudioSource audio => GetComponent<AudioSource>();
        public Camera camera => GetComponent<Camera>();
        public ParticleSystem particleSystem => GetComponent<ParticleSystem>();

        /// <summary>Calls the named method, private too, on every behaviour of this object.</summary>
        public void SendMessage(string methodName, object value = null)
        {
            bool received = false;
            // Behaviours of an inactive object are called too, whereas Unity sends no messages to
            // inactive objects.
            foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToList())
                received |= Scene.Call(behaviour, methodName, value);
            if (!received) Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        /// <summary>
        /// This matches the whole name only, whereas Unity also accepts a path through the
        /// hierarchy with '/' separators.
        /// </summary>
        public static GameObject Find(string name) => Scene.Active().FirstOrDefault(go => go.name == name);
        /// <summary>
        /// Any tag is accepted here, whereas Unity throws for a tag that is not defined in its tag
        /// list.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag) => Scene.Active().Where(go => go.tag == tag).ToArray();
    }

    public class Component : Object
    {
        internal GameObject go;
        internal override bool Alive => !destroyed && go != null && !go.destroyed;
        public GameObject gameObject => go;
        public Transform transform => go.transform;
        public override string name { get => go.name; set => go.name = value; }
        public string tag { get => go.tag; set => go.tag = value; }

        public T GetComponent<T>() => go.GetComponent<T>();
        public Component GetComponent(Type type) => go.GetComponent(type);
        public Component GetComponent(string type) => go.GetComponent(type);
        public T[] GetComponents<T>() => go.GetComponents<T>();
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => go.GetComponentsInChildren<T>(includeInactive);
        public void SendMessage(string methodName, object value = null) => go.SendMessage(methodName, value);

        public Rigidbody2D rigidbody2D => go.rigidbody2D;
        public Collider2D collider2D => go.collider2D;
        public Renderer renderer => go.renderer;
        public AudioSource audio => go.audio;
        public Camera camera => go.camera;
        public ParticleSystem particleSystem => go.particleSystem;
    }

    public class Behaviour : Component
    {
        [SerializeField] private bool enabledValue = true;
        /// <summary>
        /// Setting this sends no OnEnable or OnDisable, whereas Unity sends them.
        /// </summary>
        public bool enabled { get => enabledValue; set => enabledValue = value; }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;
        public static void print(object message) => Debug.Log(message);
    }
}
