// Stand-in for the Unity engine: the player loop, scene loading, object copies and pointer input.
// World is the engine's inside; Engine holds the few members that only the example and the tests
// call (the build list, stepping frames, input, assets, resetting between tests): not Unity API.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace UnityEngine
{
    /// <summary>
    /// Runs a fixed-step player loop in World. Each Frame loads a pending scene, advances time by
    /// timeScale/30 s, runs Start, 0.02 s physics steps, Update, coroutines and OnGUI, then carries
    /// out deferred destroys and ages touches. Tap, Drag and Touch do no raycast: they send pointer
    /// events straight to the given object, and handlers are looked up its parent chain. Reset
    /// clears World's static lists and the other engine statics, so state does not carry over from
    /// one test to the next.
    /// </summary>
    public static class Engine
    {
        public static string[] Scenes { set => World.buildList = value; }

        public static void Reset()
        {
            foreach (GameObject g in World.objects.ToArray())
                foreach (Object o in g.components.Prepend<Object>(g)) o.destroyed = true;
            World.objects.Clear();
            World.behaviours.Clear();
            World.coroutines.Clear();
            World.doomed.Clear();
            World.resources.Clear();
            World.fingers.Clear();
            World.pendingScene = -1;
            World.guiPress = null;
            World.physicsTime = 0;
            Physics2D.contacts.Clear();
            SceneManager.Reset();
            PlayerPrefs.DeleteAll();
            EventSystem.current.currentSelectedGameObject = null;
            Facebook.Unity.FB.IsInitialized = false;
            Time.time = 0;
            Time.frameCount = 0;
            Time.timeScale = 1;
        }

        public static void Frame() => World.Frame();

        public static void Wait(float seconds)
        {
            for (int i = (int)Math.Round(seconds * 30); i > 0; i--) World.Frame();
        }

        // Marks a prefab asset: out of the scene, never awakened, updated or found.
        public static void MakeAsset(GameObject g) => g.asset = true;

        public static void AddResource(string path, Object asset)
        {
            if (!World.resources.ContainsKey(path)) World.resources[path] = new List<Object>();
            World.resources[path].Add(asset);
        }

        public static void PressGui(string label) => World.guiPress = label;

        // Under a canvas, through its camera (none: overlay, world units are pixels); else through the main camera.
        public static Vector2 ScreenPoint(GameObject g)
        {
            Canvas canvas = null;
            for (Transform t = g.transform; t != null; t = t.parent) canvas = t.GetComponent<Canvas>() ?? canvas;
            Camera camera = canvas ? canvas.worldCamera : Camera.main;
            return camera ? camera.WorldToScreenPoint(g.transform.position) : g.transform.position;
        }

        public static void Tap(GameObject g)
        {
            if (World.Blocked(g)) { Debug.Log("no pointer events: " + g.name); return; }
            var data = new PointerEventData(EventSystem.current) { position = ScreenPoint(g), pointerId = -1 };
            World.PointerDown(g, data);
            World.Execute<IPointerUpHandler>(g, h => h.OnPointerUp(data));
            World.Execute<IPointerClickHandler>(g, h => h.OnPointerClick(data));
        }

        // Press on g, drag to the target object (or to point), release over it; only a target object
        // gets the drop, and only when something took the drag.
        public static void Drag(GameObject g, Func<GameObject> target, Vector2 point)
        {
            if (World.Blocked(g)) { Debug.Log("no pointer events: " + g.name); return; }
            Vector2 start = ScreenPoint(g);
            var data = new PointerEventData(EventSystem.current) { position = start, pointerId = -1 };
            World.PointerDown(g, data);
            GameObject dragged = World.Handler<IDragHandler>(g);
            data.pointerDrag = dragged;
            World.Execute<IBeginDragHandler>(dragged, h => h.OnBeginDrag(data), false);
            GameObject over = target?.Invoke();
            Vector2 end = over ? ScreenPoint(over) : point;
            for (int i = 1; i <= 5; i++)
            {
                data.position = start + (end - start) * (i / 5f);
                World.Execute<IDragHandler>(dragged, h => h.OnDrag(data), false);
            }
            if (over && over != g && !over.transform.IsChildOf(g.transform))
                World.Execute<IPointerExitHandler>(g, h => h.OnPointerExit(data));
            World.Execute<IPointerUpHandler>(g, h => h.OnPointerUp(data));
            if (dragged && over && !World.Blocked(over)) World.Execute<IDropHandler>(over, h => h.OnDrop(data));
            World.Execute<IEndDragHandler>(dragged, h => h.OnEndDrag(data), false);
        }

        public static void Type(InputField field, string text)
        {
            field.text = text;
            field.onEndEdit.Invoke(text);
        }

        // Sets a finger's touch for one frame and runs it; on began and ended, target gets pointer down or up.
        public static void Touch(int finger, TouchPhase phase, Vector2 position, GameObject target)
        {
            Vector2 old = World.fingers.TryGetValue(finger, out Touch t) ? t.position : position;
            World.fingers[finger] = new Touch { fingerId = finger, phase = phase, position = position, deltaPosition = position - old };
            var data = new PointerEventData(EventSystem.current) { position = position, pointerId = finger };
            if (target && phase == TouchPhase.Began) World.PointerDown(target, data);
            if (target && phase == TouchPhase.Ended) World.Execute<IPointerUpHandler>(target, h => h.OnPointerUp(data));
            World.Frame();
        }
    }

    internal static class World
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Object> doomed = new List<Object>();
        internal static readonly Dictionary<string, List<Object>> resources = new Dictionary<string, List<Object>>();
        internal static readonly SortedDictionary<int, Touch> fingers = new SortedDictionary<int, Touch>();
        internal static string[] buildList = new string[0];
        internal static int pendingScene = -1, activeScene;
        internal static bool deferring;
        internal static string guiPress;
        internal static float physicsTime;
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        // Calls a message method, private ones too; an exception is logged and the frame goes on.
        internal static object Send(MonoBehaviour b, string message, params object[] args)
        {
            if (!methods.TryGetValue((b.GetType(), message), out MethodInfo m))
            {
                for (Type t = b.GetType(); m is null && t != typeof(MonoBehaviour); t = t.BaseType)
                    m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(x => x.Name == message && x.GetParameters().Length == args.Length);
                methods[(b.GetType(), message)] = m;
            }
            try { return m?.Invoke(b, args); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
            return null;
        }

        internal static void SendAll(GameObject g, string message, object arg)
        {
            foreach (MonoBehaviour m in g.components.OfType<MonoBehaviour>().ToArray()) if (!m.destroyed) Send(m, message, arg);
        }

        // Runs Awake, OnEnable and OnDisable for what changed below g, and stops the coroutines of what went inactive.
        internal static void Refresh(GameObject g)
        {
            if (deferring || g.destroyed || g.isAsset) return;
            bool active = g.activeInHierarchy;
            foreach (MonoBehaviour m in g.components.OfType<MonoBehaviour>().ToArray())
            {
                if (m.destroyed) continue;
                if (active && !m.awoken) { m.awoken = true; Send(m, "Awake"); }
                bool want = m.enabledFlag && !m.destroyed && g.activeInHierarchy;
                if (want && !m.live) { m.live = true; Send(m, "OnEnable"); }
                else if (!want && m.live) { m.live = false; Send(m, "OnDisable"); }
            }
            if (!g.activeInHierarchy)
                foreach (Coroutine c in coroutines) if (c.owner.go == g) c.done = true;
            foreach (Transform child in g.transform.children.ToArray()) Refresh(child.gameObject);
        }

        internal static T Clone<T>(T original, bool refresh = true) where T : Object
        {
            GameObject src = original as GameObject ?? (original as Component).gameObject;
            var map = new Dictionary<Object, Object>();
            bool was = deferring;
            deferring = true;
            GameObject copy = CopyTree(src.transform, null, map);
            copy.transform.localPosition = src.transform.position;
            copy.transform.localRotation = src.transform.rotation;
            copy.transform.localScale = src.transform.lossyScale;
            copy.name = src.name + "(Clone)";
            foreach (var pair in map.ToArray()) if (pair.Key is Component c && !(c is Transform)) CopyFields(c, (Component)pair.Value, map);
            deferring = was;
            if (refresh) Refresh(copy);
            return original is GameObject ? (T)(Object)copy : (T)map[original];
        }

        static GameObject CopyTree(Transform t, Transform parent, Dictionary<Object, Object> map)
        {
            var g = new GameObject(t.name, t is RectTransform ? new[] { typeof(RectTransform) } : new Type[0]);
            g.activeFlag = t.gameObject.activeFlag;
            g.layer = t.gameObject.layer;
            g.tag = t.gameObject.tag;
            map[t.gameObject] = g;
            map[t] = g.transform;
            if (parent != null) g.transform.SetParent(parent, false);
            g.transform.localPosition = t.localPosition;
            g.transform.localRotation = t.localRotation;
            g.transform.localScale = t.localScale;
            foreach (Component c in t.gameObject.components.Where(c => !(c is Transform) && !c.destroyed))
                map[c] = g.Attach((Component)Activator.CreateInstance(c.GetType()));
            foreach (Transform child in t.children) CopyTree(child, g.transform, map);
            return g;
        }

        // The engine's own components copy whole; a script copies its serialized fields.
        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            for (Type t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (t.Assembly == typeof(Object).Assembly || f.IsPublic && !f.IsDefined(typeof(NonSerializedAttribute)) || f.IsDefined(typeof(SerializeField)))
                        f.SetValue(to, Map(f.GetValue(from), map));
            if (from is Behaviour b) ((Behaviour)to).enabledFlag = b.enabledFlag;
        }

        static object Map(object v, Dictionary<Object, Object> map)
        {
            // References to objects outside the copied tree are kept, but a Material is duplicated
            // here, unlike Unity, which keeps pointing at the same Material asset.
            if (v is Object o) return map.TryGetValue(o, out Object m) ? m : v is Material mat ? new Material(mat) : v;
            // The copy gets a new, empty UnityEvent, so listeners set on the original are not
            // carried over, unlike Unity, which copies persistent listeners.
            if (v is UnityEventBase) return Activator.CreateInstance(v.GetType());
            if (v is Array a && a.Rank == 1)
            {
                var b = (Array)a.Clone();
                for (int i = 0; i < a.Length; i++) b.SetValue(Map(a.GetValue(i), map), i);
                return b;
            }
            if (v is IList l && v.GetType().IsGenericType)
            {
                var n = (IList)Activator.CreateInstance(v.GetType());
                foreach (object e in l) n.Add(Map(e, map));
                return n;
            }
            // Any other reference-type value, such as a serializable class instance, is shared
            // with the original here, while Unity gives the copy its own instance.
            return v;
        }

        /// <summary>
        /// No OnDestroy is sent on either path here, unlike Unity, which calls it on each destroyed
        /// script that was awakened.
        /// </summary>
        internal static void Kill(Object o)
        {
            if (!o || o is Transform) return;
            if (o is GameObject g)
            {
                foreach (Transform child in g.transform.children.ToArray()) Kill(child.gameObject);
                g.activeFlag = false;
                Refresh(g);
                g.transform._parent?.children.Remove(g.transform);
                foreach (Component c in g.components.ToArray()) Forget(c);
                g.destroyed = true;
                objects.Remove(g);
            }
            else if (o is Component c)
            {
                if (c is MonoBehaviour m && m.live) { m.live = false; Send(m, "OnDisable"); }
                Forget(c);
                c.go.components.Remove(c);
            }
            else o.destroyed = true;
        }

        static void Forget(Component c)
        {
            c.destroyed = true;
            if (!(c is MonoBehaviour m)) return;
            foreach (Coroutine r in coroutines) if (r.owner == m) r.done = true;
            behaviours.Remove(m);
        }

        internal static void Frame()
        {
            if (pendingScene >= 0) LoadScene();
            Time.frameCount++;
            // Every frame lasts exactly 1/30 s of scaled time, so Engine.Wait(1) is 30 frames,
            // while Unity's deltaTime follows the real frame time.
            Time.deltaTime = Time.timeScale / 30f;
            Time.time += Time.deltaTime;
            foreach (MonoBehaviour b in behaviours.ToArray())
                if (b.live && !b.started && b.isActiveAndEnabled)
                {
                    b.started = true;
                    if (Send(b, "Start") is IEnumerator e) b.StartCoroutine(e);
                }
            for (physicsTime += Time.deltaTime; physicsTime >= 0.02f; physicsTime -= 0.02f) Physics2D.Step(0.02f);
            foreach (MonoBehaviour b in behaviours.ToArray()) if (b.live && b.started && b.isActiveAndEnabled) Send(b, "Update");
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (c.done) continue;
                if (c.owner.destroyed || !c.owner.go.activeInHierarchy) c.done = true;
                else if (c.Ready) c.Step();
            }
            coroutines.RemoveAll(c => c.done);
            foreach (MonoBehaviour b in behaviours.ToArray()) if (b.live && b.isActiveAndEnabled) Send(b, "OnGUI");
            guiPress = null;
            foreach (Object o in doomed.ToArray()) Kill(o);
            doomed.Clear();
            foreach (var f in fingers.ToArray())
                if (f.Value.phase == TouchPhase.Ended || f.Value.phase == TouchPhase.Canceled) fingers.Remove(f.Key);
                else fingers[f.Key] = new Touch { fingerId = f.Key, position = f.Value.position, phase = TouchPhase.Stationary };
        }

        static void LoadScene()
        {
            foreach (GameObject g in objects.ToArray()) if (g.transform._parent is null && !g.keep) Kill(g);
            activeScene = pendingScene;
            pendingScene = -1;
            deferring = true;
            // Awake and OnEnable of objects created by sceneLoaded handlers are held back until
            // all handlers have returned, unlike Unity, which runs them as each object is made.
            try { SceneManager.RaiseLoaded(new Scene { name = buildList[activeScene], buildIndex = activeScene }); }
            finally { deferring = false; }
            foreach (GameObject g in objects.ToArray()) if (g.transform._parent is null) Refresh(g);
        }

        internal static bool Blocked(GameObject g)
        {
            for (Transform t = g.transform; t != null; t = t._parent)
                if (t.gameObject.components.Any(c => c is Canvas cv && !cv.enabled || c is CanvasGroup cg && !cg.blocksRaycasts)) return true;
            return false;
        }

        // The nearest object from g up whose active and enabled component takes the event.
        internal static GameObject Handler<T>(GameObject g)
        {
            for (Transform t = g?.transform; t != null; t = t._parent)
                if (t.gameObject.components.Any(c => c is T && (!(c is Behaviour b) || b.isActiveAndEnabled))) return t.gameObject;
            return null;
        }

        internal static GameObject Execute<T>(GameObject g, Action<T> call, bool upward = true)
        {
            GameObject h = upward ? Handler<T>(g) : g;
            if (h is null) return null;
            foreach (Component c in h.components.ToArray())
                if (c is T handler && (!(c is Behaviour b) || b.isActiveAndEnabled))
                {
                    try { call(handler); }
                    catch (Exception e) { Debug.LogException(e); }
                }
            return h;
        }

        internal static void PointerDown(GameObject g, PointerEventData data)
        {
            Selectable s = null;
            for (Transform t = g.transform; t != null && !s; t = t._parent)
                s = t.gameObject.components.OfType<Selectable>().FirstOrDefault(x => x.isActiveAndEnabled);
            EventSystem.current.currentSelectedGameObject = s && s.IsInteractable() ? s.gameObject : null;
            data.pointerPress = Execute<IPointerDownHandler>(g, h => h.OnPointerDown(data));
        }
    }

    public static class Resources
    {
        /// <summary>
        /// Does nothing and returns nothing here, unlike Unity, which unloads assets and returns an
        /// AsyncOperation.
        /// </summary>
        public static void UnloadUnusedAssets() { }
        /// <summary>
        /// Only assets registered through Engine.AddResource under this exact path are found.
        /// </summary>
        public static T[] LoadAll<T>(string path) where T : Object =>
            World.resources.TryGetValue(path, out List<Object> l) ? l.OfType<T>().ToArray() : new T[0];
    }

    public static class GUI
    {
        /// <summary>
        /// Ignores position and is true only in OnGUI during the frame after Engine.PressGui named
        /// this label, unlike Unity, which checks for a click inside the rect.
        /// </summary>
        public static bool Button(Rect position, string text) => World.guiPress == text;
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        public string name;
        public int buildIndex;

        public GameObject[] GetRootGameObjects() =>
            World.objects.Where(g => g.transform.parent is null && !g.asset && !g.keep).ToArray();
    }

    public static class SceneManager
    {
        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

        internal static void Reset() { sceneLoaded = null; World.activeScene = 0; }
        internal static void RaiseLoaded(Scene s) => sceneLoaded?.Invoke(s, LoadSceneMode.Single);

        public static Scene GetActiveScene() => new Scene { name = World.buildList[World.activeScene], buildIndex = World.activeScene };

        /// <summary>
        /// The index is not checked against the build list here, unlike Unity, which logs an error
        /// for an index out of range.
        /// </summary>
        public static void LoadScene(int index) => World.pendingScene = index;

        public static void LoadScene(string name)
        {
            int i = Array.IndexOf(World.buildList, name);
            if (i < 0) Debug.LogError($"Scene '{name}' couldn't be loaded because it has not been added to the build settings");
            else World.pendingScene = i;
        }
    }
}
