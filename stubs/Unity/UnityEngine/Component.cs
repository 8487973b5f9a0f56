// Stand-in for UnityEngine.Component, Behaviour and MonoBehaviour: the engine messages are called
// by EngineHost; coroutines run on the owner's object and stop with it.
using System;
using System.Collections;
using System.Linq;

namespace UnityEngine
{
    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform { get { return gameObject.transform; } }

        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

        public Component GetComponent(Type type) { return gameObject.GetComponent(type); }

        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }

        public T[] GetComponents<T>() { return gameObject.GetComponents<T>(); }

        public T GetComponentInChildren<T>(bool includeInactive = false) { return gameObject.GetComponentInChildren<T>(includeInactive); }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return gameObject.GetComponentsInChildren<T>(includeInactive); }

        public T[] GetComponentsInParent<T>(bool includeInactive = false) { return gameObject.GetComponentsInParent<T>(includeInactive); }
    }

    public class Behaviour : Component
    {
        bool _enabled = true;
        internal bool enabledState;

        public bool enabled
        {
            get { return _enabled; }
            set
            {
                if (_enabled == value)
                    return;
                _enabled = value;
                EngineHost.Activate(gameObject);
            }
        }

        /// <summary>
        /// Returns the internal enabledState flag as last set, not a reading of enabled and the
        /// object's activeInHierarchy at call time as Unity reports it.
        /// </summary>
        public bool isActiveAndEnabled { get { return enabledState; } }
    }

    /// <summary>
    /// This stub starts and stops coroutines only by IEnumerator or Coroutine, while Unity's
    /// MonoBehaviour also does so by method name and has Invoke and InvokeRepeating.
    /// </summary>
    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!gameObject.activeInHierarchy || !gameObject.InScene)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            var co = new Coroutine(this, routine);
            EngineHost.coroutines.Add(co);
            co.Step();
            return co;
        }

        public void StopCoroutine(IEnumerator routine)
        {
            foreach (Coroutine co in EngineHost.coroutines.Where(c => c.owner == this && c.root == routine).ToList())
                co.Finish();
        }

        public void StopCoroutine(Coroutine routine)
        {
            if (routine != null && routine.owner == this)
                routine.Finish();
        }

        public void StopAllCoroutines()
        {
            foreach (Coroutine co in EngineHost.coroutines.Where(c => c.owner == this).ToList())
                co.Finish();
        }

        public static void print(object message) { Debug.Log(message); }
    }
}
