// Stand-in for Unity (UnityEngine): the engine side of the player. It keeps every live GameObject,
// sends the life-cycle messages (found by name on the most derived class that declares them, private
// ones too), runs coroutines, Invoke, destroys at the end of the frame, scene loads and the frame loop
// with a fixed deltaTime. An exception from a message, coroutine or callback is logged and the frame
// goes on. The host program (the console player) drives it through the public members.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Runs the frames in a fixed order and keeps the live objects, coroutines, Invoke calls,
    /// queued destroys and scene loads. The host calls Start, registers scenes and prefabs, and
    /// then calls RunFrame once per frame. Scripts reach it through Object, GameObject and
    /// MonoBehaviour.
    /// </summary>
    public static class Engine
    {
        /// <summary>
        /// Each frame advances time by this fixed step, unlike Unity, where Time.deltaTime is the
        /// measured length of the last frame.
        /// </summary>
        public const float deltaTime = 0.02f;
        internal static double time;
        internal static int frame;
        internal static int suspend;
        internal static bool buildingAsset;
        internal static readonly List<GameObject> gameObjects = new List<GameObject>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<(MonoBehaviour owner, string method, double at)> invokes = new List<(MonoBehaviour, string, double)>();
        static readonly List<(Action action, int frame)> later = new List<(Action, int)>();
        static readonly List<Object> destroyQueue = new List<Object>();
        static readonly List<AsyncOperation> sceneLoads = new List<AsyncOperation>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly Dictionary<string, Func<GameObject>> prefabBuilders = new Dictionary<string, Func<GameObject>>();
        static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        static HashSet<KeyCode> keysPressed = new HashSet<KeyCode>();
        internal static HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        static string pendingScene;

        public static bool quitting { get; private set; }

        /// <summary>Sets the two data folders (as a device build has them) and reads the saved PlayerPrefs.</summary>
        public static void Start(string persistentDataPath, string streamingAssetsPath)
        {
            Directory.CreateDirectory(persistentDataPath);
            Application.persistentDataPath = Path.GetFullPath(persistentDataPath).TrimEnd('/');
            Application.streamingAssetsPath = Path.GetFullPath(streamingAssetsPath).TrimEnd('/');
            PlayerPrefs.Load(Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"));
        }

        /// <summary>A scene is built in code by its builder, as the scene file would hold it.</summary>
        public static void RegisterScene(string name, Action build) => scenes[name] = build;

        /// <summary>A prefab that Resources.Load finds under path; it is built once, as an asset.</summary>
        public static void RegisterPrefab(string path, Func<GameObject> build) => prefabBuilders[path] = build;

        public static void PressKey(KeyCode key) => keysPressed.Add(key);

        /// <summary>Every live GameObject of the loaded scenes, in creation order.</summary>
        public static List<GameObject> SceneObjects => gameObjects.Where(g => !g.isAsset && !g.destroyed).ToList();

        /// <summary>One frame: pending scene, Start, the input callback, Update, coroutines, Invoke, scene activation, destroys.</summary>
        public static void RunFrame(Action input = null)
        {
            frame++;
            time += deltaTime;
            keysDown = keysPressed;
            keysPressed = new HashSet<KeyCode>();
            if (pendingScene != null)
            {
                string scene = pendingScene;
                pendingScene = null;
                LoadNow(scene);
            }
            foreach (MonoBehaviour mb in Behaviours())
                if (mb.awoken && !mb.started && mb.isActiveAndEnabled && !mb.destroyed)
                {
                    mb.started = true;
                    if (Send(mb, "Start") is IEnumerator routine) mb.StartCoroutine(routine);
                }
            if (input != null) Guard(input);
            // Only Update is sent each frame here; FixedUpdate and LateUpdate, which Unity also
            // calls, are never sent.
            foreach (MonoBehaviour mb in Behaviours())
                if (mb.started && mb.isActiveAndEnabled && !mb.destroyed) Send(mb, "Update");
            foreach (Coroutine co in coroutines.ToArray())
                if (!co.done && co.frame < frame && Ready(co)) Step(co);
            coroutines.RemoveAll(c => c.done);
            foreach (var call in invokes.Where(i => i.at <= time + 1e-6).ToArray())
            {
                invokes.Remove(call);
                if (call.owner) Send(call.owner, call.method);
            }
            foreach (var call in later.Where(l => l.frame < frame).ToArray())
            {
                later.Remove(call);
                Guard(call.action);
            }
            foreach (AsyncOperation op in sceneLoads.ToArray())
            {
                // An async load reaches 0.9 on its first frame and activates on a later frame once
                // allowSceneActivation is set, unlike Unity, where progress climbs while the scene
                // actually loads.
                if (op.progress < 0.9f) op.progress = 0.9f;
                else if (op.allowSceneActivation)
                {
                    sceneLoads.Remove(op);
                    LoadNow(op.scene);
                    op.progress = 1;
                    op.isDone = true;
                }
            }
            while (destroyQueue.Count > 0)
            {
                Object obj = destroyQueue[0];
                destroyQueue.RemoveAt(0);
                DestroyNow(obj);
            }
            keysDown.Clear();
        }

        internal static void Quit()
        {
            if (quitting) return;
            quitting = true;
            // A phone pauses a game before it is closed: focus lost, paused, then quit.
            foreach ((string message, bool arg) in new[] { ("OnApplicationFocus", false), ("OnApplicationPause", true), ("OnApplicationQuit", false) })
                foreach (MonoBehaviour mb in Behaviours())
                    if (mb.gameObject.activeInHierarchy) Send(mb, message, arg);
            PlayerPrefs.Save();
        }

        static MonoBehaviour[] Behaviours() =>
            gameObjects.Where(g => !g.isAsset && !g.destroyed).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToArray();

        internal static void Guard(Action action)
        {
            try { action(); }
            catch (Exception e) { Debug.LogException(e is TargetInvocationException t ? t.InnerException : e); }
        }

        internal static MethodInfo FindMessage(Type type, string name)
        {
            if (messages.TryGetValue((type, name), out MethodInfo found)) return found;
            for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name);
            return messages[(type, name)] = found;
        }

        internal static object Send(MonoBehaviour mb, string name, params object[] args)
        {
            MethodInfo m = FindMessage(mb.GetType(), name);
            object result = null;
            if (m != null) Guard(() => result = m.Invoke(mb, m.GetParameters().Length == 0 ? null : args));
            return result;
        }

        /// <summary>The object and everything under it, depth first in hierarchy order.</summary>
        internal static List<GameObject> Subtree(GameObject root)
        {
            var list = new List<GameObject>();
            void Walk(GameObject go)
            {
                list.Add(go);
                foreach (Transform child in go.transform.children) Walk(child.gameObject);
            }
            Walk(root);
            return list;
        }

        // ---- life cycle ----

        internal static void ComponentAdded(Component c)
        {
            if (c is MonoBehaviour mb && suspend == 0 && !c.gameObject.isAsset && c.gameObject.activeInHierarchy) Wake(mb);
        }

        internal static void ActiveChanged(GameObject go, bool wasActive)
        {
            if (suspend > 0 || go.isAsset || wasActive == go.activeInHierarchy) return;
            if (go.activeInHierarchy) Activate(go);
            else
                foreach (GameObject g in Subtree(go))
                    foreach (MonoBehaviour mb in g.components.OfType<MonoBehaviour>().ToArray()) Sleep(mb, true);
        }

        internal static void Activate(GameObject root)
        {
            if (suspend > 0 || root.isAsset) return;
            foreach (GameObject go in Subtree(root))
                if (!go.destroyed && go.activeInHierarchy)
                    foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToArray()) Wake(mb);
        }

        static void Wake(MonoBehaviour mb)
        {
            if (!mb.awoken && !mb.destroyed)
            {
                mb.awoken = true;
                Send(mb, "Awake");
            }
            if (mb.enabled && !mb.onEnableCalled && !mb.destroyed && mb.gameObject.activeInHierarchy)
            {
                mb.onEnableCalled = true;
                Send(mb, "OnEnable");
            }
        }

        static void Sleep(MonoBehaviour mb, bool stopCoroutines)
        {
            if (stopCoroutines) StopCoroutines(mb, null);
            if (mb.onEnableCalled)
            {
                mb.onEnableCalled = false;
                Send(mb, "OnDisable");
            }
        }

        internal static void EnabledChanged(MonoBehaviour mb)
        {
            if (suspend > 0 || mb.gameObject.isAsset || !mb.gameObject.activeInHierarchy) return;
            if (mb.enabled) Wake(mb);
            else Sleep(mb, false);
        }

        internal static void QueueDestroy(Object obj)
        {
            if (obj && !destroyQueue.Contains(obj)) destroyQueue.Add(obj);
        }

        static void DestroyNow(Object obj)
        {
            if (!obj) return;
            if (obj is GameObject go)
            {
                go.transform.parentTransform?.children.Remove(go.transform);
                foreach (GameObject g in Subtree(go))
                {
                    foreach (Component c in g.components.ToArray()) DestroyComponent(c);
                    g.destroyed = true;
                    gameObjects.Remove(g);
                }
            }
            else if (obj is Component c)
            {
                DestroyComponent(c);
                c.gameObject.components.Remove(c);
            }
            else obj.destroyed = true;
        }

        static void DestroyComponent(Component c)
        {
            if (c is MonoBehaviour mb)
            {
                Sleep(mb, true);
                invokes.RemoveAll(i => i.owner == (object)mb);
                if (mb.awoken) Send(mb, "OnDestroy");
            }
            c.destroyed = true;
        }

        // ---- coroutines and Invoke ----

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
        {
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var co = new Coroutine { owner = owner, name = name, frame = frame };
            co.stack.Push(routine);
            coroutines.Add(co);
            Step(co);
            return co;
        }

        internal static void StopCoroutines(MonoBehaviour owner, string name)
        {
            foreach (Coroutine co in coroutines)
                if (co.owner == (object)owner && (name == null || co.name == name)) co.done = true;
        }

        static bool Ready(Coroutine co)
        {
            switch (co.wait)
            {
                case WaitForSeconds _: return time >= co.resumeAt - 1e-6;
                case CustomYieldInstruction c: return !c.keepWaiting;
                case Coroutine other: return other.done;
                case AsyncOperation op: return op.isDone;
                default: return true;
            }
        }

        static void Step(Coroutine co)
        {
            co.frame = frame;
            while (!co.done)
            {
                IEnumerator top = co.stack.Peek();
                bool more = false;
                try { more = top.MoveNext(); }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    co.done = true;
                    return;
                }
                if (!more)
                {
                    co.stack.Pop();
                    co.done = co.stack.Count == 0;
                    continue;
                }
                if (top.Current is IEnumerator nested)
                {
                    co.stack.Push(nested);
                    continue;
                }
                co.wait = top.Current;
                if (co.wait is WaitForSeconds w) co.resumeAt = time + w.seconds;
                return;
            }
        }

        /// <summary>Runs an action of a stand-in (an SDK callback) on the next frame.</summary>
        internal static void Later(Action action) => later.Add((action, frame));

        internal static void AddInvoke(MonoBehaviour owner, string method, float delay) => invokes.Add((owner, method, time + delay));

        internal static void CancelInvoke(MonoBehaviour owner, string method) =>
            invokes.RemoveAll(i => i.owner == (object)owner && i.method == method);

        // ---- scenes and prefabs ----

        internal static void RequestScene(string name) => pendingScene = name;

        internal static AsyncOperation RequestSceneAsync(string name)
        {
            var op = new AsyncOperation { scene = name };
            sceneLoads.Add(op);
            return op;
        }

        static void LoadNow(string name)
        {
            if (!scenes.TryGetValue(name, out Action build))
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
                return;
            }
            foreach (GameObject go in SceneObjects)
                if (go.transform.parent == null && !go.keep) DestroyNow(go);
            suspend++;
            try { Guard(build); }
            finally { suspend--; }
            foreach (GameObject go in SceneObjects)
                if (go.transform.parent == null) Activate(go);
        }

        internal static GameObject LoadPrefab(string path)
        {
            if (prefabs.TryGetValue(path, out GameObject prefab)) return prefab;
            if (!prefabBuilders.TryGetValue(path, out Func<GameObject> build)) return null;
            buildingAsset = true;
            try { prefab = build(); }
            finally { buildingAsset = false; }
            return prefabs[path] = prefab;
        }

        // ---- Instantiate: a copy of the hierarchy, serialized fields copied, references into it remapped ----

        internal static Object Clone(Object original, Transform parent)
        {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<Object, Object>();
            suspend++;
            GameObject copy;
            try
            {
                copy = CopyTree(source, map);
                foreach (var pair in map)
                    if (pair.Key is Component c && !(c is Transform)) CopyFields(c, (Component)pair.Value, map);
                copy.name = source.name + "(Clone)";
                if (parent != null) copy.transform.SetParent(parent, false);
            }
            finally { suspend--; }
            Activate(copy);
            return map[original];
        }

        static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name) { active = source.active };
            map[source] = copy;
            Transform from = source.transform, to = copy.transform;
            map[from] = to;
            to.localPosition = from.localPosition;
            to.localScale = from.localScale;
            to.localRotation = from.localRotation;
            ((RectTransform)to).sizeDelta = ((RectTransform)from).sizeDelta;
            foreach (Component c in source.components.Where(c => !(c is Transform)))
            {
                var clone = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.Attach(clone);
                map[c] = clone;
            }
            foreach (Transform child in from.children)
                CopyTree(child.gameObject, map).transform.SetParent(to, false);
            return copy;
        }

        static readonly Dictionary<Type, FieldInfo[]> serialized = new Dictionary<Type, FieldInfo[]>();

        /// <summary>The fields Unity serializes: public or [SerializeField], not static, readonly or [NonSerialized], of a serializable type.</summary>
        static FieldInfo[] SerializedFields(Type type)
        {
            if (serialized.TryGetValue(type, out FieldInfo[] fields)) return fields;
            var list = new List<FieldInfo>();
            for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
                list.AddRange(t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(f => (f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute)) && Serializable(f.FieldType)));
            return serialized[type] = list.ToArray();
        }

        static bool Serializable(Type t)
        {
            if (t.IsArray) return Serializable(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serializable(t.GetGenericArguments()[0]);
            return t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)
                   || (t.IsDefined(typeof(SerializableAttribute), false) && t.Assembly != typeof(object).Assembly);
        }

        static void CopyFields(object from, object to, Dictionary<Object, Object> map)
        {
            foreach (FieldInfo f in SerializedFields(from.GetType())) f.SetValue(to, CopyValue(f.GetValue(from), map));
            FillEmptyCollections(to);
        }

        static object CopyValue(object value, Dictionary<Object, Object> map)
        {
            switch (value)
            {
                case null: return null;
                case Object o: return map.TryGetValue(o, out Object mapped) ? mapped : o;
                case string _: return value;
                case Array a:
                    Array arr = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                    for (int i = 0; i < a.Length; i++) arr.SetValue(CopyValue(a.GetValue(i), map), i);
                    return arr;
                case IList l when value.GetType().IsGenericType:
                    var list = (IList)Activator.CreateInstance(value.GetType());
                    foreach (object item in l) list.Add(CopyValue(item, map));
                    return list;
            }
            Type type = value.GetType();
            if (type.IsValueType) return value;
            object copy = Activator.CreateInstance(type, true);
            CopyFields(value, copy, map);
            return copy;
        }

        /// <summary>A null serialized list or array becomes empty, as Unity gives a scene object.</summary>
        internal static void FillEmptyCollections(object target)
        {
            foreach (FieldInfo f in SerializedFields(target.GetType()))
                if (f.GetValue(target) == null)
                {
                    if (f.FieldType.IsArray) f.SetValue(target, Array.CreateInstance(f.FieldType.GetElementType(), 0));
                    else if (f.FieldType.IsGenericType) f.SetValue(target, Activator.CreateInstance(f.FieldType));
                }
        }
    }
}
