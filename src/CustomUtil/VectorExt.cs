/*
 * Adds a rotation extension method for Vector2.
 */
using UnityEngine;

namespace CustomUtil
{
    public static class VectorExt
    {
        /// <summary>
        /// Rotates counter-clockwise by radians.
        /// </summary>
        public static Vector2 Rotate(this Vector2 v, float radians)
        {
            float c = Mathf.Cos(radians);
            float s = Mathf.Sin(radians);
            // For example, (1, 0) rotated by pi/2 gives (0, 1).
            return new Vector2(v.x * c - v.y * s, v.x * s + v.y * c);
        }
    }
}
