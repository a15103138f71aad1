using UnityEngine;

/// <summary>
/// Circle of radius centred at transform.position + center.
/// </summary>
public class d2DCircleCollider : d2DBaseCollider
{
    public Vector2 center;
    public float radius;

    public override bool TestPoint(Vector2 point)
    {
        float dx = point.x - transform.position.x - center.x;
        float dy = point.y - transform.position.y - center.y;
        return dx * dx + dy * dy <= radius * radius;
    }
}
