// Stand-in for the Unity engine's own part, not Unity API: the scene, the frame loop, copies and
// destruction (Scene), and EngineHost, the calls a host program or a test makes in the engine's place.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    internal static class Scene
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<(Object target, float time)> destroys = new List<(Object, float)>();
        internal static string levelToLoad;
        private static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        internal static IEnumerable<GameObject> Active() => objects.Where(go => go.InScene && go.activeInHierarchy).ToList();

        internal static IEnumerable<Object> FindObjectsOfType(Type type) =>
            Active().SelectMany(go => go.components).Where(type.IsInstanceOfType);

        internal static bool Call(MonoBehaviour behaviour, string name, object argument = null)
        {
            MethodInfo method = FindMethod(behaviour.GetType(), name);
            if (method == null) return false;
            try
            {
                method.Invoke(behaviour, method.GetParameters().Length == 0 ? null : new[] { argument });
            }
            catch (TargetInvocationException e)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
            return true;
        }

        private static MethodInfo FindMethod(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out MethodInfo found)) return found;
            for (Type t = type; found == null && t != typeof(MonoBehaviour); t = t.BaseType)
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= 1);
            return methods[(type, name)] = found;
        }

        internal static void Awake(Component component)
        {
            if (component is MonoBehaviour behaviour && !behaviour.awoken)
            {
                behaviour.awoken = true;
                Call(behaviour, "Awake");
            }
        }

        internal static void Wake(GameObject go)
        {
            if (!go.activeInHierarchy) return;
            foreach (Component component in go.components.ToList()) Awake(component);
            foreach (Transform child in go.transform.children.ToList()) Wake(child.gameObject);
        }

        /// <summary>
        /// This loop only calls Awake, Start, FixedUpdate, Update, LateUpdate and OnDestroy,
        /// whereas Unity also sends OnEnable and OnDisable as objects and behaviours turn on and
        /// off.
        /// </summary>
        internal static void RunPhase(string name)
        {
            foreach (MonoBehaviour behaviour in Active().SelectMany(go => go.components.OfType<MonoBehaviour>()).ToList())
            {
                if (!behaviour || !behaviour.enabled || !behaviour.gameObject.activeInHierarchy) continue;
                if (name == "Start")
                {
                    if (behaviour.started) continue;
                    behaviour.started = true;
                }
                else if (!behaviour.started) continue;
                Call(behaviour, name);
            }
        }

        internal static Object Instantiate(Object original, Vector3? position, Quaternion? rotation)
        {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            var copies = new Dictionary<Object, Object>();
            GameObject copy = Copy(source, copies);
            foreach (KeyValuePair<Object, Object> pair in copies.Where(p => p.Key is Component && !(p.Key is Transform)))
                CopyFields(pair.Key, pair.Value, copies);
            copy.name = source.name + "(Clone)";
            copy.transform.localPosition = position ?? source.transform.position;
            copy.transform.localRotation = rotation ?? source.transform.rotation;
            Wake(copy);
            return copies[original];
        }

        private static GameObject Copy(GameObject source, Dictionary<Object, Object> copies)
        {
            var copy = new GameObject(source.name, source.transform is RectTransform ? new[] { typeof(RectTransform) } : new Type[0])
            { active = source.active, tag = source.tag, layer = source.layer };
            copies[source] = copy;
            copies[source.transform] = copy.transform;
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localScale = source.transform.localScale;
            copy.transform.localRotation = source.transform.localRotation;
            if (source.transform is RectTransform rect) ((RectTransform)copy.transform).sizeDelta = rect.sizeDelta;
            foreach (Component component in source.components.Skip(1))
                copies[component] = copy.Attach(GameObject.Construct(component.GetType()));
            foreach (Transform child in source.transform.children)
            {
                Transform childCopy = Copy(child.gameObject, copies).transform;
                childCopy.parentTransform = copy.transform;
                copy.transform.children.Add(childCopy);
            }
            return copy;
        }

        /// <summary>Copies what Unity serializes (public and [SerializeField] fields), re-pointing
        /// references into the copied hierarchy at the copies.</summary>
        private static void CopyFields(Object source, Object copy, Dictionary<Object, Object> copies)
        {
            for (Type type = source.GetType(); type != typeof(Component); type = type.BaseType)
                foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if ((field.IsPublic || field.IsDefined(typeof(SerializeField))) && !field.IsInitOnly && !field.IsDefined(typeof(NonSerializedAttribute)))
                        field.SetValue(copy, Repoint(field.GetValue(source), copies));
        }

        /// <summary>
        /// Unity Objects outside the copied hierarchy, instances of other classes and non-generic
        /// lists keep the same reference, so the source and the copy share them. Unity deep-copies
        /// instances of [Serializable] classes and leaves fields of types it cannot serialize at
        /// their initial values.
        /// </summary>
        private static object Repoint(object value, Dictionary<Object, Object> copies)
        {
            if (value is Object o) return copies.TryGetValue(o, out Object copy) ? copy : o;
            if (value is Array array)
            {
                var result = (Array)array.Clone();
                for (int i = 0; i < result.Length; i++) result.SetValue(Repoint(array.GetValue(i), copies), i);
                return result;
            }
            if (value is System.Collections.IList list && value.GetType().IsGenericType)
            {
                var result = (System.Collections.IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list) result.Add(Repoint(item, copies));
                return result;
            }
            return value;
        }

        internal static void Destroy(Object target, float delay)
        {
            if (target) destroys.Add((target, Time.time + delay));
        }

        internal static void DestroyDue()
        {
            for (var due = destroys.Where(d => d.time <= Time.time).ToList(); due.Count > 0; due = destroys.Where(d => d.time <= Time.time).ToList())
                foreach (var d in due)
                {
                    destroys.Remove(d);
                    DestroyNow(d.target);
                }
        }

        internal static void DestroyNow(Object target)
        {
            if (!target) return;
            if (target is GameObject go)
            {
                foreach (Transform child in go.transform.children.ToList()) DestroyNow(child.gameObject);
                foreach (MonoBehaviour behaviour in go.components.OfType<MonoBehaviour>().Where(b => b.awoken).ToList()) Call(behaviour, "OnDestroy");
                go.destroyed = true;
                if (go.transform.parentTransform != null) go.transform.parentTransform.children.Remove(go.transform);
                objects.Remove(go);
            }
            else if (target is Component component && !(target is Transform))
            {
                if (component is MonoBehaviour behaviour && behaviour.awoken) Call(behaviour, "OnDestroy");
                component.destroyed = true;
                component.gameObject.components.Remove(component);
            }
        }

        internal static void LoadPendingLevel()
        {
            if (levelToLoad == null) return;
            string level = levelToLoad;
            levelToLoad = null;
            foreach (GameObject go in objects.Where(o => o.InScene && o.transform.parent == null && !o.keep).ToList()) DestroyNow(go);
            Time.timeSinceLevelLoad = 0;
            Application.loadedLevelName = level;
            if (EngineHost.levels.TryGetValue(level, out Action build)) build();
        }
    }

    /// <summary>
    /// Host side, not Unity API: what a host program or a test does in the engine's place.
    /// </summary>
    public static class EngineHost
    {
        internal static readonly Dictionary<string, Action> levels = new Dictionary<string, Action>();
        internal static readonly Dictionary<string, Object> resources = new Dictionary<string, Object>();
        private static readonly string[] builtInLayers = { "Default", "TransparentFX", "Ignore Raycast", null, "Water", "UI", null, null };
        internal static readonly List<string> layers = new List<string>(builtInLayers);
        public static bool QuitRequested;
        public static readonly List<string> OpenedUrls = new List<string>();

        /// <summary>Empties the scene and puts the engine back as it starts.</summary>
        public static void Reset()
        {
            foreach (GameObject go in Scene.objects.Where(o => o.transform.parent == null).ToList()) Scene.DestroyNow(go);
            Scene.objects.Clear();
            Scene.destroys.Clear();
            Scene.levelToLoad = null;
            levels.Clear();
            resources.Clear();
            layers.Clear();
            layers.AddRange(builtInLayers);
            Physics2D.ignored.Clear();
            Time.time = Time.deltaTime = Time.timeSinceLevelLoad = 0;
            Time.timeScale = 1;
            Input.touches = new Touch[0];
            Input.keysDown = new KeyCode[0];
            Application.loadedLevelName = null;
            Application.platform = RuntimePlatform.LinuxPlayer;
            QuitRequested = false;
            OpenedUrls.Clear();
            AudioListener.pause = false;
            PlayerPrefs.values = null;
        }

        /// <summary>Runs one frame: Start where due, FixedUpdate, Update, LateUpdate, then the
        /// destructions and the level load that fell due.</summary>
        public static void RunFrame(float deltaTime = 0.02f)
        {
            Time.deltaTime = deltaTime * Time.timeScale;
            Time.time += Time.deltaTime;
            Time.timeSinceLevelLoad += Time.deltaTime;
            // Each phase runs once per frame, FixedUpdate included, whereas Unity runs FixedUpdate
            // as many times as its fixed timestep fits into the elapsed time, which can be zero or
            // several.
            foreach (string phase in new[] { "Start", "FixedUpdate", "Update", "LateUpdate" }) Scene.RunPhase(phase);
            Scene.DestroyDue();
            Scene.LoadPendingLevel();
            Scene.DestroyDue();
            Input.touches = new Touch[0];
            Input.keysDown = new KeyCode[0];
        }

        public static void SetTouches(params Touch[] touches) => Input.touches = touches;
        public static void SetKeysDown(params KeyCode[] keys) => Input.keysDown = keys;

        /// <summary>Makes the object an asset outside the scene, whose copies join the scene.</summary>
        public static GameObject MakePrefab(GameObject go)
        {
            go.asset = true;
            return go;
        }

        /// <summary>Adds a component whose serialized fields are read from JSON before its Awake, as
        /// a scene's saved fields are.</summary>
        public static T AddComponent<T>(GameObject go, string serializedFields) where T : Component
        {
            bool active = go.active;
            go.active = false;
            T component = go.AddComponent<T>();
            JsonUtility.FromJsonOverwrite(serializedFields, component);
            go.SetActive(active);
            return component;
        }

        /// <summary>Adds a named layer and returns its index.</summary>
        public static int AddLayer(string name)
        {
            layers.Add(name);
            return layers.Count - 1;
        }

        /// <summary>Builds the objects of a level when Application.LoadLevel names it.</summary>
        public static void SetLevel(string name, Action build) => levels[name] = build;

        public static void AddResource(string name, Object asset) => resources[name] = asset;
    }
}
