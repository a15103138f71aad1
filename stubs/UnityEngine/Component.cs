// Stand-in for Unity's Component, not the real engine.
namespace UnityEngine
{
    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public Renderer renderer { get { return GetComponent<Renderer>(); } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

        public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }

        // Adds the components this one needs, as Unity's RequireComponent does.
        internal virtual void OnAdd() { }
        // What the renderer stand-in lists for a visible object; null when this part draws nothing.
        internal virtual string Describe() { return null; }
    }
}
