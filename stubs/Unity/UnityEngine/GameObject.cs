// Stand-in for UnityEngine.GameObject: components, activity (Awake/OnEnable/OnDisable follow it),
// Find by name or path. Every object has a RectTransform, which serves as its Transform.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool isPrefab;
        bool _activeSelf = true;

        public GameObject(string name)
        {
            this.name = name;
            // Every new object gets a RectTransform here, which also serves as its transform,
            // whereas Unity's constructor adds a plain Transform and gives a RectTransform only to
            // UI objects.
            var t = new RectTransform();
            t.gameObject = this;
            components.Add(t);
            EngineHost.Register(this);
        }

        public Transform transform { get { return (Transform)components[0]; } }

        public GameObject gameObject { get { return this; } }

        public bool activeSelf { get { return _activeSelf; } internal set { _activeSelf = value; } }

        public bool activeInHierarchy
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                    if (!t.gameObject._activeSelf)
                        return false;
                return true;
            }
        }

        internal bool InScene
        {
            get { return !destroyed && !transform.root.gameObject.isPrefab; }
        }

        public void SetActive(bool value)
        {
            if (_activeSelf == value)
                return;
            _activeSelf = value;
            EngineHost.Activate(this);
        }

        internal Component AddComponentRaw(Type type)
        {
            foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (req.m_Type0 != null && GetComponent(req.m_Type0) == null)
                    AddComponentRaw(req.m_Type0);
            if (typeof(Transform).IsAssignableFrom(type))
                return transform;
            var c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        public Component AddComponent(Type componentType)
        {
            Component c = AddComponentRaw(componentType);
            EngineHost.Activate(this);
            return c;
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component GetComponent(Type type)
        {
            return components.FirstOrDefault(c => !c.destroyed && type.IsInstanceOfType(c));
        }

        public T GetComponent<T>()
        {
            return components.Where(c => !c.destroyed).OfType<T>().FirstOrDefault();
        }

        public T[] GetComponents<T>()
        {
            return components.Where(c => !c.destroyed).OfType<T>().ToArray();
        }

        internal IEnumerable<GameObject> Tree(bool includeInactive)
        {
            if (!includeInactive && !_activeSelf)
                yield break;
            yield return this;
            foreach (Transform child in transform.children.ToList())
                foreach (GameObject g in child.gameObject.Tree(includeInactive))
                    yield return g;
        }

        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            return GetComponentsInChildren<T>(includeInactive).FirstOrDefault();
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            return Tree(includeInactive || !activeInHierarchy).SelectMany(g => g.GetComponents<T>()).ToArray();
        }

        public T[] GetComponentsInParent<T>(bool includeInactive = false)
        {
            var list = new List<T>();
            for (Transform t = transform; t != null; t = t.parent)
                if (includeInactive || t.gameObject.activeInHierarchy)
                    list.AddRange(t.gameObject.GetComponents<T>());
            return list.ToArray();
        }

        public static GameObject Find(string name)
        {
            foreach (GameObject g in EngineHost.SceneObjects())
            {
                if (!g.activeInHierarchy)
                    continue;
                if (name.Contains('/'))
                {
                    if (g.transform.parent == null && g.transform.Find(name.Substring(name.IndexOf('/') + 1)) is Transform t
                        && name.StartsWith(g.name + "/"))
                        return t.gameObject;
                }
                else if (g.name == name)
                    return g;
            }
            return null;
        }
    }
}
