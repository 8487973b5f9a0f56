// Stand-in for the Unity player loop. This is the stand-in's own API, called by the host program and
// the tests, never by the client: RunFrames/RunSeconds/RunUntil advance fixed frames (Start, Update,
// tweens, coroutines, LateUpdate, end-of-frame coroutines, Destroy), ClearScene empties the scene.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class EngineHost
    {
        /// <summary>Game time of one frame.</summary>
        public const float FrameTime = 0.02f;

        static readonly List<GameObject> all = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<Object> destroyQueue = new List<Object>();
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>Called each frame after Update: DOTween's update.</summary>
        internal static event Action AfterUpdate;

        internal static void Register(GameObject go) { all.Add(go); }

        internal static IEnumerable<GameObject> SceneObjects() { return all.Where(g => g.InScene).ToList(); }

        public static void SetScreen(int width, int height)
        {
            Screen.width = width;
            Screen.height = height;
        }

        /// <summary>Presses a key for the next frame.</summary>
        public static void PressKey(KeyCode key)
        {
            pressed.Add(key);
        }

        static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>();

        public static void RunFrames(int count)
        {
            for (int i = 0; i < count; i++)
                Frame();
        }

        public static void RunSeconds(float seconds) { RunFrames((int)Math.Ceiling(seconds / FrameTime - 1e-4)); }

        /// <summary>Runs frames until done() holds or the game time runs out; work on other threads
        /// (sockets) gets two milliseconds of real time between frames.</summary>
        public static bool RunUntil(Func<bool> done, float seconds)
        {
            float end = Time.time + seconds;
            while (!done())
            {
                if (Time.time >= end)
                    return false;
                Frame();
                System.Threading.Thread.Sleep(2);
            }
            return true;
        }

        public static void ClearScene()
        {
            foreach (GameObject g in all.ToList())
                if (!g.destroyed && g.transform.parent == null)
                    DestroyNow(g);
            all.Clear();
            coroutines.Clear();
            destroyQueue.Clear();
            Resources.cache.Clear();
        }

        static List<MonoBehaviour> Behaviours()
        {
            return all.Where(g => g.InScene && g.activeInHierarchy)
                .SelectMany(g => g.components).OfType<MonoBehaviour>().ToList();
        }

        /// <summary>
        /// Unlike Unity's player loop, a frame here always lasts FrameTime of game time and never
        /// calls FixedUpdate.
        /// </summary>
        static void Frame()
        {
            Time.Advance(FrameTime);
            Input.down.Clear();
            Input.down.UnionWith(pressed);
            pressed.Clear();
            foreach (MonoBehaviour b in Behaviours())
            {
                if (b.enabledState && !b.started && !b.destroyed)
                {
                    b.started = true;
                    if (Call(b, "Start") is System.Collections.IEnumerator routine)
                        b.StartCoroutine(routine);
                }
            }
            foreach (MonoBehaviour b in Behaviours())
                if (b.started && b.enabledState && !b.destroyed)
                    Call(b, "Update");
            AfterUpdate?.Invoke();
            StepCoroutines(false);
            foreach (MonoBehaviour b in Behaviours())
                if (b.started && b.enabledState && !b.destroyed)
                    Call(b, "LateUpdate");
            StepCoroutines(true);
            // Objects destroyed this frame are removed only after the end-of-frame coroutines have
            // run, so those coroutines still see them. Unity finishes destruction before
            // rendering, which is ahead of WaitForEndOfFrame.
            while (destroyQueue.Count > 0)
            {
                Object o = destroyQueue[0];
                destroyQueue.RemoveAt(0);
                DestroyNow(o);
            }
        }

        static void StepCoroutines(bool endOfFrame)
        {
            foreach (Coroutine co in coroutines.ToList())
            {
                if (co.done)
                    continue;
                if (co.owner == null || !co.owner.gameObject.activeInHierarchy)
                    co.Finish();
                else if (co.lastStep != Time.frameCount && co.Ready(endOfFrame))
                    co.Step();
            }
            coroutines.RemoveAll(c => c.done);
        }

        internal static object Call(Component target, string message)
        {
            Type type = target.GetType();
            if (!messages.TryGetValue((type, message), out MethodInfo m))
            {
                for (Type t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                    m = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                messages[(type, message)] = m;
            }
            if (m == null)
                return null;
            try
            {
                return m.Invoke(target, null);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
                return null;
            }
        }

        /// <summary>Brings each behaviour under root in line with its object's activity: Awake once,
        /// then OnEnable or OnDisable when its active-and-enabled state changes.</summary>
        internal static void Activate(GameObject root)
        {
            foreach (GameObject g in root.Tree(true).ToList())
            {
                foreach (Behaviour b in g.components.OfType<Behaviour>().ToList())
                {
                    bool active = g.InScene && g.activeInHierarchy && !b.destroyed;
                    if (b is MonoBehaviour mb && active && !mb.awoken)
                    {
                        mb.awoken = true;
                        Call(mb, "Awake");
                        active = g.InScene && g.activeInHierarchy && !b.destroyed;
                    }
                    bool on = active && b.enabled;
                    if (on != b.enabledState)
                    {
                        b.enabledState = on;
                        if (b is MonoBehaviour)
                            Call(b, on ? "OnEnable" : "OnDisable");
                    }
                }
            }
        }

        internal static void ScheduleDestroy(Object obj)
        {
            if (obj != null && !destroyQueue.Contains(obj))
                destroyQueue.Add(obj);
        }

        static void DestroyNow(Object obj)
        {
            if (obj is null || obj.destroyed)
                return;
            if (obj is GameObject go)
            {
                List<GameObject> tree = go.Tree(true).ToList();
                go.activeSelf = false;
                Activate(go);
                foreach (GameObject g in tree)
                {
                    foreach (Component c in g.components.ToList())
                    {
                        if (c is MonoBehaviour mb && mb.awoken)
                            Call(mb, "OnDestroy");
                        c.destroyed = true;
                    }
                    g.destroyed = true;
                }
                go.transform.SetParentRaw(null);
                all.RemoveAll(g => g.destroyed);
            }
            else if (obj is Component c && !(c is Transform))
            {
                c.destroyed = true;
                if (c is Behaviour b && b.enabledState)
                {
                    b.enabledState = false;
                    Call(b, "OnDisable");
                }
                if (c is MonoBehaviour mb && mb.awoken)
                    Call(mb, "OnDestroy");
                c.gameObject.components.Remove(c);
            }
            else
                obj.destroyed = true;
        }
    }
}
