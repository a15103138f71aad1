// Stand-in for Unity's Transform, not the real engine: positions only; children move with their parent.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        Vector3 local;
        Transform parentT;
        internal List<Transform> children = new List<Transform>();

        public Vector3 localPosition { get { return local; } set { local = value; } }

        public Vector3 position
        {
            get { return parentT == null ? local : parentT.position + local; }
            set { local = parentT == null ? value : value - parentT.position; }
        }

        // Keeps the world position, as Unity does.
        public Transform parent
        {
            get { return parentT; }
            set
            {
                Vector3 p = position;
                SetParent(value);
                position = p;
            }
        }

        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }
        /// <summary>
        /// Matches a direct child's name only; Unity's Find also follows paths such as a/b.
        /// </summary>
        public Transform Find(string childName) { return children.Find(c => c.gameObject.name == childName); }

        internal void SetParent(Transform p)
        {
            if (parentT != null)
                parentT.children.Remove(this);
            parentT = p;
            if (p != null)
                p.children.Add(this);
        }
    }
}
