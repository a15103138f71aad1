using UnityEngine;

/// <summary>
/// Hit area for mouse tests in world units.
/// </summary>
public abstract class d2DBaseCollider : MonoBehaviour
{
    public abstract bool TestPoint(Vector2 point);
}
