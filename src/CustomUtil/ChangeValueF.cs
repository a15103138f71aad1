using UnityEngine;

namespace CustomUtil
{
    /// <summary>
    /// Moves a value toward a target at speed units per second, handing each new value to the setter.
    /// </summary>
    public class ChangeValueF
    {
        public System.Action OnComplete;

        float speed;
        float val;
        float target;
        bool moving;
        int complete;
        System.Action<float> setter;

        public ChangeValueF(float speed, System.Action<float> setter)
        {
            this.speed = speed;
            this.setter = setter;
        }

        /// <summary>
        /// 1 after a finished rise, -1 after a finished fall, 0 while moving; kept until the next Change.
        /// </summary>
        public int Complete { get { return complete; } }

        public float Value
        {
            get { return val; }
            set
            {
                val = value;
                moving = false;
                setter(val);
            }
        }

        public void Change(float target)
        {
            this.target = target;
            moving = true;
            complete = 0;
        }

        public void UpdateVal(float dt)
        {
            if (!moving)
                return;

            float step = speed * dt;
            if (Mathf.Abs(target - val) > step)
            {
                val += target > val ? step : -step;
                setter(val);
                return;
            }

            complete = target > val ? 1 : -1;
            val = target;
            moving = false;
            setter(val);
            if (OnComplete != null)
                OnComplete();
        }
    }
}
