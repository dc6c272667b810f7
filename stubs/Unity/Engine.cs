// Stand-in for the Unity engine: the player loop. Engine is the stand-in's own entry point (not Unity API):
// the player calls Frame(deltaTime) to run one frame; it also keeps every object, runs the life-cycle
// messages by reflection, coroutines, Invoke timers and Destroy at the end of the frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Component> components = new List<Component>();   // creation order
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
        static readonly List<(Object obj, double time)> destroyQueue = new List<(Object, double)>();
        static readonly List<MonoBehaviour> deferred = new List<MonoBehaviour>();
        static readonly List<MonoBehaviour> notStarted = new List<MonoBehaviour>();
        static int deferDepth;
        static bool inFrame, inEndOfFrame;

        class InvokeEntry { public MonoBehaviour mb; public string name; public double time; public float rate; public bool cancelled; }

        /// <summary>Exceptions thrown by game code inside engine callbacks; like Unity they are logged and the frame goes on.</summary>
        public static readonly List<Exception> Exceptions = new List<Exception>();

        // ================= public API for the player =================

        /// <summary>Drops every object, scene, registration, timer and coroutine; time and input back to zero;
        /// PlayerPrefs reloaded from its file. Static hooks (SceneManager.SceneBuilder) are kept.</summary>
        public static void Reset()
        {
            foreach (var go in objects) go.destroyed = true;
            foreach (var c in components) c.destroyed = true;
            objects.Clear(); components.Clear(); coroutines.Clear(); invokes.Clear();
            destroyQueue.Clear(); deferred.Clear(); notStarted.Clear(); deferDepth = 0; inFrame = inEndOfFrame = false;
            Exceptions.Clear();
            SceneManager.ResetState();
            Resources.ResetState();
            Time.ResetState();
            Input.ResetState();
            Physics.ResetState();
            Application.ResetState();
            PlayerPrefs.Load();
        }

        /// <summary>One engine frame of deltaTime seconds of game time.</summary>
        public static void Frame(float deltaTime)
        {
            inFrame = true;
            try
            {
                Time.frameCount++;
                Input.NextFrame();
                SceneManager.BuildPending();
                Time.Advance(deltaTime);
                RunStarts();
                while (Time.fixedTimeD + Time.fixedDeltaTime <= Time.timeD + 1e-7)
                {
                    Time.fixedTimeD += Time.fixedDeltaTime;
                    Time.inFixedStep = true;
                    try
                    {
                        foreach (var mb in Running()) if (mb.started && IsRunning(mb)) Call(mb, "FixedUpdate");
                        Physics.Step(Time.fixedDeltaTime);
                    }
                    finally { Time.inFixedStep = false; }
                }
                RunStarts();
                // Update, like FixedUpdate and LateUpdate, runs in component creation order.
                // Unity's Script Execution Order settings have no effect here.
                foreach (var mb in Running()) if (mb.started && IsRunning(mb)) Call(mb, "Update");
                RunInvokes();
                foreach (var anim in components.OfType<Animator>().ToArray()) anim.Tick();
                foreach (var c in coroutines.ToArray())
                    if (!c.done && !c.endOfFrame && Ready(c)) Step(c);
                foreach (var mb in Running()) if (mb.started && IsRunning(mb)) Call(mb, "LateUpdate");
                inEndOfFrame = true;
                foreach (var c in coroutines.ToArray())
                    if (!c.done && c.endOfFrame && Time.frameCount >= c.minFrame) Step(c);
                inEndOfFrame = false;
                coroutines.RemoveAll(c => c.done);
                var due = destroyQueue.Where(d => d.time <= Time.timeD).ToArray();
                destroyQueue.RemoveAll(d => d.time <= Time.timeD);
                foreach (var d in due) DestroyNow(d.obj);
            }
            finally { inFrame = inEndOfFrame = false; }
        }

        /// <summary>OnApplicationPause(paused) on every MonoBehaviour of an active object.</summary>
        public static void ApplicationPause(bool paused)
        {
            foreach (var mb in components.OfType<MonoBehaviour>().ToArray())
                if (!mb.destroyed && mb.awoken && !mb.gameObject.isAsset && mb.gameObject.activeInHierarchy)
                    CallMessage(mb, "OnApplicationPause", paused);
        }

        /// <summary>OnApplicationQuit on every MonoBehaviour of an active object, then PlayerPrefs.Save().</summary>
        public static void ApplicationQuit()
        {
            foreach (var mb in components.OfType<MonoBehaviour>().ToArray())
                if (!mb.destroyed && mb.awoken && !mb.gameObject.isAsset && mb.gameObject.activeInHierarchy)
                    CallMessage(mb, "OnApplicationQuit", null);
            PlayerPrefs.Save();
        }

        /// <summary>Every GameObject in the scenes (active or not), prefab assets excluded, in creation order.</summary>
        public static IEnumerable<GameObject> AllObjects() => objects.Where(g => !g.destroyed && !g.isAsset).ToArray();

        // ================= objects and life cycle =================

        internal static void RegisterObject(GameObject go)
        {
            go.sceneData = SceneManager.TargetScene;
            objects.Add(go);
        }

        internal static IEnumerable<Component> AllComponents => components;

        /// <summary>Moves an object and its children to a scene, or makes them prefab assets.</summary>
        internal static void MoveToScene(GameObject go, SceneData scene, bool asset)
        {
            go.sceneData = scene;
            go.isAsset = asset;
            foreach (var child in go.transform.children) MoveToScene(child.gameObject, scene, asset);
        }

        internal static void OnComponentRemoved(Component c) => components.RemoveAll(x => ReferenceEquals(x, c));

        internal static void OnComponentAdded(Component c)
        {
            components.Add(c);
            if (!(c is MonoBehaviour mb)) return;
            notStarted.Add(mb);
            if (deferDepth > 0) { mb.pending = true; deferred.Add(mb); }
            else Refresh(mb);
        }

        /// <summary>While deferred (scene build, Instantiate) new components wait; EndDefer runs their Awake/OnEnable in order.</summary>
        internal static void BeginDefer() => deferDepth++;
        internal static void EndDefer()
        {
            if (--deferDepth > 0) return;
            while (deferred.Count > 0)
            {
                var batch = deferred.ToArray();
                deferred.Clear();
                foreach (var mb in batch) mb.pending = false;
                foreach (var mb in batch) Refresh(mb);
            }
        }

        /// <summary>Brings a behaviour's messages in line with its state: Awake once it is first active,
        /// OnEnable/OnDisable as enabled-and-active changes; coroutines stop when its object goes inactive.</summary>
        internal static void Refresh(MonoBehaviour mb)
        {
            if (mb.destroyed || mb.pending) return;
            var go = mb.gameObject;
            if (go.isAsset || !go.activeInHierarchy)
            {
                if (mb.onEnableCalled) { mb.onEnableCalled = false; Call(mb, "OnDisable"); }
                StopCoroutines(mb, c => true);
                return;
            }
            if (!mb.awoken) { mb.awoken = true; Call(mb, "Awake"); }
            bool want = mb.enabledField && !mb.destroyed && go.activeInHierarchy;
            if (want && !mb.onEnableCalled) { mb.onEnableCalled = true; Call(mb, "OnEnable"); }
            else if (!want && mb.onEnableCalled) { mb.onEnableCalled = false; Call(mb, "OnDisable"); }
        }

        internal static void RefreshTree(GameObject go)
        {
            foreach (var c in go.components.ToArray()) if (c is MonoBehaviour mb) Refresh(mb);
            foreach (var child in go.transform.children.ToArray()) RefreshTree(child.gameObject);
        }

        static bool IsRunning(MonoBehaviour mb) =>
            !mb.destroyed && !mb.pending && mb.awoken && mb.enabledField && !mb.gameObject.isAsset && mb.gameObject.activeInHierarchy;

        static MonoBehaviour[] Running() => components.OfType<MonoBehaviour>().Where(IsRunning).ToArray();

        static void RunStarts()
        {
            while (true)
            {
                notStarted.RemoveAll(mb => mb.started || mb.destroyed);
                var toStart = notStarted.Where(IsRunning).ToArray();
                if (toStart.Length == 0) return;
                foreach (var mb in toStart)
                {
                    if (mb.started || !IsRunning(mb)) continue;
                    mb.started = true;
                    if (Call(mb, "Start") is IEnumerator routine) StartCoroutine(mb, routine, null);
                }
            }
        }

        // ================= destroy =================

        internal static void QueueDestroy(Object obj, float delay) => destroyQueue.Add((obj, Time.timeD + delay));

        internal static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            switch (obj)
            {
                case GameObject go:
                    var all = new List<GameObject>();
                    Collect(go, all);
                    foreach (var g in all)
                        foreach (var mb in g.components.OfType<MonoBehaviour>().ToArray())
                            if (mb.onEnableCalled) { mb.onEnableCalled = false; Call(mb, "OnDisable"); }
                    foreach (var g in all)
                        foreach (var mb in g.components.OfType<MonoBehaviour>().ToArray())
                        {
                            StopCoroutines(mb, c => true);
                            if (mb.awoken && !mb.destroyed) Call(mb, "OnDestroy");
                        }
                    foreach (var g in all)
                    {
                        g.destroyed = true;
                        foreach (var c in g.components) c.destroyed = true;
                    }
                    go.transform.parentT?.children.RemoveAll(t => ReferenceEquals(t, go.transform));
                    objects.RemoveAll(g => g.destroyed);
                    components.RemoveAll(c => c.destroyed);
                    break;
                case Transform _:
                    Debug.LogError("Destroying the transform component is not allowed.");
                    break;
                case Component comp:
                    if (comp is MonoBehaviour m)
                    {
                        if (m.onEnableCalled) { m.onEnableCalled = false; Call(m, "OnDisable"); }
                        StopCoroutines(m, c => true);
                        if (m.awoken) Call(m, "OnDestroy");
                    }
                    comp.destroyed = true;
                    comp.gameObject.components.RemoveAll(c => ReferenceEquals(c, comp));
                    components.RemoveAll(c => ReferenceEquals(c, comp));
                    break;
                default:
                    obj.destroyed = true;
                    break;
            }
        }

        static void Collect(GameObject go, List<GameObject> into)
        {
            into.Add(go);
            foreach (var child in go.transform.children) Collect(child.gameObject, into);
        }

        // ================= messages by reflection =================

        static readonly Dictionary<(Type, string), MethodInfo[]> methodCache = new Dictionary<(Type, string), MethodInfo[]>();

        static MethodInfo[] Methods(Type type, string name)
        {
            if (methodCache.TryGetValue((type, name), out var found)) return found;
            var list = new List<MethodInfo>();
            for (var t = type; t != null && t != typeof(Object); t = t.BaseType)
                list.AddRange(t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(m => m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethodDefinition));
            return methodCache[(type, name)] = list.ToArray();
        }

        /// <summary>Calls a parameterless message if the behaviour has it; exceptions are logged. Returns the method's result.</summary>
        static readonly Dictionary<(Type, string), MethodInfo> messageCache = new Dictionary<(Type, string), MethodInfo>();

        internal static object Call(MonoBehaviour mb, string name)
        {
            var key = (mb.GetType(), name);
            if (!messageCache.TryGetValue(key, out var m))
                messageCache[key] = m = Methods(mb.GetType(), name).FirstOrDefault(x => x.GetParameters().Length == 0);
            return m == null ? null : Invoke(mb, m, Array.Empty<object>());
        }

        /// <summary>SendMessage-style call: the first method of that name with no parameter or one (given value). True if found.</summary>
        internal static bool CallMessage(MonoBehaviour mb, string name, object value)
        {
            var m = Methods(mb.GetType(), name).FirstOrDefault(x =>
                x.GetParameters().Length == 0 || value == null || x.GetParameters()[0].ParameterType.IsInstanceOfType(value));
            if (m == null) return false;
            Invoke(mb, m, m.GetParameters().Length == 0 ? Array.Empty<object>() : new[] { value });
            return true;
        }

        internal static object InvokeMethod(MonoBehaviour mb, string name, object value)
        {
            // Without a parameterless method, this falls back to the first method of that name and
            // passes null as its one argument. Unity's Invoke only calls methods without
            // parameters.
            var m = Methods(mb.GetType(), name).FirstOrDefault(x => x.GetParameters().Length == (value == null ? 0 : 1))
                    ?? Methods(mb.GetType(), name).FirstOrDefault();
            if (m == null) { Debug.LogError($"Trying to Invoke method: {mb.GetType().Name}.{name} couldn't be called."); return null; }
            return Invoke(mb, m, m.GetParameters().Length == 0 ? Array.Empty<object>() : new[] { value });
        }

        static object Invoke(MonoBehaviour mb, MethodInfo m, object[] args)
        {
            try { return m.Invoke(mb, args); }
            catch (TargetInvocationException e) { LogException(e.InnerException); return null; }
        }

        internal static void LogException(Exception e)
        {
            Exceptions.Add(e);
            Debug.LogException(e);
        }

        // ================= coroutines =================

        internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator routine, string methodName)
        {
            if (routine == null) return null;
            if (mb.gameObject.isAsset || !mb.gameObject.activeInHierarchy)
            {
                Debug.LogError($"Coroutine couldn't be started because the the game object '{mb.name}' is inactive!");
                return null;
            }
            var c = new Coroutine { owner = mb, root = routine, methodName = methodName };
            c.stack.Push(routine);
            coroutines.Add(c);
            Step(c);
            return c;
        }

        internal static void StopCoroutines(MonoBehaviour mb, Func<Coroutine, bool> which)
        {
            foreach (var c in coroutines)
                if (c.owner == (object)mb && !c.done && which(c)) c.done = true;
        }

        static bool Ready(Coroutine c) =>
            Time.frameCount >= c.minFrame && Time.timeD >= c.resumeTime && (c.waitFor == null || c.waitFor.done)
            && (c.condition == null || c.condition());

        // A coroutine that ends resumes at once the ones waiting for it (yield return StartCoroutine(...)).
        static void Finish(Coroutine c)
        {
            c.done = true;
            foreach (var w in coroutines.ToArray())
                if (!w.done && w.waitFor == c) Step(w);
        }

        /// <summary>Runs the coroutine to its next yield and records what it waits for.</summary>
        static void Step(Coroutine c)
        {
            c.condition = null; c.waitFor = null; c.endOfFrame = false; c.resumeTime = 0;
            while (!c.done)
            {
                if (c.owner.destroyed) { c.done = true; return; }
                var top = c.stack.Peek();
                bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception e) { LogException(e); c.done = true; return; }
                if (c.done) return;
                if (!moved)
                {
                    c.stack.Pop();
                    if (c.stack.Count == 0) { Finish(c); return; }
                    continue;
                }
                object y = top.Current;
                c.minFrame = Time.frameCount + 1;
                switch (y)
                {
                    case IEnumerator nested: c.stack.Push(nested); continue;   // runs at once inside this coroutine
                    case WaitForSeconds w: c.resumeTime = Time.timeD + w.seconds; return;
                    case WaitForEndOfFrame _:
                        c.endOfFrame = true;
                        if (inFrame && !inEndOfFrame) c.minFrame = Time.frameCount;
                        return;
                    case Coroutine other: c.waitFor = other; return;
                    case AsyncOperation op: c.condition = () => op.isDone; return;
                    default: return;   // null, 0: next frame
                }
            }
        }

        // ================= Invoke =================

        internal static void AddInvoke(MonoBehaviour mb, string name, float time, float rate) =>
            invokes.Add(new InvokeEntry { mb = mb, name = name, time = Time.timeD + time, rate = rate });

        internal static void CancelInvoke(MonoBehaviour mb, string name)
        {
            foreach (var e in invokes) if (e.mb == (object)mb && (name == null || e.name == name)) e.cancelled = true;
            invokes.RemoveAll(e => e.cancelled);
        }

        internal static bool IsInvoking(MonoBehaviour mb, string name) =>
            invokes.Any(e => !e.cancelled && e.mb == (object)mb && (name == null || e.name == name));

        static void RunInvokes()
        {
            foreach (var e in invokes.ToArray())
            {
                if (e.cancelled) continue;
                if (e.mb.destroyed) { e.cancelled = true; continue; }
                if (Time.timeD < e.time) continue;
                if (e.rate > 0f) e.time += e.rate; else e.cancelled = true;
                InvokeMethod(e.mb, e.name, null);
            }
            invokes.RemoveAll(e => e.cancelled);
        }
    }
}
