// Stand-in for Unity's MonoBehaviour, not the real engine: Awake, Start and Update are found by
// reflection and called by the Engine stand-in.
namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool started;
    }
}
