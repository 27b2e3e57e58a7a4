// Stand-in for the Unity engine's player loop: the host's entry points (scenes, frames, keys), messages sent by name, Invoke, coroutines and destruction.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>What the host program calls: the part of the engine that Unity itself would run.</summary>
    public static class Engine
    {
        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly Dictionary<string, Action> sceneBuilders = new Dictionary<string, Action>();
        static readonly Dictionary<(Type, string), MethodInfo> methodCache = new Dictionary<(Type, string), MethodInfo>();
        static readonly List<(MonoBehaviour owner, string method, float due, float repeat)> invokes = new List<(MonoBehaviour, string, float, float)>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<(Object obj, float due)> destroyQueue = new List<(Object, float)>();
        static bool building;
        internal static int cloning;
        static string pendingScene;
        static float fixedAccumulator;

        /// <summary>Seconds of one frame; the host may change it.</summary>
        public static float FrameTime = 1f / 60f;

        /// <summary>Every line that Debug wrote, and every exception a script threw (the engine logs it and goes on).</summary>
        public static readonly List<string> Log = new List<string>();
        public static readonly List<Exception> Exceptions = new List<Exception>();

        /// <summary>Runs after every physics step; the 2D physics stand-in sets it.</summary>
        internal static Action<float> PhysicsStep;

        /// <summary>Called by Reset so that other parts of the stand-in (physics, the Java side) forget their state.</summary>
        internal static event Action OnReset;

        public static void RegisterScene(string name, Action builder) => sceneBuilders[name] = builder;

        /// <summary>Destroys everything, clears time, input and recorded state, and keeps the player's files under the given folder.</summary>
        public static void Reset(string persistentDataPath)
        {
            foreach (GameObject go in objects.ToArray())
            {
                if (go.transform.parent == null && !go.destroyed) DestroyNow(go);
            }
            objects.Clear();
            behaviours.Clear();
            invokes.Clear();
            coroutines.Clear();
            destroyQueue.Clear();
            pendingScene = null;
            fixedAccumulator = 0;
            Log.Clear();
            Exceptions.Clear();
            Time.Reset();
            // A fixed seed, so a start of the host or a test plays the same game each time.
            Random.generator = new System.Random(0);
            Input.Reset();
            Application.Reset(persistentDataPath);
            PlayerPrefs.Reload();
            SceneManager.Reset();
            OnReset?.Invoke();
        }

        /// <summary>Loads a scene at once, as the player does at start-up.</summary>
        public static void LoadFirstScene(string name)
        {
            pendingScene = name;
            LoadPendingScene();
        }

        /// <summary>A GameObject that is not in any scene: it gets no messages, and Instantiate makes live copies of it.</summary>
        public static GameObject Prefab(string name)
        {
            var go = new GameObject(name);
            go.isPrefab = true;
            go.activated = false;
            return go;
        }

        /// <summary>The key is down for the next frame and up the frame after.</summary>
        public static void PressKey(KeyCode key) => Input.Press(key);

        /// <summary>The fingers on the screen until set again (none lifts them all).</summary>
        public static void SetTouches(params Vector2[] positions) => Input.SetTouches(positions);

        /// <summary>Runs frames until the game time (unscaled) has advanced by the given seconds.</summary>
        public static void Run(float seconds)
        {
            int frames = Math.Max(1, (int)Math.Round(seconds / FrameTime));
            for (int i = 0; i < frames; i++) Step();
        }

        /// <summary>Sends OnApplicationPause to every live script, as the player does when the app is left or resumed.</summary>
        public static void ApplicationPause(bool paused) => SendToLive("OnApplicationPause", paused);

        /// <summary>The player closes the program: OnApplicationQuit to every live script, then every object is destroyed with its messages and the preferences are written.</summary>
        public static void Quit()
        {
            SendToLive("OnApplicationQuit", null);
            foreach (GameObject go in objects.ToArray())
            {
                if (go.transform.parent == null && !go.destroyed && IsLive(go)) DestroyNow(go);
            }
            PlayerPrefs.Save();
        }

        /// <summary>The live objects of the loaded scenes, parents before children.</summary>
        public static IEnumerable<GameObject> SceneObjects() =>
            objects.Where(go => go.transform.parent == null && IsLive(go)).ToArray().SelectMany(go => Descendants(go, true));

        /// <summary>One frame: fixed steps with physics, Start, Update, Invoke, coroutines, LateUpdate, end of frame, destruction, scene loading.</summary>
        public static void Step()
        {
            Time.BeginFrame(FrameTime);
            Input.BeginFrame();

            fixedAccumulator += Time.deltaTime;
            while (fixedAccumulator >= Time.fixedDeltaTime && Time.fixedDeltaTime > 0)
            {
                fixedAccumulator -= Time.fixedDeltaTime;
                Time.inFixedStep = true;
                CallAll("FixedUpdate");
                PhysicsStep?.Invoke(Time.fixedDeltaTime);
                Time.inFixedStep = false;
            }

            foreach (MonoBehaviour b in behaviours.ToArray())
            {
                if (!b.started && b.awoken && b.isActiveAndEnabled && IsLive(b.gameObject))
                {
                    b.started = true;
                    Send(b, "Start", null);
                }
            }
            CallAll("Update");
            RunInvokes();
            RunCoroutines(false);
            CallAll("LateUpdate");
            RunCoroutines(true);
            RunDestroyQueue();
            if (pendingScene != null) LoadPendingScene();
        }

        /// <summary>The message to every live, active and enabled script, started or not.</summary>
        static void SendToLive(string message, object arg)
        {
            foreach (MonoBehaviour b in behaviours.ToArray())
            {
                if (b.isActiveAndEnabled && IsLive(b.gameObject)) Send(b, message, arg);
            }
        }

        static void CallAll(string message)
        {
            foreach (MonoBehaviour b in behaviours.ToArray())
            {
                if (b.started && b.isActiveAndEnabled && IsLive(b.gameObject)) Send(b, message, null);
            }
        }

        // ---- objects and messages ----

        internal static bool IsLive(GameObject go) => !go.destroyed && !go.transform.root.gameObject.isPrefab;

        internal static void Register(GameObject go)
        {
            objects.Add(go);
            go.activated = !building && cloning == 0;
        }

        internal static IEnumerable<GameObject> Descendants(GameObject go, bool includeInactive)
        {
            if (!includeInactive && !go.activeInHierarchy) yield break;
            yield return go;
            foreach (Transform child in go.transform.children.ToArray())
            {
                foreach (GameObject d in Descendants(child.gameObject, includeInactive)) yield return d;
            }
        }

        static MethodInfo FindMethod(Type type, string name)
        {
            if (methodCache.TryGetValue((type, name), out MethodInfo found)) return found;
            for (Type t = type; t != null && found == null; t = t.BaseType)
            {
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name);
            }
            methodCache[(type, name)] = found;
            return found;
        }

        /// <summary>Calls the named method of a script if it has one, with or without the argument as the method takes; false when there is none.</summary>
        internal static bool Send(MonoBehaviour target, string name, object arg)
        {
            MethodInfo m = FindMethod(target.GetType(), name);
            if (m == null) return false;
            try
            {
                object[] args = m.GetParameters().Length == 0 ? null : new[] { arg };
                object result = m.Invoke(target, args);
                if (result is IEnumerator routine) StartCoroutine(target, routine);
            }
            catch (TargetInvocationException e)
            {
                ReportException(e.InnerException);
            }
            return true;
        }

        public static void ReportException(Exception e)
        {
            Exceptions.Add(e);
            Debug.LogError(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
        }

        /// <summary>As the Java side's UnitySendMessage: the method on every script of the active object with that name.</summary>
        public static void SendMessage(string objectName, string method, object arg)
        {
            GameObject go = GameObject.Find(objectName);
            bool received = false;
            if (go != null)
            {
                foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToArray()) received |= Send(b, method, arg);
            }
            if (!received) Debug.LogError("SendMessage " + method + " has no receiver on " + objectName + "!");
        }

        internal static void ComponentAdded(Component c)
        {
            if (!(c is MonoBehaviour b)) return;
            behaviours.Add(b);
            GameObject go = c.gameObject;
            if (!building && cloning == 0 && go.activated && go.activeInHierarchy && IsLive(go)) Wake(b);
        }

        static void Wake(MonoBehaviour b)
        {
            if (!b.awoken)
            {
                b.awoken = true;
                Send(b, "Awake", null);
            }
            if (b.enabled && !b.destroyed && b.gameObject.activeInHierarchy) Send(b, "OnEnable", null);
        }

        /// <summary>The object became active in the hierarchy: Awake and OnEnable on it and its active children.</summary>
        internal static void Activate(GameObject go)
        {
            if (building || cloning > 0 || !IsLive(go)) return;
            foreach (GameObject o in Descendants(go, false).ToArray())
            {
                if (o.destroyed || !o.activeInHierarchy || o.activated) continue;
                o.activated = true;
                foreach (MonoBehaviour b in o.components.OfType<MonoBehaviour>().ToArray())
                {
                    if (!b.destroyed && o.activeInHierarchy) Wake(b);
                }
            }
        }

        /// <summary>The object went inactive in the hierarchy: OnDisable on the scripts that were enabled, and their coroutines stop.</summary>
        internal static void Deactivated(GameObject go)
        {
            foreach (GameObject o in ActivatedBelow(go).ToArray())
            {
                o.activated = false;
                foreach (MonoBehaviour b in o.components.OfType<MonoBehaviour>().ToArray())
                {
                    StopCoroutines(b);
                    if (b.enabled && b.awoken) Send(b, "OnDisable", null);
                }
            }
        }

        static IEnumerable<GameObject> ActivatedBelow(GameObject go)
        {
            if (!go.activated) yield break;
            yield return go;
            foreach (Transform child in go.transform.children.ToArray())
            {
                foreach (GameObject d in ActivatedBelow(child.gameObject)) yield return d;
            }
        }

        internal static void Reparented(GameObject go, bool wasActive)
        {
            bool active = go.activeInHierarchy;
            if (wasActive && !active) Deactivated(go);
            else if (active && !go.activated) Activate(go);
        }

        internal static void EnabledChanged(Behaviour b, bool enabled)
        {
            if (!(b is MonoBehaviour m) || !IsLive(b.gameObject)) return;
            if (enabled) Wake(m);
            else Send(m, "OnDisable", null);
        }

        // ---- scenes ----

        internal static void RequestScene(string name) => pendingScene = name;

        static void LoadPendingScene()
        {
            string name = pendingScene;
            pendingScene = null;
            if (!sceneBuilders.TryGetValue(name, out Action builder))
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings.");
                return;
            }
            string previous = SceneManager.activeName;
            foreach (GameObject go in objects.ToArray())
            {
                if (go.transform.parent == null && !go.persistent && !go.destroyed && IsLive(go)) DestroyNow(go);
            }
            destroyQueue.RemoveAll(d => d.obj.destroyed);
            // The last scene's prefabs never run; Instantiate copies them without the lists.
            objects.RemoveAll(go => !IsLive(go));
            behaviours.RemoveAll(b => !IsLive(b.gameObject));
            if (previous != null) SceneManager.RaiseUnloaded(previous);
            SceneManager.activeName = name;
            Time.LevelLoaded();
            building = true;
            try
            {
                builder();
            }
            finally
            {
                building = false;
            }
            foreach (GameObject go in objects.ToArray())
            {
                if (go.transform.parent == null && go.activeSelf && !go.activated && IsLive(go)) Activate(go);
            }
            SceneManager.RaiseLoaded(name);
        }

        // ---- Invoke and coroutines ----

        internal static void AddInvoke(MonoBehaviour owner, string method, float time, float repeat) =>
            invokes.Add((owner, method, Time.time + time, repeat));

        internal static void CancelInvoke(MonoBehaviour owner, string method) =>
            invokes.RemoveAll(i => i.owner == (object)owner && (method == null || i.method == method));

        static void RunInvokes()
        {
            var due = invokes.Where(i => i.due <= Time.time).ToList();
            foreach (var i in due)
            {
                int index = invokes.IndexOf(i);
                if (index < 0) continue;
                if (i.repeat > 0) invokes[index] = (i.owner, i.method, i.due + i.repeat, i.repeat);
                else invokes.RemoveAt(index);
                if (!i.owner.destroyed) Send(i.owner, i.method, null);
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var c = new Coroutine { owner = owner };
            c.stack.Push(routine);
            coroutines.Add(c);
            Advance(c);
            return c;
        }

        internal static void StopCoroutines(MonoBehaviour owner)
        {
            foreach (Coroutine c in coroutines.Where(c => c.owner == (object)owner)) c.done = true;
            coroutines.RemoveAll(c => c.owner == (object)owner);
        }

        static void RunCoroutines(bool endOfFrame)
        {
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (c.done) continue;
                bool waitsForEnd = c.waiting is WaitForEndOfFrame;
                if (waitsForEnd != endOfFrame) continue;
                if (c.waiting is Coroutine inner && !inner.done) continue;
                Advance(c);
            }
            coroutines.RemoveAll(c => c.done);
        }

        static void Advance(Coroutine c)
        {
            while (c.stack.Count > 0)
            {
                if (c.owner.destroyed) break;
                IEnumerator top = c.stack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception e)
                {
                    ReportException(e);
                    break;
                }
                if (!more)
                {
                    c.stack.Pop();
                    continue;
                }
                if (top.Current is IEnumerator nested)
                {
                    c.stack.Push(nested);
                    continue;
                }
                c.waiting = top.Current;
                return;
            }
            c.done = true;
        }

        // ---- destruction ----

        internal static void Destroy(Object obj, float t)
        {
            if (Object.IsNull(obj) || obj.destroyQueued) return;
            obj.destroyQueued = t <= 0;
            destroyQueue.Add((obj, Time.time + t));
        }

        static void RunDestroyQueue()
        {
            var due = destroyQueue.Where(d => d.due <= Time.time).ToList();
            destroyQueue.RemoveAll(d => d.due <= Time.time);
            foreach (var d in due) DestroyNow(d.obj);
        }

        internal static void DestroyNow(Object obj)
        {
            if (Object.IsNull(obj)) return;
            switch (obj)
            {
                case GameObject go:
                    if (go.activeInHierarchy) Deactivated(go);
                    foreach (GameObject o in Descendants(go, true).Reverse().ToArray()) Dispose(o);
                    go.transform.parent?.children.Remove(go.transform);
                    break;
                case Component c:
                    if (c is MonoBehaviour b && b.enabled && c.gameObject.activated && c.gameObject.activeInHierarchy) Send(b, "OnDisable", null);
                    DisposeComponent(c);
                    c.gameObject.components.Remove(c);
                    break;
                default:
                    obj.destroyed = true;
                    break;
            }
        }

        static void Dispose(GameObject go)
        {
            foreach (Component c in go.components.ToArray()) DisposeComponent(c);
            go.destroyed = true;
            objects.Remove(go);
        }

        static void DisposeComponent(Component c)
        {
            if (c is MonoBehaviour b)
            {
                if (b.awoken) Send(b, "OnDestroy", null);
                behaviours.Remove(b);
                CancelInvoke(b, null);
                StopCoroutines(b);
            }
            c.destroyed = true;
        }
    }
}
