// Stand-in for Unity's UnityEngine.Object, not the real engine: a named thing the engine stand-in tracks.
namespace UnityEngine
{
    public class Object
    {
        string objName = "";
        public virtual string name { get { return objName; } set { objName = value; } }

        public static Object Instantiate(Object original) { return Engine.Clone(original); }
        public static void DontDestroyOnLoad(Object target) { Engine.KeepOnLoad(target); }
        public static void Destroy(Object obj) { Engine.Destroy(obj); }

        internal bool destroyedObj;

        // As in Unity, a destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b)
        {
            bool aliveA = !ReferenceEquals(a, null) && !a.destroyedObj, aliveB = !ReferenceEquals(b, null) && !b.destroyedObj;
            return aliveA == aliveB && (!aliveA || ReferenceEquals(a, b));
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }

        internal Object ShallowCopy() { return (Object)MemberwiseClone(); }
    }
}
