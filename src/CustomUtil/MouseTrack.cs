using UnityEngine;

namespace CustomUtil
{
    /// <summary>
    /// Turns a per-frame "mouse is on" flag into enter, leave and hover states.
    /// </summary>
    public class MouseTrack
    {
        public bool IsEnter { get; private set; }
        public bool IsLeave { get; private set; }
        public bool IsHover { get; private set; }

        public void MyUpdate(bool on)
        {
            IsEnter = on && !IsHover;
            IsLeave = !on && IsHover;
            IsHover = on;
        }

        public void Reset()
        {
            IsEnter = false;
            IsLeave = false;
            IsHover = false;
        }
    }
}
