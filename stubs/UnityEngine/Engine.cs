// Stand-in for the Unity engine's player loop, with the calls a host (the example or a test) makes to
// drive it: Engine.Step runs frames, Engine.Prefab turns a built object into an asset, Engine.Reset
// starts over. Also Time, Input, PlayerPrefs, Resources, LayerMask, Debug and Application.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<(double due, MonoBehaviour owner, Action action)> timers = new List<(double, MonoBehaviour, Action)>();
        static readonly List<Object> doomed = new List<Object>();
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
        static bool inFrame;

        /// <summary>Scaled time in seconds, kept in double so waits of whole seconds end on time.</summary>
        internal static double clock;
        public static int frameCount { get; private set; }

        /// <summary>Host: empties the scene, the clock, input, prefs, resources and scenes.</summary>
        public static void Reset()
        {
            foreach (GameObject g in objects) g.destroyed = true;
            objects.Clear(); behaviours.Clear(); coroutines.Clear(); timers.Clear(); doomed.Clear();
            clock = 0; frameCount = 0; inFrame = false;
            Time.timeScale = 1f;
            Time.deltaTime = 0f;
            Input.Clear();
            PlayerPrefs.DeleteAll();
            Resources.assets.Clear();
            SceneManager.Clear();
            Physics2D.Clear();
            EventSystems.EventSystem.current = null;
            AudioController.StopMusic(0f);
            Random.InitState(0);
        }

        /// <summary>Host: makes the object an asset, copied by Instantiate and never run itself.</summary>
        public static GameObject Prefab(GameObject gameObject)
        {
            gameObject.isAsset = true;
            return gameObject;
        }

        /// <summary>Host: runs frames of 0.02 s, each with one physics step while time runs.</summary>
        public static void Step(int frames = 1)
        {
            // Every frame lasts a fixed 0.02 s of scaled time, with exactly one FixedUpdate while
            // time runs. Unity measures real frame time and can run zero or several fixed steps in
            // a frame.
            for (int i = 0; i < frames; i++) Frame();
        }

        static void Frame()
        {
            SceneManager.LoadPending();
            inFrame = true;
            frameCount++;
            Time.deltaTime = Time.fixedDeltaTime * Time.timeScale;
            clock += Time.deltaTime;
            Wake();
            if (Time.timeScale > 0)
            {
                Send("FixedUpdate");
                Physics2D.Simulate(Time.deltaTime);
                Wake();
            }
            Send("Update");
            RunTimers();
            RunCoroutines();
            foreach (Animator animator in Live().Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<Animator>()).ToList())
                if (animator.enabled && animator.alive) animator.Tick();
            Send("LateUpdate");
            Send("OnGUI");
            Input.EndFrame();
            foreach (Object o in doomed.ToList()) Kill(o);
            doomed.Clear();
            inFrame = false;
            SceneManager.LoadPending();
        }

        internal static List<GameObject> Live() => objects.Where(g => g.inScene).ToList();

        static bool Runs(MonoBehaviour b) => b.alive && b.gameObject.inScene && b.gameObject.activeInHierarchy;

        /// <summary>Awake and OnEnable for scripts come to life, then Start for those enabled and not yet started.</summary>
        static void Wake()
        {
            // Here Awake runs at the start of the next frame. In Unity, AddComponent on an active
            // object calls Awake at once.
            Awaken();
            foreach (MonoBehaviour b in behaviours.ToList())
                if (b.awoken && !b.started && b.enabled && Runs(b))
                {
                    b.started = true;
                    Call(b, "Start");
                }
        }

        static void Send(string message)
        {
            foreach (MonoBehaviour b in behaviours.ToList())
                if (b.started && b.enabled && Runs(b)) Call(b, message);
        }

        static void Awaken()
        {
            foreach (MonoBehaviour b in behaviours.ToList())
                if (!b.awoken && Runs(b))
                {
                    b.awoken = true;
                    Call(b, "Awake");
                    if (b.enabled) Call(b, "OnEnable");
                }
        }

        /// <summary>OnDisable for the scripts that stopped running, OnEnable (or Awake) for those that started.</summary>
        internal static void ActiveChanged(MonoBehaviour[] before, MonoBehaviour[] after)
        {
            foreach (MonoBehaviour b in before.Except(after).Where(b => b.awoken))
            {
                if (b.enabled) Call(b, "OnDisable");
                StopCoroutines(b, null);
            }
            foreach (MonoBehaviour b in after.Except(before).Where(b => b.awoken && b.enabled)) Call(b, "OnEnable");
            if (inFrame) Awaken();
        }

        /// <summary>Calls a method by name, private ones and those of base classes included; null when there is none.</summary>
        public static object Call(object target, string name, params object[] args)
        {
            MethodInfo method = FindMethod(target.GetType(), name, args.Length);
            if (method == null) return null;
            try
            {
                return method.Invoke(target, method.GetParameters().Length == 0 ? null : args);
            }
            catch (TargetInvocationException e)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
        }

        static MethodInfo FindMethod(Type type, string name, int argc)
        {
            if (methods.TryGetValue((type, name, argc), out MethodInfo found)) return found;
            for (Type t = type; t != null && found == null; t = t.BaseType)
            {
                var candidates = t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                    .Where(m => m.Name == name && !m.IsGenericMethod).ToList();
                found = candidates.FirstOrDefault(m => m.GetParameters().Length == argc)
                        ?? candidates.FirstOrDefault(m => m.GetParameters().Length == 0);
            }
            return methods[(type, name, argc)] = found;
        }

        internal static void Schedule(float delay, MonoBehaviour owner, Action action) => timers.Add((clock + delay, owner, action));

        static void RunTimers()
        {
            foreach (var timer in timers.Where(t => t.due <= clock + 1e-6).OrderBy(t => t.due).ToList())
            {
                timers.Remove(timer);
                if (timer.owner is null || timer.owner.alive) timer.action();
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            var c = new Coroutine { owner = owner, routine = routine, methodName = methodName };
            Advance(c);
            if (!c.done) coroutines.Add(c);
            return c;
        }

        internal static void StopCoroutines(MonoBehaviour owner, string methodName)
        {
            foreach (Coroutine c in coroutines.Where(c => c.owner == owner && (methodName == null || c.methodName == methodName)))
                c.done = true;
        }

        static void Advance(Coroutine c)
        {
            if (!c.routine.MoveNext()) { c.done = true; return; }
            c.wait = c.routine.Current;
            c.since = clock;
            c.frame = frameCount;
        }

        /// <summary>
        /// Any yield other than WaitForSeconds or WaitUntil waits one frame here, including a
        /// nested Coroutine, which in Unity waits until that coroutine finishes.
        /// </summary>
        static bool Ready(Coroutine c) => c.wait switch
        {
            WaitForSeconds w => clock - c.since >= w.seconds - 1e-6,
            WaitUntil u => u.predicate(),
            _ => frameCount > c.frame,
        };

        static void RunCoroutines()
        {
            foreach (Coroutine c in coroutines.ToList())
            {
                if (!c.done && Runs(c.owner) && Ready(c)) Advance(c);
                if (c.done || !Runs(c.owner)) coroutines.Remove(c);
            }
        }

        internal static void Destroy(Object obj, float delay)
        {
            if (obj is null) return;
            if (delay > 0) Schedule(delay, null, () => Destroy(obj, 0f));
            else if (!doomed.Contains(obj)) doomed.Add(obj);
        }

        internal static void Kill(Object obj)
        {
            if (obj is GameObject g)
            {
                if (g.destroyed) return;
                foreach (Transform child in g.transform.children.ToList()) Kill(child.gameObject);
                foreach (Component c in g.components.ToList()) Kill(c);
                g.transform.parent?.children.Remove(g.transform);
                g.destroyed = true;
                objects.Remove(g);
            }
            else if (obj is Component c && !c.destroyed)
            {
                if (c is MonoBehaviour b)
                {
                    if (b.awoken && b.enabled && b.gameObject.activeInHierarchy) Call(b, "OnDisable");
                    if (b.awoken) Call(b, "OnDestroy");
                    behaviours.Remove(b);
                }
                if (!(c is Transform)) c.gameObject.components.Remove(c);
                c.destroyed = true;
            }
            else if (obj != null) obj.destroyed = true;
        }

        /// <summary>Clears the running scene's objects, as a scene load does; assets stay.</summary>
        internal static void ClearScene()
        {
            foreach (GameObject g in Live().Where(g => g.transform.parent == null)) Kill(g);
        }

        /// <summary>The serializer leaves public and [SerializeField] events, lists and arrays non-null.</summary>
        internal static void Serialize(Component component)
        {
            foreach (FieldInfo f in Fields(component.GetType()))
            {
                if (f.GetValue(component) != null || !(f.IsPublic || f.IsDefined(typeof(SerializeField)))) continue;
                if (f.FieldType.IsArray) f.SetValue(component, Array.CreateInstance(f.FieldType.GetElementType(), 0));
                else if (typeof(UnityEvent).IsAssignableFrom(f.FieldType) || typeof(IList).IsAssignableFrom(f.FieldType))
                    f.SetValue(component, Activator.CreateInstance(f.FieldType));
            }
        }

        static IEnumerable<FieldInfo> Fields(Type type)
        {
            for (Type t = type; t != typeof(Object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                    yield return f;
        }

        /// <summary>Copies an object with its children and components; references inside the copy point at the copies.</summary>
        internal static T Instantiate<T>(T original, Transform parent, Vector3? position, Quaternion? rotation) where T : Object
        {
            GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
            var map = new Dictionary<Object, Object>();
            GameObject copy = CopyTree(source, null, map);
            copy.name = source.name + "(Clone)";
            foreach (Component c in map.Values.OfType<Component>().Where(c => !(c is Transform)))
            {
                // Every field is copied and remapped, private and unserialized ones included.
                // Unity's Instantiate copies only serialized fields.
                foreach (FieldInfo f in Fields(c.GetType()))
                    f.SetValue(c, Remap(f.GetValue(c), map));
                if (c is Behaviour b) b.awoken = b.started = false;
                if (c is MonoBehaviour m) behaviours.Add(m);
                if (c is Animator a) a.Copied();
            }
            copy.transform.SetParent(parent, false);
            if (position.HasValue) copy.transform.position = position.Value;
            if (rotation.HasValue) copy.transform.rotation = rotation.Value;
            if (copy.inScene) Awaken();
            return (T)map[original];
        }

        static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            var copy = source.transform is RectTransform ? new GameObject(source.name, typeof(RectTransform)) : new GameObject(source.name);
            copy.tag = source.tag;
            copy.layer = source.layer;
            copy.SetActive(source.activeSelf);
            copy.transform.SetParent(parent, false);
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localRotation = source.transform.localRotation;
            copy.transform.localScale = source.transform.localScale;
            map[source] = copy;
            map[source.transform] = copy.transform;
            foreach (Component c in source.components.Where(c => !(c is Transform)))
            {
                var clone = (Component)c.ShallowCopy();
                clone.m_go = copy;
                copy.components.Add(clone);
                map[c] = clone;
            }
            foreach (Transform child in source.transform.children) CopyTree(child.gameObject, copy.transform, map);
            return copy;
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            switch (value)
            {
                case Object o:
                    return map.TryGetValue(o, out Object copy) ? copy : o;
                case Array array:
                    var newArray = (Array)array.Clone();
                    for (int i = 0; i < array.Length; i++) newArray.SetValue(Remap(array.GetValue(i), map), i);
                    return newArray;
                case IList list when value.GetType().IsGenericType:
                    var newList = (IList)Activator.CreateInstance(value.GetType());
                    foreach (object item in list) newList.Add(Remap(item, map));
                    return newList;
                case UnityEvent unityEvent:
                    return unityEvent.Copy();
                default:
                    return value;
            }
        }
    }

    public static class Time
    {
        public static float time => (float)Engine.clock;
        public static float deltaTime { get; internal set; }
        public static float fixedDeltaTime => 0.02f;
        public static float timeScale { get; set; } = 1f;
    }

    public enum KeyCode { None, Return, Escape, Z }

    public static class Input
    {
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        static readonly HashSet<string> held = new HashSet<string>(), heldBefore = new HashSet<string>();

        /// <summary>Host: the value an axis ("Horizontal", "Vertical") holds from now on.</summary>
        public static void SetAxis(string axisName, float value) => axes[axisName] = value;

        /// <summary>Host: holds or releases a button ("Fire1", "Jump", ...); a press is down for one frame.</summary>
        public static void SetButton(string buttonName, bool isHeld)
        {
            if (isHeld) held.Add(buttonName); else held.Remove(buttonName);
        }

        /// <summary>Host: holds or releases a key.</summary>
        public static void SetKey(KeyCode key, bool isHeld) => SetButton(key.ToString(), isHeld);

        /// <summary>Host: releases every axis, button and key.</summary>
        public static void Clear()
        {
            axes.Clear();
            held.Clear();
        }

        public static float GetAxisRaw(string axisName) => axes.TryGetValue(axisName, out float v) ? v : 0f;
        public static bool GetButtonDown(string buttonName) => held.Contains(buttonName) && !heldBefore.Contains(buttonName);
        public static bool GetKeyDown(KeyCode key) => GetButtonDown(key.ToString());
        public static bool GetKey(KeyCode key) => held.Contains(key.ToString());
        public static bool anyKey => held.Count > 0;
        public static bool anyKeyDown => held.Any(h => !heldBefore.Contains(h));

        internal static void EndFrame()
        {
            heldBefore.Clear();
            heldBefore.UnionWith(held);
        }
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Values are kept in memory only and are gone when the process ends; Unity stores
        /// PlayerPrefs on disk.
        /// </summary>
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public static void SetInt(string key, int value) => values[key] = value;
        public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
        public static void SetFloat(string key, float value) => values[key] = value;
        public static float GetFloat(string key, float defaultValue = 0f) => values.TryGetValue(key, out object v) && v is float f ? f : defaultValue;
        public static void DeleteAll() => values.Clear();
    }

    public static class Resources
    {
        internal static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

        /// <summary>Host: registers an asset under a Resources path; a GameObject becomes a prefab.</summary>
        public static void Add(string path, Object asset)
        {
            if (asset is GameObject g) Engine.Prefab(g);
            assets[path] = asset;
        }

        /// <summary>
        /// Only assets registered with Add are found; Unity loads from the project's Resources
        /// folders.
        /// </summary>
        public static Object Load(string path) => assets.TryGetValue(path, out Object asset) ? asset : null;
        public static T Load<T>(string path) where T : Object => Load(path) as T;
    }

    public static class LayerMask
    {
        static readonly List<string> layers = new List<string> { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "" };

        /// <summary>The built-in layers, then the project's own from 8 on, numbered as first asked for.</summary>
        public static int NameToLayer(string layerName)
        {
            // An unknown name is added and gets the next index, from 8 on; Unity returns -1 for a
            // layer that is not defined.
            if (!layers.Contains(layerName)) layers.Add(layerName);
            return layers.IndexOf(layerName);
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.Error.WriteLine(message);
    }

    public static class Application
    {
        /// <summary>
        /// Both calls only print; Unity opens the URL or quits the player.
        /// </summary>
        public static void OpenURL(string url) => Console.WriteLine("Application.OpenURL: " + url);
        public static void Quit() => Console.WriteLine("Application.Quit");
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
        public int buildIndex { get; internal set; }
    }

    public enum LoadSceneMode { Single }

    public static class SceneManager
    {
        static readonly List<string> buildScenes = new List<string>();
        static Scene active = new Scene { name = "", buildIndex = -1 };
        static string pending;

        /// <summary>Raised as a scene loads; the host builds the scene's objects here.</summary>
        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

        /// <summary>Host: adds a scene to the build list and returns its build index.</summary>
        public static int AddScene(string sceneName)
        {
            buildScenes.Add(sceneName);
            return buildScenes.Count - 1;
        }

        public static Scene GetActiveScene() => active;

        /// <summary>Takes effect at the end of the frame.</summary>
        public static void LoadScene(string sceneName) => pending = sceneName;

        public static void LoadScene(int sceneBuildIndex)
        {
            if (sceneBuildIndex >= 0 && sceneBuildIndex < buildScenes.Count) pending = buildScenes[sceneBuildIndex];
            else Debug.LogError("Scene with build index " + sceneBuildIndex + " is not in the build list");
        }

        internal static void LoadPending()
        {
            if (pending == null) return;
            string sceneName = pending;
            pending = null;
            Engine.ClearScene();
            // A name never added with AddScene still loads here, with build index -1. Unity
            // refuses a scene that is missing from the build settings.
            active = new Scene { name = sceneName, buildIndex = buildScenes.IndexOf(sceneName) };
            sceneLoaded?.Invoke(active, LoadSceneMode.Single);
        }

        internal static void Clear()
        {
            buildScenes.Clear();
            pending = null;
            active = new Scene { name = "", buildIndex = -1 };
            sceneLoaded = null;
        }
    }
}
