// Stand-in for the Unity engine's player loop, scenes and assets, plus the small host-side API
// (not Unity's) that the example and the tests drive it with.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class EngineHost
    {
        public const float FrameTime = 1f / 60f;

        private static readonly List<GameObject> objects = new List<GameObject>();
        private static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        private static readonly List<Coroutine> coroutines = new List<Coroutine>();
        private static readonly List<Invocation> invocations = new List<Invocation>();
        private static readonly List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();
        private static List<Action> posted = new List<Action>();
        private static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        private static readonly Dictionary<string, Func<Object>> assets = new Dictionary<string, Func<Object>>();
        private static readonly Dictionary<string, Object> loadedAssets = new Dictionary<string, Object>();
        private static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        private static int buildDepth;
        private static readonly List<GameObject> built = new List<GameObject>();
        private static string pendingScene;
        private static AsyncOperation pendingAsync;

        public static readonly List<string> OpenedUrls = new List<string>();
        public static bool QuitRequested;
        public static string ActiveScene { get; private set; } = string.Empty;

        private class Invocation
        {
            public MonoBehaviour owner;
            public string method;
            public float time;
            public float repeat;
        }

        /// <summary>Every live object in the world, in creation order.</summary>
        public static IEnumerable<GameObject> Objects
        {
            get { return objects.Where(o => !o.destroyed).ToList(); }
        }

        public static void RegisterScene(string name, Action build)
        {
            scenes[name] = build;
        }

        public static void RegisterPrefab(string path, Func<GameObject> build)
        {
            string name = path.Substring(path.LastIndexOf('/') + 1);
            assets[path] = () => new GameObject(name, true) { prefabBuild = build };
        }

        public static void RegisterAsset(string path, Func<Object> make)
        {
            assets[path] = make;
        }

        internal static Object LoadAsset(string path)
        {
            if (!loadedAssets.TryGetValue(path, out Object asset) && assets.TryGetValue(path, out Func<Object> make))
            {
                asset = make();
                asset.name = asset.name ?? path.Substring(path.LastIndexOf('/') + 1);
                loadedAssets[path] = asset;
            }
            return asset;
        }

        internal static IEnumerable<Object> LoadAll(string folder)
        {
            string prefix = folder.TrimEnd('/') + "/";
            return assets.Keys.Where(k => k.StartsWith(prefix, StringComparison.Ordinal)).ToList().Select(LoadAsset);
        }

        /// <summary>Destroys the whole world and drops all queued work; registrations stay.</summary>
        public static void Reset()
        {
            for (int i = 0; i < 5 && objects.Count > 0; i++)
            {
                foreach (GameObject go in objects.Where(o => o.transform.parent == null).ToList())
                {
                    DestroyNow(go);
                }
            }
            objects.Clear();
            behaviours.Clear();
            coroutines.Clear();
            invocations.Clear();
            destroys.Clear();
            posted.Clear();
            pendingScene = null;
            pendingAsync = null;
            ActiveScene = string.Empty;
            OpenedUrls.Clear();
            QuitRequested = false;
            Time.Reset();
            Input.Reset();
            PlayerPrefs.DeleteAll();
            Random.InitState(0);
            RenderSettings.skybox = null;
        }

        public static void Run(float seconds)
        {
            // Runs whole fixed frames of 1/60 s, so 0.5 seconds gives 30 frames; Unity's frames
            // take real, varying time.
            int frames = Mathf.RoundToInt(seconds / FrameTime);
            for (int i = 0; i < frames; i++)
            {
                Frame();
            }
        }

        public static void Frame()
        {
            Time.Advance(FrameTime);
            Input.BeginFrame();
            List<Action> actions = posted;
            posted = new List<Action>();
            foreach (Action action in actions)
            {
                Guard(action);
            }
            for (int pass = 0; pass < 5; pass++)
            {
                MonoBehaviour[] toStart = behaviours.Where(b => b.enabledState && !b.started && !b.destroyed).ToArray();
                if (toStart.Length == 0)
                {
                    break;
                }
                foreach (MonoBehaviour b in toStart)
                {
                    if (b.enabledState && !b.started && !b.destroyed)
                    {
                        b.started = true;
                        Call(b, "Start", null);
                    }
                }
            }
            // FixedUpdate runs at most once per frame here, and not at all at time scale 0, while
            // Unity runs it as many times as the fixed timestep fits into the elapsed time.
            if (Time.timeScale > 0f)
            {
                RunPhase("FixedUpdate");
            }
            RunPhase("Update");
            RunInvokes();
            RunCoroutines(false);
            RunPhase("LateUpdate");
            RunCoroutines(true);
            foreach (KeyValuePair<Object, float> d in destroys.Where(d => d.Value <= Time.time).ToList())
            {
                destroys.Remove(d);
                DestroyNow(d.Key);
            }
            LoadPendingScene();
            Input.EndFrame();
        }

        public static void PressKey(KeyCode key)
        {
            Input.Press(key);
        }

        public static void SetAxis(string name, float value)
        {
            Input.SetAxis(name, value);
        }

        /// <summary>Runs the action at the start of the next frame.</summary>
        public static void Post(Action action)
        {
            posted.Add(action);
        }

        /// <summary>Android's UnitySendMessage: a message to an active object, found by name.</summary>
        public static void UnitySendMessage(string objectName, string method, string arg)
        {
            GameObject target = GameObject.Find(objectName);
            if (target == null)
            {
                Debug.LogError("UnitySendMessage: no object " + objectName);
                return;
            }
            target.SendMessage(method, arg);
        }

        internal static void Register(GameObject go)
        {
            objects.Add(go);
            if (buildDepth > 0)
            {
                built.Add(go);
            }
        }

        internal static void Added(MonoBehaviour b)
        {
            behaviours.Add(b);
            if (buildDepth > 0)
            {
                built.Add(b.gameObject);
            }
            Refresh(b.gameObject);
        }

        /// <summary>Builds objects as a scene file or prefab would: Awake and OnEnable come after the build.</summary>
        internal static GameObject Build(Func<GameObject> build)
        {
            buildDepth++;
            GameObject result;
            try
            {
                result = build();
            }
            finally
            {
                buildDepth--;
            }
            if (buildDepth == 0)
            {
                List<GameObject> list = built.ToList();
                built.Clear();
                foreach (GameObject go in list)
                {
                    Refresh(go);
                }
            }
            return result;
        }

        // Brings each behaviour in the hierarchy in line with its object's active state:
        // Awake once when first active, OnEnable/OnDisable when it changes.
        internal static void Refresh(GameObject root)
        {
            if (buildDepth > 0 || root.destroyed)
            {
                return;
            }
            foreach (Transform t in root.transform.Descendants(true).ToList())
            {
                GameObject go = t.gameObject;
                foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToList())
                {
                    if (b.destroyed)
                    {
                        continue;
                    }
                    if (go.activeInHierarchy && !b.awoken)
                    {
                        b.awoken = true;
                        Call(b, "Awake", null);
                    }
                    bool shouldBeEnabled = !b.destroyed && go.activeInHierarchy && b.enabled;
                    if (shouldBeEnabled && !b.enabledState)
                    {
                        b.enabledState = true;
                        Call(b, "OnEnable", null);
                    }
                    else if (!shouldBeEnabled && b.enabledState)
                    {
                        b.enabledState = false;
                        Call(b, "OnDisable", null);
                        if (!go.activeInHierarchy)
                        {
                            StopCoroutines(c => c.owner == b);
                        }
                    }
                }
            }
        }

        internal static void ScheduleDestroy(Object obj, float delay)
        {
            if (obj)
            {
                destroys.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (!obj)
            {
                return;
            }
            if (obj is GameObject go)
            {
                List<GameObject> list = go.transform.Descendants(true).Select(t => t.gameObject).ToList();
                List<MonoBehaviour> list2 = list.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
                foreach (MonoBehaviour b in list2.Where(b => b.enabledState))
                {
                    b.enabledState = false;
                    Call(b, "OnDisable", null);
                }
                foreach (MonoBehaviour b in list2.Where(b => b.awoken))
                {
                    Call(b, "OnDestroy", null);
                }
                go.transform.parent?.children.Remove(go.transform);
                foreach (GameObject o in list)
                {
                    o.destroyed = true;
                    o.components.ForEach(c => c.destroyed = true);
                    objects.Remove(o);
                }
                behaviours.RemoveAll(b => b.destroyed);
            }
            else if (obj is MonoBehaviour b)
            {
                if (b.enabledState)
                {
                    b.enabledState = false;
                    Call(b, "OnDisable", null);
                }
                if (b.awoken)
                {
                    Call(b, "OnDestroy", null);
                }
                b.destroyed = true;
                b.gameObject.components.Remove(b);
                behaviours.Remove(b);
            }
            else
            {
                obj.destroyed = true;
            }
        }

        internal static void RequestScene(string name, AsyncOperation op)
        {
            pendingScene = name;
            pendingAsync = op;
        }

        private static void LoadPendingScene()
        {
            if (pendingScene == null)
            {
                return;
            }
            if (pendingAsync != null && pendingAsync.progress < 0.9f)
            {
                // Progress climbs in steps of 0.3 per frame up to 0.9, instead of following real
                // loading as in Unity.
                pendingAsync.progress = Mathf.Min(0.9f, pendingAsync.progress + 0.3f);
                return;
            }
            if (pendingAsync != null && !pendingAsync.allowSceneActivation)
            {
                return;
            }
            string name = pendingScene;
            AsyncOperation op = pendingAsync;
            pendingScene = null;
            pendingAsync = null;
            if (!scenes.TryGetValue(name, out Action build))
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded: it is not registered");
                return;
            }
            foreach (GameObject go in objects.Where(o => o.transform.parent == null && !o.persistent).ToList())
            {
                DestroyNow(go);
            }
            ActiveScene = name;
            Build(() =>
            {
                build();
                return null;
            });
            if (op != null)
            {
                op.progress = 1f;
                op.isDone = true;
            }
        }

        private static void RunPhase(string method)
        {
            foreach (MonoBehaviour b in behaviours.ToArray())
            {
                if (b.enabledState && b.started && !b.destroyed)
                {
                    Call(b, method, null);
                }
            }
        }

        internal static void AddInvoke(MonoBehaviour owner, string method, float time, float repeat)
        {
            invocations.Add(new Invocation { owner = owner, method = method, time = Time.time + time, repeat = repeat });
        }

        internal static void CancelInvoke(MonoBehaviour owner, string method)
        {
            invocations.RemoveAll(i => i.owner == owner && i.method == method);
        }

        private static void RunInvokes()
        {
            invocations.RemoveAll(i => i.owner.destroyed);
            foreach (Invocation i in invocations.ToArray())
            {
                if (i.time > Time.time || !invocations.Contains(i))
                {
                    continue;
                }
                if (i.repeat > 0f)
                {
                    i.time += i.repeat;
                }
                else
                {
                    invocations.Remove(i);
                }
                Call(i.owner, i.method, null);
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine c = new Coroutine { owner = owner };
            c.stack.Push(routine);
            coroutines.Add(c);
            Advance(c);
            return c;
        }

        internal static void StopCoroutines(Predicate<Coroutine> match)
        {
            foreach (Coroutine c in coroutines.Where(c => match(c)).ToList())
            {
                c.done = true;
                coroutines.Remove(c);
            }
        }

        private static void RunCoroutines(bool endOfFrame)
        {
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (c.done || c.owner.destroyed)
                {
                    coroutines.Remove(c);
                }
                else if ((c.waitingFor is WaitForEndOfFrame) == endOfFrame && Ready(c))
                {
                    Advance(c);
                }
            }
        }

        private static bool Ready(Coroutine c)
        {
            switch (c.waitingFor)
            {
                case WaitForSeconds _:
                    return Time.time >= c.waitUntil;
                case Coroutine other:
                    return other.done;
                case AsyncOperation op:
                    return op.isDone;
                case WWW www:
                    return www.isDone;
                default:
                    return Time.frameCount > c.yieldFrame;
            }
        }

        // Runs the coroutine to its next yield; a nested IEnumerator runs inside it until it ends.
        private static void Advance(Coroutine c)
        {
            while (!c.done)
            {
                bool moved;
                IEnumerator top = c.stack.Peek();
                try
                {
                    moved = top.MoveNext();
                }
                catch (Exception e)
                {
                    Report(e);
                    moved = false;
                    c.stack.Clear();
                }
                if (!moved)
                {
                    if (c.stack.Count > 0)
                    {
                        c.stack.Pop();
                    }
                    if (c.stack.Count == 0)
                    {
                        c.done = true;
                        coroutines.Remove(c);
                    }
                    continue;
                }
                c.waitingFor = top.Current;
                c.yieldFrame = Time.frameCount;
                if (top.Current is IEnumerator nested)
                {
                    c.stack.Push(nested);
                    continue;
                }
                if (top.Current is WaitForSeconds wait)
                {
                    c.waitUntil = Time.time + wait.seconds;
                }
                return;
            }
        }

        /// <summary>Calls a script method by name (private ones too); false when the script has none.</summary>
        internal static bool Call(MonoBehaviour b, string method, object arg)
        {
            MethodInfo info = Find(b.GetType(), method, arg != null);
            if (info == null)
            {
                return false;
            }
            object[] args = info.GetParameters().Length == 0 ? null : new[] { Convert(arg, info.GetParameters()[0].ParameterType) };
            Guard(() => info.Invoke(b, args));
            return true;
        }

        private static MethodInfo Find(Type type, string method, bool withArg)
        {
            string key = type.FullName + "." + method + withArg;
            if (!methods.TryGetValue(key, out MethodInfo info))
            {
                for (Type t = type; t != null && info == null; t = t.BaseType)
                {
                    info = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .Where(m => m.Name == method && m.GetParameters().Length <= 1)
                        .OrderBy(m => m.GetParameters().Length == (withArg ? 1 : 0) ? 0 : 1).FirstOrDefault();
                }
                methods[key] = info;
            }
            return info;
        }

        private static object Convert(object arg, Type type)
        {
            if (arg == null || type.IsInstanceOfType(arg))
            {
                return arg;
            }
            if (type.IsEnum)
            {
                return Enum.Parse(type, arg.ToString());
            }
            return System.Convert.ChangeType(arg, type, CultureInfo.InvariantCulture);
        }

        private static void Guard(Action action)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                Report(e);
            }
        }

        // As in Unity, an exception in a script is logged and the loop goes on.
        private static void Report(Exception e)
        {
            while (e is TargetInvocationException && e.InnerException != null)
            {
                e = e.InnerException;
            }
            Debug.LogError(e);
        }
    }
}
