/*
 * Opens a hole in fog by switching on a collider and a sprite and growing them each frame from a
 * small start size to a maximum. The collider's exact type decides the shape: a d2DCircleCollider
 * grows its radius from 30 to maxRad, and a d2DCollider grows its rectangle from 60x60 to maxSize.
 * Other types, including subclasses, are ignored by both setters. ClearFog starts the growth only
 * while the hole is still disabled, and Update stops it at the maximum. The sprite is scaled to
 * match, using spriteSize or spriteRectSize as its unscaled size.
 */
using UnityEngine;

public class FogHole : MonoBehaviour 
{
    const float minRad = 30;

    public float maxRad = 200;
    public Vector2 maxSize = new Vector2(300, 300);
    public float speed = 100;

    public float radius;
    public Vector2 size;
    public bool enable;

    public float spriteSize;
    public Vector2 spriteRectSize;

    /// <summary>
    /// Turns the collider and the sprite renderer on or off together with the flag.
    /// </summary>
    public bool Enable { set { enable = value; coll.enabled = value; sprite.renderer.enabled = value; } }
    public float Radius 
    { 
        set 
        {
            if (coll.GetType() == typeof(d2DCircleCollider))
            {
                radius = value;
                d2DCircleCollider c = (d2DCircleCollider)coll;
                c.radius = radius;
                // Sprite scale is the diameter over the sprite's unscaled size, so radius 30 with
                // spriteSize 60 gives scale 1.
                float scale = (radius * 2) / spriteSize;
                sprite.scale = new Vector3(scale, scale, 1);
            }
        } 
    }
    public Vector2 Size
    {
        set
        {
            if (coll.GetType() == typeof(d2DCollider))
            {
                size = value;
                d2DCollider c = (d2DCollider)coll;
                c.size = size;
                // Each axis scales separately, so 300x300 on a 100x50 sprite rect gives scale (3,
                // 6).
                sprite.scale = new Vector3(size.x / spriteRectSize.x, size.y / spriteRectSize.y, 1);
            }
        }
    }

    public d2DBaseCollider coll;
    public tk2dSprite sprite;

    bool isClearing;

    static readonly Vector2 minSize = new Vector2(60, 60);

    public void ClearFog()
    {
        if (!enable)
        {
            Enable = true;
            isClearing = true;

            Radius = minRad;
            Size = minSize;
        }
    }

    void Start()
    {
        // coll is not looked up here, so it comes from the field's assigned value.
        sprite = GetComponent<tk2dSprite>();
        isClearing = false;
    }
    void Update()
    {
        if (isClearing)
        {
            if (coll.GetType() == typeof(d2DCircleCollider))
            {
                radius += speed * dMain.dt;
                if (radius >= maxRad)
                {
                    radius = maxRad;
                    isClearing = false;
                }

                Radius = radius;
            }
            else if (coll.GetType() == typeof(d2DCollider))
            {
                // The longer side of maxSize grows faster by the aspect ratio. With maxSize
                // 300x150, kX is 2, so at speed 100 x grows 200 per second while y grows 100.
                float kX = 1; float kY = 1;
                if (maxSize.x > maxSize.y)
                {
                    kX = maxSize.x / maxSize.y;
                }
                else
                {
                    kY = maxSize.y / maxSize.x;
                }

                float sX = size.x;
                float sY = size.y;

                if (sX < maxSize.x)
                {
                    sX += speed * kX * dMain.dt;
                    if (sX > maxSize.x)
                        sX = maxSize.x;
                }
                if (sY < maxSize.y)
                {
                    sY += speed * kY * dMain.dt;
                    if (sY > maxSize.y)
                        sY = maxSize.y;
                }

                size = new Vector2(sX, sY);

                // Growth stops once both axes are clamped at the maximum.
                if (size.x >= maxSize.x && size.y >= maxSize.y)
                {
                    isClearing = false;
                }

                Size = size;
            }
        }
    }
}
