// Stand-in for Unity's Animation, not the real engine: keeps its states and whether it plays.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animation : Behaviour
    {
        readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

        public bool isPlaying { get; private set; }
        public int playCount { get; private set; }

        public AnimationState this[string clipName]
        {
            get
            {
                if (!states.ContainsKey(clipName))
                    states[clipName] = new AnimationState();
                return states[clipName];
            }
        }

        public bool Play()
        {
            isPlaying = true;
            playCount++;
            return true;
        }
    }
}
