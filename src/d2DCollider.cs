using UnityEngine;

/// <summary>
/// Rectangle of size centred at transform.position + center.
/// </summary>
public class d2DCollider : d2DBaseCollider
{
    public Vector2 center;
    public Vector2 size;

    public override bool TestPoint(Vector2 point)
    {
        float dx = point.x - transform.position.x - center.x;
        float dy = point.y - transform.position.y - center.y;
        return Mathf.Abs(dx) <= size.x / 2 && Mathf.Abs(dy) <= size.y / 2;
    }
}
