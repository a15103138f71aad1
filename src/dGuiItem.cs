/*
 * Base for mouse-driven GUI elements. Subclasses call Init to cache their renderer, sprite and
 * collider, and their owner calls MyUpdate each frame. MyUpdate feeds the collider's hit test
 * against the mouse into a MouseTrack and turns the result into enter, leave, hover, press and
 * release hooks for subclasses to override.
 */
using UnityEngine;

public class dGuiItem : MonoBehaviour
{
    protected bool visible;
    protected bool enable;
    protected bool pressed;

    protected MeshRenderer rend;
    protected tk2dSprite sprite;
    protected d2DBaseCollider coll;
    protected CustomUtil.MouseTrack mT;

    public virtual bool Visible { set { visible = value; rend.enabled = visible; } }
    public virtual bool Enable { set { enable = value; } get { return enable; } }
    public virtual float Alpha
    {
        set
        {
            sprite.color = new Color(sprite.color.r, sprite.color.g, sprite.color.b, value);
        }
        get
        {
            return sprite.color.a;
        }
    }

    public void Reset()
    {
        pressed = false;
        mT.Reset();
    }

    public void MyUpdate()
    {
        // Tracking runs before the enable and visible check, so the hover state stays current
        // while the item is hidden or disabled. dGuiSimpleButton.Enable relies on this state when
        // it is re-enabled.
        mT.MyUpdate(coll.TestPoint(dMain.niMousePos));
        if (!enable || !visible)
        {
            return;
        }
        InnerUpdate();
        if(mT.IsEnter)
        {
            MyMouseEnter();
        }
        else if(mT.IsLeave)
        {
            MyMouseLeave();
        }
        if (mT.IsHover)
        {
            MyMouseHover();

            // Press and release are reported only while the mouse is over the item, but pressed is
            // cleared on any release, even one outside it.
            if (dMain.isMouseClickDown)
            {
                pressed = true;
                MyMouseClickDown();
            }
            if(dMain.isMouseClickUp)
            {
                MyMouseClickUp();
            }
        }
        if (pressed && dMain.isMouseClickUp)
            pressed = false;
    }
    protected virtual void InnerUpdate() {}
    protected virtual void MyMouseEnter() {}
    protected virtual void MyMouseLeave() {}
    protected virtual void MyMouseHover() {}
    protected virtual void MyMouseClickDown() {}
    protected virtual void MyMouseClickUp() {}

    protected void Init()
    {
        // Items start hidden but enabled, so MyUpdate runs no hooks until Visible is set to true.
        visible = false;
        enable = true;
        pressed = false;

        rend = GetComponent<MeshRenderer>();
        sprite = GetComponent<tk2dSprite>();
        coll = GetComponent<d2DBaseCollider>();

        mT = new CustomUtil.MouseTrack();
    }
}
