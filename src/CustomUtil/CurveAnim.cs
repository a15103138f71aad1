/*
 * Advances time by dt times speed and passes the curve value times mult to the setter on each
 * Update, stopping at the time of the last key.
 */
using UnityEngine;

namespace CustomUtil
{
    /// <summary>
    /// Plays an AnimationCurve once up to its last key, handing curve value * mult to the setter.
    /// </summary>
    public class CurveAnim
    {
        AnimationCurve curve;
        System.Action<float> setter;
        float time;
        float speed;
        float mult;
        bool playing;

        public CurveAnim(AnimationCurve curve, System.Action<float> setter)
        {
            this.curve = curve;
            this.setter = setter;
        }

        public void Play(float speed, float mult)
        {
            this.speed = speed;
            this.mult = mult;
            time = 0;
            playing = true;
            // The start value is handed over at once, before any Update.
            setter(curve.Evaluate(0) * mult);
        }

        public void Update(float dt)
        {
            if (!playing)
                return;

            time += dt * speed;
            // At least one key is needed, and the time of the last key marks the end.
            float end = curve[curve.length - 1].time;
            if (time >= end)
            {
                // Clamping makes the final call give exactly the end value. For example, time 1.1
                // on a curve that ends at 1 evaluates at 1.
                time = end;
                playing = false;
            }
            setter(curve.Evaluate(time) * mult);
        }
    }
}
