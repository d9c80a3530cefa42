// Stand-in for the Unity player loop (the host engine is not rebuilt): Host.Frame runs one frame,
// Host.Press presses a key for the next frame, Host.Reset starts an empty scene.
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Host
    {
        class Timer { public MonoBehaviour owner; public string method; public double due; public float repeat; }

        // Unity's main-thread context: what a script awaits resumes in a later frame, on the loop.
        class MainThread : SynchronizationContext
        {
            readonly ConcurrentQueue<(SendOrPostCallback, object)> posted = new ConcurrentQueue<(SendOrPostCallback, object)>();
            public override void Post(SendOrPostCallback d, object state) => posted.Enqueue((d, state));
            public void Run() { while (posted.TryDequeue(out var p)) p.Item1(p.Item2); }
        }

        static readonly MainThread mainThread = new MainThread();

        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<Timer> timers = new List<Timer>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        internal static string sceneToLoad;
        static double now;
        static int frame;

        public static void Press(KeyCode key) => Input.down.Add(key);

        public static void Reset(string sceneName)
        {
            foreach (GameObject g in GameObject.all) { g.destroyed = true; g.comps.ForEach(c => c.destroyed = true); }
            GameObject.all.Clear();
            coroutines.Clear();
            timers.Clear();
            destroyQueue.Clear();
            Input.down.Clear();
            DG.Tweening.DOTween.Clear();
            sceneToLoad = null;
            now = 0;
            Time.deltaTime = 0;
            SceneManager.Open(sceneName, true);
        }

        public static void Frame(float deltaTime)
        {
            SynchronizationContext outer = SynchronizationContext.Current;
            SynchronizationContext.SetSynchronizationContext(mainThread);
            try { Loop(deltaTime); } finally { SynchronizationContext.SetSynchronizationContext(outer); }
        }

        static void Loop(float deltaTime)
        {
            frame++;
            now += deltaTime;
            Time.deltaTime = deltaTime;
            foreach (MonoBehaviour b in Behaviours().Where(b => !b.started))
                if (b.isActiveAndEnabled) { b.started = true; Call(b, "Start"); }
            foreach (MonoBehaviour b in Behaviours().Where(b => b.started)) if (b.isActiveAndEnabled) Call(b, "Update");
            foreach (Coroutine c in coroutines.ToList())
            {
                if (c.owner.destroyed) coroutines.Remove(c);
                else if (coroutines.Contains(c) && c.owner.isActiveAndEnabled && frame > c.frame && Ready(c)) Step(c);
            }
            foreach (Timer t in timers.ToList())
            {
                if (t.owner.destroyed) timers.Remove(t);
                else if (now >= t.due)
                {
                    if (t.repeat < 0) timers.Remove(t); else t.due += t.repeat;
                    Call(t.owner, t.method);
                }
            }
            mainThread.Run();
            DG.Tweening.DOTween.Update(deltaTime);
            // Here non-kinematic bodies only move by their set velocity, with no gravity or
            // collisions; Unity's physics also applies gravity to a Rigidbody that uses it, which
            // is the default.
            foreach (Rigidbody rb in Components<Rigidbody>().Where(r => !r.isKinematic)) rb.transform.position += rb.velocity * deltaTime;
            foreach (MonoBehaviour b in Behaviours().Where(b => b.started)) if (b.isActiveAndEnabled) Call(b, "LateUpdate");
            // Here OnWillRenderObject runs once per enabled camera for every enabled renderer on
            // an active object, whether it is in view or not; Unity calls it only for cameras that
            // see the object.
            foreach (Renderer r in Components<Renderer>().Where(r => r.enabled))
                foreach (Camera cam in Components<Camera>().Where(c => c.enabled))
                {
                    Camera.current = cam;
                    foreach (MonoBehaviour b in r.gameObject.comps.OfType<MonoBehaviour>()) if (b.isActiveAndEnabled) Call(b, "OnWillRenderObject");
                }
            Camera.current = null;
            foreach (Object o in destroyQueue.ToList()) Kill(o);
            destroyQueue.Clear();
            GameObject.all.RemoveAll(g => g.destroyed);
            Input.down.Clear();
            if (sceneToLoad != null)
            {
                string name = sceneToLoad;
                sceneToLoad = null;
                foreach (GameObject g in GameObject.all) Kill(g);
                GameObject.all.Clear();
                SceneManager.Open(name, false);
            }
        }

        static List<MonoBehaviour> Behaviours() => GameObject.all.SelectMany(g => g.comps).OfType<MonoBehaviour>().ToList();

        static IEnumerable<T> Components<T>() where T : Component =>
            GameObject.all.Where(g => g.activeInHierarchy).SelectMany(g => g.comps).OfType<T>().ToList();

        /// <summary>
        /// A behaviour destroyed on its own gets only OnDisable here; Unity follows that with
        /// OnDestroy.
        /// </summary>
        static void Kill(Object o)
        {
            if (o.destroyed) return;
            if (o is GameObject g)
            {
                if (g.activeInHierarchy) g.Propagate(false);
                g.destroyed = true;
                foreach (Transform child in g.transform.children.ToList()) Kill(child.gameObject);
                g.transform.parentT?.children.Remove(g.transform);
                foreach (Component c in g.comps) c.destroyed = true;
            }
            else if (o is MonoBehaviour b && b.isActiveAndEnabled) Call(b, "OnDisable");
            o.destroyed = true;
        }

        internal static void Wake(MonoBehaviour b)
        {
            if (!b.awoken) { b.awoken = true; Call(b, "Awake"); }
            if (b.m_Enabled && b.gameObject.activeInHierarchy) Call(b, "OnEnable");
        }

        // Lifecycle and invoked methods are found by name, whatever their access.
        internal static void Call(MonoBehaviour b, string name)
        {
            if (!methods.TryGetValue((b.GetType(), name), out MethodInfo m))
            {
                for (Type t = b.GetType(); m == null && t != typeof(MonoBehaviour); t = t.BaseType)
                    m = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                methods[(b.GetType(), name)] = m;
            }
            if (m == null) return;
            object result;
            try { result = m.Invoke(b, null); }
            catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); throw; }
            // Here any called method that returns an IEnumerator starts a coroutine, Update
            // included, whereas Unity never runs Update as a coroutine.
            if (result is IEnumerator routine) b.StartCoroutine(routine);
        }

        internal static Coroutine Run(MonoBehaviour owner, IEnumerator routine)
        {
            var c = new Coroutine { owner = owner, routine = routine };
            coroutines.Add(c);
            Step(c);
            return c;
        }

        static void Step(Coroutine c)
        {
            if (!c.routine.MoveNext()) { coroutines.Remove(c); return; }
            c.wait = c.routine.Current;
            c.frame = frame;
            if (c.wait is WaitForSeconds w) c.until = now + w.seconds;
        }

        static bool Ready(Coroutine c) =>
            c.wait is WaitForSeconds ? now >= c.until : !(c.wait is CustomYieldInstruction y && y.keepWaiting);

        internal static void StopAll(MonoBehaviour b) => coroutines.RemoveAll(c => ReferenceEquals(c.owner, b));

        internal static void Schedule(MonoBehaviour owner, string method, float time, float repeat) =>
            timers.Add(new Timer { owner = owner, method = method, due = now + time, repeat = repeat });
    }
}
