/*
 * Horizontal slider made of a background clipped from the left up to the value and a handle sprite
 * placed along the collider. MyUpdate, called by its owner each frame, starts a drag when the
 * mouse is pressed inside the collider. Until release, it sets the value from the mouse x and
 * calls OnChangeValue.
 */
using UnityEngine;

public class dSlider : MonoBehaviour
{
    const float indent = 5; // отступ

    bool visible;
    bool pressed;
    float val;

    public tk2dSprite slider;
    tk2dClippedSprite bg;
    d2DCollider coll;
    Transform transf;

    public System.Action OnChangeValue;

    public bool Visible
    {
        set
        {
            visible = value;
            bg.renderer.enabled = visible;
            slider.renderer.enabled = visible;
        }
    }
    public float Alpha
    {
        set
        {
            bg.color = new Color(bg.color.r, bg.color.g, bg.color.b, value);
            slider.color = new Color(slider.color.r, slider.color.g, slider.color.b, value);
        }
    }
    public float Value
    {
        get
        {
            return val;
        }
        set
        {
            if (value < 0)
            {
                val = 0;
            }
            else if (value > 1)
            {
                val = 1;
            }
            else
            {
                val = value;
            }

            // The handle is squashed vertically: 0.8 up to a value of 0.6, then growing linearly
            // to 1 at value 1, so a value of 0.8 gives 0.9.
            float scaleY = 0.8f;
            if (val > 0.6f)
                scaleY = 0.5f + val * 0.5f;
            slider.scale = new Vector3(slider.scale.x, scaleY, slider.scale.z);

            bg.ClipRect = new Rect(0, 0, val, 1);
            // The handle travels across the collider width minus the indent on each side, centred
            // on the collider, so a width of 110 gives 100 units of travel.
            float w = coll.size.x - indent * 2;
            slider.transform.position = new Vector3(transf.position.x + coll.center.x - w / 2 + w * val, slider.transform.position.y, slider.transform.position.z);
        }
    }

    public void MyUpdate()
    {
        if (dMain.isMouseClickDown)
        {
            if (coll.TestPoint(dMain.mousePos))
            {
                pressed = true;
            }
        }
        if (pressed)
        {
            // A drag survives the mouse leaving the collider; only a release ends it.
            if (dMain.isMouseClickUp)
            {
                pressed = false;
            }
        }
        if (pressed)
        {
            SetValueByMousePos();
        }
    }
    
    void SetValueByMousePos()
    {
        // The value is measured across the full collider width rather than the indented travel
        // above, and results outside 0..1 are clamped by Value.
        float w2 = coll.size.x / 2;
        float start = transf.position.x + coll.center.x - w2;
        float curPos = dMain.mousePos.x - start;

        Value = curPos / coll.size.x;
        if (OnChangeValue != null)
            OnChangeValue();
    }

    void Awake()
    {
        bg = GetComponent<tk2dClippedSprite>();
        coll = GetComponent<d2DCollider>();
        transf = GetComponent<Transform>();

        Visible = false;
        pressed = false;
    }
}
