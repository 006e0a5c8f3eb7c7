// Stand-in for the game engine's player loop: the world of objects, lifecycle messages, frames, coroutines, invokes and scene switches.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class YieldInstruction { }
    public class WaitForSeconds : YieldInstruction { internal float seconds; public WaitForSeconds(float seconds) { this.seconds = seconds; } }
    public class WaitForSecondsRealtime : YieldInstruction { internal float seconds; public WaitForSecondsRealtime(float seconds) { this.seconds = seconds; } }
    public class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal long resumeFrame;
        internal double resumeTime, resumeRealtime;
        internal bool done;
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float timeScale { get; set; } = 1f;
        public static float fixedDeltaTime { get; set; } = 0.02f;
    }

    /// <summary>The host's handle on the engine: scenes, frames and the world's objects.</summary>
    public static class Host
    {
        static readonly List<GameObject> all = new List<GameObject>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<(MonoBehaviour owner, string method, double due)> invokes = new List<(MonoBehaviour, string, double)>();
        static readonly List<Object> destroyQueue = new List<Object>();
        static readonly Dictionary<string, (int index, Action build)> scenes = new Dictionary<string, (int, Action)>();
        static readonly Dictionary<(Type, string, int), MethodInfo> methodCache = new Dictionary<(Type, string, int), MethodInfo>();
        static long nextId;
        static double physicsTime;
        internal static double scaledTime, realTime;
        internal static long frame;
        internal static bool building;
        internal static string pendingScene;
        internal static AsyncOperation pendingAsync;
        internal static (string name, int index) activeScene;

        internal static long Register(GameObject go) { all.Add(go); return nextId++; }
        internal static List<GameObject> LiveObjects() => all.Where(g => g.InWorld && !g.pendingDestroy).ToList();
        public static IReadOnlyList<GameObject> Objects => LiveObjects();
        public static string ActiveScene => activeScene.name;

        public static void RegisterScene(string name, int buildIndex, Action build) => scenes[name] = (buildIndex, build);
        internal static string SceneName(int index) => scenes.First(s => s.Value.index == index).Key;

        /// <summary>Makes an object that is a prefab: it is not in the world, only copied from.</summary>
        public static GameObject Prefab(string name, params Type[] types)
        {
            var go = new GameObject(name, types);
            go.isAsset = true;
            return go;
        }

        /// <summary>Empties the world, the clock and the input, as at a fresh start.</summary>
        public static void Reset()
        {
            foreach (GameObject go in all.ToList()) if (!go.destroyed && go.transform.parent == null) DestroyNow(go, go.InWorld);
            all.Clear(); coroutines.Clear(); invokes.Clear(); destroyQueue.Clear();
            Physics2D.Reset();
            pendingScene = null; pendingAsync = null; activeScene = default;
            scaledTime = realTime = physicsTime = 0; frame = 0;
            Time.timeScale = 1f; Time.fixedDeltaTime = 0.02f; Time.deltaTime = 0;
            Input.Reset();
        }

        /// <summary>Switches to the scene now: the old one is torn down, the new one built and woken.</summary>
        public static void LoadScene(string name)
        {
            pendingScene = null; pendingAsync = null;
            foreach (GameObject go in all.ToList())
                if (go.InWorld && go.transform.parent == null && !go.keepOnLoad) DestroyNow(go, true);
            all.RemoveAll(g => g.destroyed);
            Physics2D.Reset();
            var scene = scenes[name];
            activeScene = (name, scene.index);
            building = true;
            try { scene.build(); } finally { building = false; }
            foreach (GameObject go in all.ToList()) if (go.transform.parent == null) SyncActive(go);
        }

        public static void Run(float seconds) { for (float t = 0; t < seconds - 1e-6f; t += 1f / 60f) Frame(1f / 60f); }

        public static void Frame(float dt)
        {
            frame++;
            Time.deltaTime = dt * Time.timeScale;
            scaledTime += Time.deltaTime;
            realTime += dt;
            RunStarts();
            if (Time.fixedDeltaTime > 0)
            {
                float frameDelta = Time.deltaTime;
                Time.deltaTime = Time.fixedDeltaTime;
                // Nothing caps how much time one frame may advance, unlike Unity's
                // Time.maximumDeltaTime, so a long dt runs every fixed step it covers.
                while (physicsTime + Time.fixedDeltaTime <= scaledTime + 1e-7)
                {
                    physicsTime += Time.fixedDeltaTime;
                    // Behaviours get no FixedUpdate message here, and only the physics world
                    // steps; Unity calls FixedUpdate on each enabled behaviour every fixed step.
                    Physics2D.Step(Time.fixedDeltaTime);
                }
                Time.deltaTime = frameDelta;
            }
            else physicsTime = scaledTime;
            // Only Update is sent. LateUpdate, which Unity calls on each enabled behaviour after
            // all Updates and coroutines, is never sent.
            foreach (MonoBehaviour mb in Behaviours()) if (mb.started && mb.enabledNotified) Send(mb, "Update");
            foreach (Coroutine c in coroutines.ToList())
                if (!c.done && frame >= c.resumeFrame && scaledTime >= c.resumeTime && realTime >= c.resumeRealtime) AdvanceCoroutine(c);
            coroutines.RemoveAll(c => c.done);
            foreach (var inv in invokes.Where(i => i.due <= scaledTime + 1e-7).ToList())
            {
                invokes.Remove(inv);
                if (inv.owner) Send(inv.owner, inv.method);
            }
            Input.EndFrame();
            FlushDestroys();
            if (pendingAsync != null) pendingAsync.Tick();
            if (pendingScene != null) LoadScene(pendingScene);
        }

        static List<MonoBehaviour> Behaviours() => LiveObjects().SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();

        static void RunStarts()
        {
            for (int pass = 0; pass < 4; pass++)
            {
                var pending = Behaviours().Where(mb => !mb.started && mb.enabledNotified).ToList();
                if (pending.Count == 0) return;
                foreach (MonoBehaviour mb in pending) if (!mb.started && mb.enabledNotified && !mb.destroyed) { mb.started = true; Send(mb, "Start"); }
            }
        }

        internal static void Wake(MonoBehaviour mb)
        {
            if (building || !mb.gameObject.InWorld) return;
            Awaken(mb);
            SyncEnabled(mb);
        }
        static void Awaken(MonoBehaviour mb) { if (!mb.awoken) { mb.awoken = true; Send(mb, "Awake"); } }

        internal static void SyncEnabled(MonoBehaviour mb)
        {
            bool on = mb.awoken && mb.enabled && mb.gameObject.notifiedActive && !mb.destroyed;
            if (on == mb.enabledNotified) return;
            mb.enabledNotified = on;
            if (on) Send(mb, "OnEnable");
            else { Send(mb, "OnDisable"); StopCoroutines(mb); }
        }

        /// <summary>Brings OnEnable/OnDisable (and a first Awake) in line with the object's activity, children too.</summary>
        internal static void SyncActive(GameObject go)
        {
            if (building) return;
            bool now = go.activeInHierarchy && go.InWorld;
            if (now != go.notifiedActive)
            {
                go.notifiedActive = now;
                foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToList())
                {
                    if (now) Awaken(mb);
                    SyncEnabled(mb);
                }
            }
            foreach (Transform child in go.transform.children.ToList()) SyncActive(child.gameObject);
        }

        internal static void QueueDestroy(Object obj)
        {
            if (obj is GameObject g) QueueDestroyTree(g);
            else obj.pendingDestroy = true;
            destroyQueue.Add(obj);
        }
        static void QueueDestroyTree(GameObject g) { g.pendingDestroy = true; foreach (Transform t in g.transform.children) QueueDestroyTree(t.gameObject); }

        static void FlushDestroys()
        {
            foreach (Object obj in destroyQueue.ToList())
            {
                if (obj.destroyed) continue;
                if (obj is GameObject go) DestroyNow(go, true);
                else if (obj is Component c)
                {
                    if (c is MonoBehaviour mb) Retire(mb, true);
                    c.destroyed = true;
                    c.gameObject.components.Remove(c);
                }
            }
            destroyQueue.Clear();
            all.RemoveAll(g => g.destroyed);
        }

        static void DestroyNow(GameObject go, bool notify)
        {
            go.transform.parent?.children.Remove(go.transform);
            DestroyTree(go, notify);
        }
        static void DestroyTree(GameObject go, bool notify)
        {
            foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToList()) Retire(mb, notify);
            foreach (Component c in go.components) c.destroyed = true;
            go.destroyed = true;
            go.notifiedActive = false;
            foreach (Transform child in go.transform.children.ToList()) DestroyTree(child.gameObject, notify);
        }

        /// <summary>A behaviour going away: OnDisable and OnDestroy where due, and its coroutines and invokes end.</summary>
        static void Retire(MonoBehaviour mb, bool notify)
        {
            if (notify && mb.enabledNotified) Send(mb, "OnDisable");
            if (notify && mb.awoken) Send(mb, "OnDestroy");
            mb.enabledNotified = false;
            StopCoroutines(mb);
            invokes.RemoveAll(i => i.owner == (object)mb);
        }

        internal static void AdvanceCoroutine(Coroutine c)
        {
            bool more;
            try { more = c.routine.MoveNext(); }
            catch (Exception e) { Report(c.owner, "coroutine", e); more = false; }
            if (!more) { c.done = true; coroutines.Remove(c); return; }
            if (!coroutines.Contains(c)) coroutines.Add(c);
            c.resumeFrame = frame + 1;
            c.resumeTime = 0; c.resumeRealtime = 0;
            // Only these two waits are recognised. Anything else yielded, such as another
            // Coroutine, resumes next frame, whereas Unity waits for a yielded coroutine to
            // finish.
            if (c.routine.Current is WaitForSeconds w) c.resumeTime = scaledTime + w.seconds - 1e-7;
            else if (c.routine.Current is WaitForSecondsRealtime r) c.resumeRealtime = realTime + r.seconds - 1e-7;
        }
        internal static void StopCoroutines(MonoBehaviour mb) { foreach (Coroutine c in coroutines.Where(c => c.owner == (object)mb)) c.done = true; }

        internal static void AddInvoke(MonoBehaviour mb, string method, float delay) => invokes.Add((mb, method, scaledTime + delay));
        internal static void CancelInvokes(MonoBehaviour mb, string method) => invokes.RemoveAll(i => i.owner == (object)mb && (method == null || i.method == method));

        /// <summary>Calls a message by name on a behaviour, private and inherited methods included; a script's exception is printed.</summary>
        public static void Send(MonoBehaviour mb, string method, params object[] args)
        {
            MethodInfo m = Find(mb.GetType(), method, args.Length);
            if (m == null) return;
            try { m.Invoke(mb, args); }
            catch (TargetInvocationException e) { Report(mb, method, e.InnerException); }
        }
        internal static MethodInfo Find(Type type, string method, int argc)
        {
            if (methodCache.TryGetValue((type, method, argc), out MethodInfo found)) return found;
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == method && x.GetParameters().Length == argc);
                if (found != null) break;
            }
            return methodCache[(type, method, argc)] = found;
        }
        static void Report(MonoBehaviour mb, string where, Exception e) =>
            Console.WriteLine($"Exception in {mb.GetType().Name}.{where} on '{mb.gameObject?.name}': {e.GetType().Name}: {e.Message}{Environment.NewLine}{e.StackTrace?.Split('\n').FirstOrDefault()?.Trim()}");
    }
}
