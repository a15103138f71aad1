/*
 * Button that shows its highlight renderer while hovered and raises callbacks on press or release.
 * Only one of the down and up actions is kept, because setting either through its property clears
 * the other. OnMouseUpInt is a separate field that receives the button's id on release. UseBtn
 * fires the kept action directly, with no click. The base Init runs in Awake, before other
 * components' Start.
 */
using UnityEngine;
using System;

public class dGuiSimpleButton : dGuiItem
{
    /// <summary>
    /// Assigning null clears only this action and leaves the other one as it was.
    /// </summary>
    public System.Action OnMouseUp { set { if (value != null) onMouseDown = null; onMouseUp = value; } }
    public System.Action OnMouseDown { set { if (value != null) onMouseUp = null; onMouseDown = value; } }
    public Action<int> OnMouseUpInt;

    System.Action onMouseUp;
    System.Action onMouseDown;

    public tk2dTextMesh textMesh;
    public MeshRenderer bg;
    public int id;
    public bool changeColor;
    public Color norm;
    public Color hover;

    public void UseBtn()
    {
        if (onMouseDown != null)
            onMouseDown();
        else if (onMouseUp != null)
            onMouseUp();
    }
    
    /// <summary>
    /// Showing never turns the highlight renderer on, while hiding always turns it off;
    /// MyMouseEnter is what lights the highlight.
    /// </summary>
    public override bool Visible
    {
        set
        {
            visible = value;
            if (bg != null)
                bg.enabled = value;
            if (!visible)
                rend.enabled = visible;
            if (textMesh != null)
                textMesh.renderer.enabled = visible;
        }
    }
    public override bool Enable
    {
        set
        {
            enable = value;
            if (!value)
            {
                rend.enabled = false;
            }
            else
            {
                // When re-enabled, the highlight comes back only if the button is shown and the
                // mouse is already over it.
                if (mT.IsHover && visible)
                {
                    rend.enabled = true;
                }
            }
        }
        get
        {
            return enable;
        }
    }
    public override float Alpha 
    {
        set
        {
            base.Alpha = value;
            if (textMesh != null)
                textMesh.color = new Color(textMesh.color.r, textMesh.color.g, textMesh.color.b, value);
        }
        get
        {
            return base.Alpha;
        }
    }

    public string Text { set { textMesh.text = value; } }

    /// <summary>
    /// Drops the highlight and resets mouse tracking so that hover tracking starts over.
    /// </summary>
    public void Enter()
    {
        rend.enabled = false;
        mT.Reset();
    }

    protected override void InnerUpdate()
    {
    }
    protected override void MyMouseEnter()
    {
        if(changeColor && textMesh != null)
            textMesh.color = hover;

        // Each entry plays the buttonActivate sound, even when no callback is set.
        Effect.Instance.Play(Effect.sn.buttonActivate);

        rend.enabled = true;
    }
    protected override void MyMouseLeave()
    {
        if (changeColor && textMesh != null)
            textMesh.color = norm;

        rend. enabled = false;
    }
    protected override void MyMouseHover()
    {
    }
    protected override void MyMouseClickDown()
    {
        if (onMouseDown != null)
        {
            onMouseDown();
        }
    }
    /// <summary>
    /// On release, the single up action and OnMouseUpInt both fire if they are set, and
    /// OnMouseUpInt is passed the id field.
    /// </summary>
    protected override void MyMouseClickUp()
    {
        if (onMouseUp != null)
        {
            onMouseUp();
        }
        if (OnMouseUpInt != null)
        {
            OnMouseUpInt(id);
        }
    }

    private void Awake()
    {
        Init();
    }
    private void SetScale(float val)
    {

    }
}
