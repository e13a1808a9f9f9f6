// Stand-in for Unity's Transform: a parent/children tree holding positions as plain values
// (a child's world position is its parent's plus its local one; rotation and scale are kept only).
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum Space { World, Self }

    public class Transform : Component, IEnumerable
    {
        Transform m_parent;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition { get; set; }
        /// <summary>
        /// localEulerAngles and localRotation are two separate stored values in this stub, so
        /// setting one leaves the other unchanged, unlike Unity, where both describe the same
        /// rotation.
        /// </summary>
        public Vector3 localEulerAngles { get; set; }
        public Vector3 localScale { get; set; } = Vector3.one;
        public Quaternion localRotation { get; set; } = Quaternion.identity;

        public Vector3 position
        {
            get { return m_parent == null ? localPosition : m_parent.position + localPosition; }
            set { localPosition = m_parent == null ? value : value - m_parent.position; }
        }

        public Transform parent
        {
            get { return m_parent; }
            set { SetParent(value, true); }
        }

        public void SetParent(Transform newParent, bool worldPositionStays = true)
        {
            if (newParent == m_parent) return;
            Vector3 world = position;
            bool before = gameObject.activeInHierarchy;
            if (m_parent != null) m_parent.children.Remove(this);
            m_parent = newParent;
            if (m_parent != null) m_parent.children.Add(this);
            if (worldPositionStays) position = world;
            if (before != gameObject.activeInHierarchy) PlayerLoop.ActiveChanged(gameObject, !before);
        }

        internal void SetParentRaw(Transform p)
        {
            if (m_parent != null) m_parent.children.Remove(this);
            m_parent = p;
            if (p != null) p.children.Add(this);
        }

        public Transform root { get { return m_parent == null ? this : m_parent.root; } }
        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }

        /// <summary>FindChild is the Unity 4 name of Find: a direct child by name, or a path "a/b".</summary>
        public Transform FindChild(string name) { return Find(name); }
        public Transform Find(string name)
        {
            Transform t = this;
            foreach (string part in name.Split('/'))
            {
                t = t.children.FirstOrDefault(c => c.gameObject.name == part);
                if (t == null) return null;
            }
            return t;
        }

        /// <summary>
        /// relativeTo is ignored here and the move always adds the translation in world space,
        /// unlike Unity, where Space.Self moves along the transform's own rotated axes.
        /// </summary>
        public void Translate(Vector3 translation, Space relativeTo = Space.Self) { position = position + translation; }
        public void Rotate(Vector3 axis, float angle) { localEulerAngles = localEulerAngles + axis * angle; }

        internal IEnumerable<Transform> SelfAndDescendants()
        {
            yield return this;
            foreach (Transform c in children.ToList())
                foreach (Transform d in c.SelfAndDescendants()) yield return d;
        }

        public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }
    }
}
