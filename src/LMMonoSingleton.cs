using UnityEngine;

/// <summary>
/// A MonoBehaviour that exists once. GetInstance finds the live one, or creates it on its own object
/// under "MonoSingletonRoot"; it needs no Awake of its own, so subclasses may declare theirs.
/// </summary>
public abstract class LMMonoSingleton<T> : MonoBehaviour where T : LMMonoSingleton<T>
{
    private static T _instance;

    public static T GetInstance()
    {
        if (GetInstanceWithoutCreate() == null)
        {
            GameObject root = GameObject.Find("MonoSingletonRoot");
            if (root == null)
            {
                root = new GameObject("MonoSingletonRoot");
                DontDestroyOnLoad(root);
            }
            GameObject go = new GameObject(typeof(T).Name);
            go.transform.parent = root.transform;
            _instance = go.AddComponent<T>();
        }
        return _instance;
    }

    public static T GetInstanceWithoutCreate()
    {
        if (_instance == null)
        {
            _instance = FindObjectOfType<T>();
        }
        return _instance;
    }
}
