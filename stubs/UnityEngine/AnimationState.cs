// Stand-in for Unity's AnimationState, not the real engine.
namespace UnityEngine
{
    public class AnimationState
    {
        public float time;
    }
}
