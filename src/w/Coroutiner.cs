using UnityEngine;
using System.Collections;

/// <summary>
/// Owns the coroutines started through Coroutiner, so they run on one persistent object rather than
/// on the caller's behaviour.
/// </summary>
public class CoroutinerInstance : MonoBehaviour
{

    // Coroutines sometimes do not complete when a MonoBehaviour is destructed or disabled, so this is required to run a Coroutine on a global object
    public IEnumerator BeginRun(IEnumerator _coroutine)
    {

        yield return StartCoroutine(_coroutine);
    }

    public Coroutine Startt(IEnumerator _coroutine)
    {

        // Nests the caller's routine inside BeginRun, so the Coroutine handle returned here
        // belongs to the wrapper, not to the routine passed in.
        return StartCoroutine(BeginRun(_coroutine));
    }

    // Sometimes when a Coroutine depends on a certain process, should you need to cancel it prematurely like a battle concluding early, this is required
    public void Stopp(IEnumerator _coroutine)
    {

        // Stops only when given the same IEnumerator instance that was started; a fresh call to
        // the same method is a different instance.
        StopCoroutine(_coroutine);
    }

    void OnDestroy()
    {

    }

    void OnDisable()
    {

    }
}

namespace w
{

    /**
     *    Wrapper for the coroutine (unity engine). It supports non-MonoBehaviour objects to run coroutine.
     */
    public class Coroutiner
    {

        /// <summary>
        /// MonoBehaviour which executes the CoroutineFunc
        /// </summary>
        private static CoroutinerInstance _instance;

        public static Coroutine Start(IEnumerator _coroutine)
        {

            // Created lazily on first Start and kept across scene loads; parented under
            // MonoSingletonRoot only when that object exists.
            if (_coroutineObj == null)
            {
                _coroutineObj = new GameObject("Coroutiner");
                GameObject root = GameObject.Find("MonoSingletonRoot");
                if (root != null)
                    _coroutineObj.transform.parent = root.transform;
                GameObject.DontDestroyOnLoad(_coroutineObj);

                _instance = _coroutineObj.AddComponent(typeof(CoroutinerInstance)) as CoroutinerInstance;
            }
            return _instance.Startt(_coroutine);
        }
        public static void Stop(IEnumerator _coroutine)
        {

            // Throws if Start has never run, because _instance is still null.
            _instance.Stopp(_coroutine);
        }

        private static GameObject _coroutineObj = null;

        // 退出销毁
        public static void Destroy()
        {

            if (_coroutineObj != null)
            {
                GameObject.Destroy(_coroutineObj);
                // Clearing the field lets the next Start build a new host object.
                _coroutineObj = null;
            }
        }
    }
}
