// Stand-in for UnityEngine.Transform and RectTransform: the hierarchy, local and world position
// (parent position plus scaled local offset; rotation does not move children), Euler rotation.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum Space { World, Self }

    public class Transform : Component, IEnumerable
    {
        internal Transform _parent;
        internal List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        Vector3 _euler;

        public Transform parent { get { return _parent; } set { SetParent(value); } }

        internal void SetParentRaw(Transform p)
        {
            if (_parent != null)
                _parent.children.Remove(this);
            _parent = p;
            if (p != null)
                p.children.Add(this);
        }

        public void SetParent(Transform p) { SetParent(p, true); }

        public void SetParent(Transform p, bool worldPositionStays)
        {
            Vector3 world = position;
            SetParentRaw(p);
            if (worldPositionStays)
                position = world;
            EngineHost.Activate(gameObject);
        }

        public Transform root { get { return _parent == null ? this : _parent.root; } }

        public int childCount { get { return children.Count; } }

        public Transform GetChild(int index) { return children[index]; }

        public void SetSiblingIndex(int index)
        {
            if (_parent == null)
                return;
            _parent.children.Remove(this);
            _parent.children.Insert(Math.Clamp(index, 0, _parent.children.Count), this);
        }

        public void SetAsLastSibling() { SetSiblingIndex(int.MaxValue); }

        public Transform Find(string path)
        {
            Transform t = this;
            foreach (string part in path.Split('/'))
            {
                t = t.children.Find(c => !c.destroyed && c.gameObject.name == part);
                if (t == null)
                    return null;
            }
            return t;
        }

        public IEnumerator GetEnumerator() { return new List<Transform>(children).GetEnumerator(); }

        public Vector3 lossyScale
        {
            get { return _parent == null ? localScale : Vector3.Scale(_parent.lossyScale, localScale); }
        }

        public Vector3 position
        {
            get { return _parent == null ? localPosition : _parent.position + Vector3.Scale(_parent.lossyScale, localPosition); }
            set
            {
                if (_parent == null)
                {
                    localPosition = value;
                    return;
                }
                Vector3 s = _parent.lossyScale, d = value - _parent.position;
                localPosition = new Vector3(s.x == 0 ? 0 : d.x / s.x, s.y == 0 ? 0 : d.y / s.y, s.z == 0 ? 0 : d.z / s.z);
            }
        }

        public Vector3 localEulerAngles
        {
            get { return _euler; }
            set { _euler = new Vector3(Wrap(value.x), Wrap(value.y), Wrap(value.z)); }
        }

        public Vector3 eulerAngles
        {
            // World angles are the parent's Euler angles plus the local ones, added component by
            // component, unlike Unity, which composes the rotations as quaternions.
            get { return _parent == null ? _euler : _parent.eulerAngles + _euler; }
            set { localEulerAngles = _parent == null ? value : value - _parent.eulerAngles; }
        }

        public Quaternion localRotation { get { return Quaternion.Euler(_euler); } set { localEulerAngles = value.eulerAngles; } }

        public Quaternion rotation { get { return Quaternion.Euler(eulerAngles); } set { eulerAngles = value.eulerAngles; } }

        static float Wrap(float a)
        {
            a %= 360f;
            return a < 0 ? a + 360f : a;
        }

        /// <summary>
        /// relativeTo is ignored and the angles are always added to the local Euler angles, unlike
        /// Unity, where Space.World rotates about the world axes.
        /// </summary>
        public void Rotate(Vector3 eulers, Space relativeTo = Space.Self)
        {
            localEulerAngles = _euler + eulers;
        }
    }

    public sealed class RectTransform : Transform
    {
        public Vector2 sizeDelta = new Vector2(100, 100);
        public Vector2 anchorMin = new Vector2(0.5f, 0.5f);
        public Vector2 anchorMax = new Vector2(0.5f, 0.5f);
        public Vector2 pivot = new Vector2(0.5f, 0.5f);

        /// <summary>
        /// Equals localPosition's x and y, ignoring anchors and pivot, unlike Unity, where it is
        /// measured from the anchor reference point.
        /// </summary>
        public Vector2 anchoredPosition
        {
            get { return new Vector2(localPosition.x, localPosition.y); }
            set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
        }

        /// <summary>
        /// The size comes only from sizeDelta, unlike Unity, where stretched anchors add a share of
        /// the parent's size.
        /// </summary>
        public Rect rect { get { return new Rect(-pivot.x * sizeDelta.x, -pivot.y * sizeDelta.y, sizeDelta.x, sizeDelta.y); } }
    }
}
