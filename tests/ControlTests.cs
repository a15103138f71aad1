using System.Collections.Generic;
using System.Linq;
using CustomUtil;
using UnityEngine;
using Xunit;

public class ControlTests
{
    public ControlTests() { Engine.Reset(); Parts.Init(); }

    // Sets dMain's statics as its Update would (m: 1 press, 2 held, 3 release), then runs a frame.
    static void F(float x = -99, float y = -99, int m = 0, float dt = 0.125f)
    {
        dMain.dt = dMain.npDt = dt;
        dMain.mousePos = dMain.niMousePos = new Vector3(x, y, 0);
        // m 1 sets both the click-down and the held flag, m 2 only the held flag, m 3 only the
        // click-up flag, and 0 leaves all three false.
        dMain.isMouseClickDown = m == 1;
        dMain.isMouseDown = m == 1 || m == 2;
        dMain.isMouseClickUp = m == 3;
        Engine.Frame(dt);
    }

    /// <summary>
    /// Compares to three decimal places, so float error below that does not fail a test.
    /// </summary>
    static void N(float e, float a) { Assert.Equal(e, a, 3); }
    static void V(float x, float y, Vector3 v) { N(x, v.x); N(y, v.y); }
    static Vector3[] Verts(Component c) { return c.GetComponent<MeshFilter>().mesh.vertices; }

    [Fact]
    public void ScrollListsNeedsAndPulsesOnlyMissingOnes()
    {
        GameRes g = null;
        Scroll s = null;
        Engine.Build(() =>
        {
            g = Parts.Add<GameRes>("res", null);
            // Resource 0 holds 5 and resource 1 holds 1, against needs of 3 and 2 below, so only
            // type 1 is short.
            g.res = new[] { 5, 1 };
            var bg = Parts.Add<tk2dClippedSprite>("scroll", null);
            bg.Collection = Parts.gui;
            bg.spriteId = Parts.unit;
            bg.scale = new Vector3(200, 40, 1);
            s = bg.gameObject.AddComponent<Scroll>();
            s.rightSpr = Parts.Sprite("right", null, 0, 0, 1);
            s.rightWidth = 20;
            s.addY = 10;
            s.maxSpr = 3;
            s.sprite = new tk2dSprite[3];
            s.text = new tk2dTextMesh[3];
            for (int i = 0; i < 3; i++)
            {
                s.sprite[i] = Parts.Sprite("icon" + i, null, 0, 0, 1);
                s.text[i] = Parts.Text("count" + i, null, 0, 0);
            }
            s.offset = new[] { new Vector2(30, 0), new Vector2(90, 0), new Vector2(150, 0) };
            // With two resources listed, the test expects the clip width at index 1, 0.8.
            s.width = new[] { 0.4f, 0.8f, 1 };
            s.textOffset = new Vector2(20, -5);
            s.curve = Parts.Curve(0, 1.5f, 0.5f, 1);
        });
        F();
        s.ShowScroll(new Vector3(400, 300, 0), new[] { new dRes { type = 0, count = 3 }, new dRes { type = 1, count = 2 } });
        // clip 0.8 * 200 = 160, full width 180
        V(310, 310, s.transform.position);
        N(0.8f, s.GetComponent<tk2dClippedSprite>().ClipRect.width);
        // Derived: x 400 - 180/2 = 310 and y 300 + addY 10 = 310; the right end sits at 310 + 160
        // = 470, icon 0 at 310 + offset 30 = 340, and count 1 at 310 + 90 + textOffset 20 = 420,
        // with y 310 - 5 = 305.
        V(470, 310, s.rightSpr.transform.position);
        V(340, 310, s.sprite[0].transform.position);
        V(420, 305, s.text[1].transform.position);
        Assert.Equal(new[] { 50, 51 }, s.sprite.Take(2).Select(p => p.spriteId));
        Assert.Equal(new[] { "3", "2" }, s.text.Take(2).Select(t => t.text));
        Assert.Equal(Color.black, s.text[0].color);
        Assert.Equal(Color.red, s.text[1].color);
        Assert.True(s.renderer.enabled && s.sprite[1].renderer.enabled);
        Assert.False(s.sprite[2].renderer.enabled || s.text[2].renderer.enabled || s.HaveRes);
        // Only the short item pulses: after one 0.04 s frame its text is at 1.15 while its icon is
        // still 1, the icon reaches the curve's 1.5 a frame later, and the met item 0 keeps scale
        // one.
        F(dt: 0.04f);
        N(1.15f, s.text[1].scale.x);
        N(1, s.sprite[1].scale.x);
        F(dt: 0.04f);
        N(1.5f, s.sprite[1].scale.x);
        Assert.Equal(Vector3.one, s.sprite[0].scale);
        Assert.Equal(Vector3.one, s.text[0].scale);
        g.res[1] = 2;
        F(dt: 0.04f);
        Assert.Equal(Color.black, s.text[1].color);
        Assert.Equal(Vector3.one, s.sprite[1].scale);
        Assert.True(s.HaveRes);
        s.Hide();
        Assert.False(s.renderer.enabled || s.rightSpr.renderer.enabled || s.sprite[0].renderer.enabled);
    }

    [Fact]
    public void ActionIconFadesInPulsesAndShrinksAway()
    {
        ActionIcon a = null;
        Engine.Build(() =>
        {
            a = Parts.Sprite("icon", null, 100, 100, 1).gameObject.AddComponent<ActionIcon>();
            a.curve = Parts.Curve(0, 1, 0.5f, 1.5f, 1, 1);
        });
        var sp = a.GetComponent<tk2dSprite>();
        Assert.False(a.renderer.enabled);
        a.SetActionIcon(ActionIcon.actionIcon_t.axe);
        a.ShowIcon();
        Assert.Equal(38, sp.spriteId);
        Assert.True(a.renderer.enabled && a.IsShown);
        F();
        N(0.875f, sp.color.a);
        F();
        N(1, sp.color.a);
        // PlayScaledAnim runs the curve once: 1.25 after one frame and back to the base scale of 1
        // after four.
        a.PlayScaledAnim();
        F();
        N(1.25f, sp.scale.x);
        F(); F(); F();
        N(1, sp.scale.x);
        // HideIcon(true) fades and shrinks together over two frames; the renderer stays on until
        // alpha reaches 0 and scale 0.5, and only then is it disabled and IsShown false.
        a.HideIcon(true);
        F();
        N(0.125f, sp.color.a);
        N(0.5625f, sp.scale.x);
        Assert.True(a.renderer.enabled);
        F();
        N(0, sp.color.a);
        N(0.5f, sp.scale.x);
        Assert.False(a.renderer.enabled || a.IsShown);
    }

    [Fact]
    public void NeedProductPopsInOnce()
    {
        NeedProduct n = null;
        Engine.Build(() =>
        {
            n = Parts.Add<NeedProduct>("need", null);
            n.bg = Parts.Sprite("need.bg", null, 0, 0, 1).GetComponent<MeshRenderer>();
            n.icon = Parts.Sprite("need.icon", null, 0, 0, 1);
            n.scaleCurve = Parts.Curve(0, 0, 1, 2);
        });
        F();
        Assert.False(n.bg.enabled || n.icon.renderer.enabled);
        n.Show(52);
        Assert.True(n.bg.enabled && n.icon.renderer.enabled);
        Assert.Equal(52, n.icon.spriteId);
        N(0, n.icon.scale.x);
        F();
        N(0.375f, n.icon.scale.x);
        // A second Show while already shown swaps the sprite but does not restart the pop, so the
        // scale stays at 0.375.
        n.Show(53);
        Assert.Equal(53, n.icon.spriteId);
        N(0.375f, n.icon.scale.x);
        F(); F(); F();
        N(1, n.icon.scale.x);
        n.Hide();
        Assert.False(n.bg.enabled || n.icon.renderer.enabled);
    }

    [Fact]
    public void SelectedObjPulsesWhileShown()
    {
        SelectedObj o = null;
        Engine.Build(() =>
        {
            Parts.Add<Effect>("Effect", null);
            o = Parts.Sprite("sel", null, 100, 100, 1).gameObject.AddComponent<SelectedObj>();
            o.curve = Parts.Curve(0, 1, 1, 2);
            o.scale = 2;
            o.speed = 0.8f;
        });
        var sp = o.GetComponent<tk2dSprite>();
        // Show moves the marker to z 950, sets the sprite to the configured scale 2 and plays the
        // objectSelect sound, which then appears in Engine.Listing.
        o.Show();
        Assert.Equal(950, o.transform.position.z);
        N(2, sp.scale.x);
        Assert.Contains("sound objectSelect", Engine.Listing());
        F();
        N(2.2f, sp.scale.x);
        o.Hide();
        F();
        Assert.False(o.renderer.enabled);
        N(2.2f, sp.scale.x);
    }

    [Fact]
    public void FogHoleGrowsToItsMaximumAndStops()
    {
        var h = new FogHole[2];
        Engine.Build(() =>
        {
            for (int i = 0; i < 2; i++)
            {
                tk2dSprite sp = Parts.Sprite("fog" + i, null, 100, 100, 1);
                h[i] = sp.gameObject.AddComponent<FogHole>();
                h[i].coll = i == 0 ? (d2DBaseCollider)sp.gameObject.AddComponent<d2DCircleCollider>() : sp.gameObject.AddComponent<d2DCollider>();
                h[i].sprite = sp;
                h[i].spriteSize = 60;
                h[i].spriteRectSize = new Vector2(60, 30);
                h[i].maxRad = 50;
                h[i].maxSize = new Vector2(120, 90);
                h[i].speed = 80;
            }
        });
        F();
        foreach (FogHole f in h)
            f.ClearFog();
        // ClearFog starts each hole from spriteSize 60: radius 60/2 = 30 with sprite scale 1, and
        // a 60x60 rectangle drawn on a 60x30 sprite rect, scale (1, 2).
        N(30, ((d2DCircleCollider)h[0].coll).radius);
        N(1, h[0].sprite.scale.x);
        V(1, 2, h[1].sprite.scale);
        F();
        // speed 80 x 0.125 s adds 10 per frame: radius 30 to 40, rectangle height 60 to 70 and
        // width 60 + 10 x 120/90.
        N(40, h[0].radius);
        // the longer side grows 120/90 times faster
        V(60 + 40 / 3f, 70, h[1].size);
        F(); F(); F(); F(); F();
        // These ClearFog calls come after six frames of growth, already past both limits, and do
        // not send the holes back to their start: one frame later both are at their maximum.
        h[0].ClearFog();
        h[1].ClearFog();
        F();
        N(50, ((d2DCircleCollider)h[0].coll).radius);
        // Circle scale is diameter over spriteSize, 100/60; rectangle scale is 120/60 = 2 by 90/30
        // = 3.
        N(100 / 60f, h[0].sprite.scale.x);
        V(120, 90, ((d2DCollider)h[1].coll).size);
        V(2, 3, h[1].sprite.scale);
    }

    [Fact]
    public void ArcProgressSweepsTheProgressMesh()
    {
        arcProgress a = null;
        Engine.Build(() =>
        {
            a = Parts.Sprite("arc", null, 100.4f, 200.6f, 1).gameObject.AddComponent<arcProgress>();
            a.progrSpr = Parts.Sprite("arc.progr", null, 100, 230, 1);
            a.iconSpr = Parts.Sprite("arc.icon", null, 100, 200, 1);
        });
        Assert.False(a.renderer.enabled || a.progrSpr.renderer.enabled || a.iconSpr.renderer.enabled);
        Assert.Equal(9, a.progrSpr.mesh.triangles.Length);
        F();
        Assert.Equal(new Vector3(100, 201, 5), a.transform.position);
        Assert.Equal(new Vector3(80, 202, 4.9f), a.progrSpr.transform.position);
        a.Show(45);
        Assert.True(a.renderer.enabled && a.progrSpr.renderer.enabled && a.iconSpr.renderer.enabled);
        Assert.Equal(45, a.iconSpr.spriteId);
        // 40x40 quad: centre (20, 40), radius 28, edge swept from the left
        System.Func<float, Vector3> edge = p => new Vector3(20 - 28 * Mathf.Cos(Mathf.PI * p), 40 - 28 * Mathf.Sin(Mathf.PI * p), 0);
        a.SetProgress(0.1f);
        Vector3[] v = a.progrSpr.mesh.vertices;
        // At 0.1 the fan has five vertices: centre, the left point (0, 40), the swept edge, and
        // the unused last slot collapsed onto the edge; UV y is the vertex y over the 1024 atlas
        // height.
        Assert.Equal(5, v.Length);
        V(20, 40, v[0]);
        V(0, 40, v[1]);
        V(edge(0.1f).x, edge(0.1f).y, v[2]);
        Assert.Equal(v[2], v[4]);
        N(edge(0.1f).y / 1024, a.progrSpr.mesh.uv[2].y);
        a.SetProgress(0.5f);
        v = a.progrSpr.mesh.vertices;
        // At 0.5 the sweep angle is pi/2, so the edge is at (20, 40 - 28) = (20, 12), with the
        // corner (0, 0) added before it.
        V(0, 0, v[2]);
        V(20, 12, v[3]);
        a.SetProgress(0.9f);
        v = a.progrSpr.mesh.vertices;
        // At 0.9 the corner (40, 0) has also been passed, so the edge point moves to the last
        // vertex.
        V(40, 0, v[3]);
        V(edge(0.9f).x, edge(0.9f).y, v[4]);
    }

    [Fact]
    public void DProgressFillsByMeshAndFades()
    {
        dProgress h = null, w = null;
        Engine.Build(() =>
        {
            h = Parts.Sprite("barH", null, 100, 100, 22).gameObject.AddComponent<dProgress>();
            h.spriteSlider = Parts.Sprite("knob", null, 0, 0, 1);
            h.spriteBg = Parts.Sprite("barBg", null, 100, 100, 1);
            w = Parts.Sprite("barV", null, 300, 100, 22).gameObject.AddComponent<dProgress>();
            w.vertical = true;
        });
        // 200x60 sprite on a 1024 atlas
        h.Progress = 0.25f;
        // Horizontal fill 0.25 moves the right-hand vertices to -100 + 200 x 0.25 = -50 and the
        // right UV to 50/1024.
        w.Progress = 0.5f;
        Vector3[] v = Verts(h);
        V(-50, -30, v[1]);
        V(-50, 30, v[3]);
        N(50 / 1024f, h.GetComponent<MeshFilter>().mesh.uv[1].x);
        Assert.Equal(new Vector3(150, 100, -0.1f), h.spriteSlider.transform.position);
        // Vertical fill 0.5 lifts the top vertices to -30 + 60 x 0.5 = 0 and the top UV to
        // 30/1024.
        v = Verts(w);
        V(-100, 0, v[2]);
        V(100, 0, v[3]);
        N(30 / 1024f, w.GetComponent<MeshFilter>().mesh.uv[2].y);
        h.Progress = 2;
        Assert.Equal(1, h.Progress);
        V(100, -30, Verts(h)[1]);
        // Hide fades the bar, knob and background together from alpha 1: 0.3125 after one frame, 0
        // after two.
        h.Alpha = 1;
        h.Hide();
        F();
        Assert.All(h.GetComponent<MeshFilter>().mesh.colors, c => N(0.3125f, c.a));
        N(0.3125f, h.spriteSlider.color.a);
        N(0.3125f, h.spriteBg.color.a);
        F();
        N(0, h.spriteBg.color.a);
    }

    [Fact]
    public void BaseButtonReportsMouseActionsAndNoClickWhileDisabledOrLocked()
    {
        var log = new List<string>();
        BaseButton b = null;
        Engine.Build(() =>
        {
            b = Parts.Sprite("btn", null, 100.4f, 100.6f, 1).gameObject.AddComponent<BaseButton>();
            Parts.Sprite("btn.lock", b.transform, 100, 101, 2);
            b.id = 7;
            // Each action is logged with the id and the reported point, which the expected log
            // shows as 100,101 even for the press at 110,110.
            b.mouseActionCallBack = (id, act, pos) => log.Add(id + " " + act + " " + pos.x + "," + pos.y);
        });
        b.Visible = true;
        Renderer up = b.transform.GetChild(0).renderer;
        Assert.False(up.enabled);
        F();
        F(100, 101);
        F(110, 110, 1);
        b.Enable = false;
        // While disabled and while locked, a press over the button logs enter but no clickDown;
        // the press after unlocking gives the second clickDown, and the idle frame gives leave.
        F(100, 101, 1);
        Assert.Equal(new Color(0.5f, 0.5f, 0.5f, 0.5f), b.GetComponent<tk2dSprite>().color);
        b.Enable = true;
        b.Locked = true;
        Assert.True(up.enabled);
        Assert.Equal(new Color(0.3f, 0.3f, 0.3f, 0.8f), b.GetComponent<tk2dSprite>().color);
        F(100, 101, 1);
        b.Locked = false;
        F(100, 101, 1);
        F();
        Assert.Equal(new[] { "enter", "clickDown", "enter", "enter", "clickDown", "leave" }.Select(a => "7 " + a + " 100,101"), log);
    }

    [Fact]
    public void ButtonHitsByColliderAndNoClickWhileLocked()
    {
        var log = new List<string>();
        Button b = null;
        Engine.Build(() =>
        {
            tk2dSprite bg = Parts.Sprite("btn", null, 200, 100, 1);
            // The 100x60 box collider decides hits: x 240 is inside 200 +/- 50 and x 300 is
            // outside.
            Parts.Box(bg.gameObject, 100, 60);
            Parts.Sprite("UpSpr", bg.transform, 200, 100, 3);
            b = bg.gameObject.AddComponent<Button>();
            b.icon = Parts.Sprite("btn.icon", bg.transform, 200, 100, 4);
            b.id = 3;
            b.mouseActionCallBack = (id, act, pos) => log.Add(id + " " + act + " " + pos.x);
        });
        b.Visible = true;
        // SpriteId sets the icon and picks a background: 65 gives background sprite 2 and 10 gives
        // sprite 1.
        b.SpriteId = 65;
        Assert.Equal(2, b.GetComponent<tk2dSprite>().spriteId);
        b.SpriteId = 10;
        Assert.Equal(1, b.GetComponent<tk2dSprite>().spriteId);
        Assert.Equal(10, b.icon.spriteId);
        F(240, 100);
        F(240, 100, 1);
        b.Locked = true;
        Assert.True(b.transform.Find("UpSpr").renderer.enabled);
        // The press while locked logs nothing and UpSpr is shown; every logged point is the
        // button's x, 200.
        F(240, 100, 1);
        b.Locked = false;
        F(300, 100);
        Assert.Equal(new[] { "3 enter 200", "3 clickDown 200", "3 leave 200" }, log);
    }

    [Fact]
    public void DGuiButtonHighlightsPressesAndRaisesMouseUpOverIt()
    {
        dGuiButton b = null;
        int ups = 0;
        Engine.Build(() =>
        {
            Parts.Add<Effect>("Effect", null);
            tk2dSprite s = Parts.Sprite("gbtn", null, 100, 100, 1);
            b = s.gameObject.AddComponent<dGuiButton>();
            b.spriteBgHighLight = Parts.Sprite("gbtn.hl", s.transform, 100, 100, 2);
            b.btnIcon = Parts.Sprite("gbtn.icon", s.transform, 100, 100, 3);
            b.onMouseClickCurve = Parts.Curve(0, 1, 0.25f, 0.5f);
            b.OnMouseUp = () => ups++;
        });
        F();
        b.Visible = true;
        // U runs a frame with the mouse at (x, 100) and then the button's MyUpdate.
        void U(int m, float x = 100) { F(x, 100, m); b.MyUpdate(); }
        U(0);
        Assert.Contains("sound buttonActivate", Engine.Listing());
        U(0);
        N(0.625f, b.spriteBgHighLight.color.a);
        U(1);
        Assert.Contains("sound buttonClick", Engine.Listing());
        U(2);
        // Held for one 0.125 s frame, the icon scale is 0.75, halfway between the click curve's
        // keys 1 and 0.5.
        N(0.75f, b.btnIcon.scale.x);
        N(0.375f, b.spriteBgHighLight.color.a);
        U(3);
        Assert.Equal(1, ups);
        U(0);
        U(0);
        N(1, b.spriteBgHighLight.color.a);
        // played back to the curve's start: the base scale
        N(1, b.btnIcon.scale.x);
        U(1);
        // A press released at x 300, off the button, raises no second OnMouseUp.
        U(3, 300);
        Assert.Equal(1, ups);
    }

    [Fact]
    public void DCheckBoxTogglesOnClickUnlessDisabled()
    {
        dCheckBox c = null;
        var ids = new List<int>();
        Engine.Build(() =>
        {
            Parts.Add<Effect>("Effect", null);
            c = Parts.CheckBox("cb", null, 100, 100, 4);
            c.OnChangeCheck = ids.Add;
        });
        c.Visible = true;
        Assert.False(c.renderer.enabled);
        Assert.True(c.bg.enabled && c.textMesh.renderer.enabled);
        void U(int m) { F(100, 100, m); c.MyUpdate(); }
        U(1);
        Assert.True(c.Checked && c.renderer.enabled);
        c.Enable = false;
        Assert.Equal(new Color(0.5f, 0.5f, 0.5f, 1), c.GetComponent<tk2dSprite>().color);
        U(0);
        U(1);
        Assert.True(c.Checked);
        c.Enable = true;
        U(0);
        U(1);
        Assert.False(c.Checked || c.renderer.enabled);
        // OnChangeCheck gets the box's id 4 once per real toggle, two in all; the press while
        // disabled adds none.
        Assert.Equal(new[] { 4, 4 }, ids);
    }

    [Fact]
    public void DSliderDragSetsValueAndKnob()
    {
        dSlider s = null;
        int n = 0;
        Engine.Build(() =>
        {
            s = Parts.Slider("sl", null, 200, 100);
            s.OnChangeValue = () => n++;
        });
        Assert.False(s.renderer.enabled || s.slider.renderer.enabled);
        s.Visible = true;
        // travel 210 - 2 * 5 = 200 wide, from x 100
        s.Value = 0.3f;
        // 0.3 of the 200 travel puts the knob at 100 + 60 = 160; the idle knob is squashed to 0.8
        // in y and the track clip follows the value.
        N(160, s.slider.transform.position.x);
        N(0.8f, s.slider.scale.y);
        N(0.3f, s.GetComponent<tk2dClippedSprite>().ClipRect.width);
        void U(float x, float y, int m) { F(x, y, m); s.MyUpdate(); }
        // A press at y 150, off the track, calls no handler.
        U(200, 150, 1);
        Assert.Equal(0, n);
        // Pressing at x 200 gives (200 - 100)/200 = 0.5; dragging to x 400 clamps to 1, knob at
        // 300, full height while dragged.
        U(200, 100, 1);
        N(0.5f, s.Value);
        N(200, s.slider.transform.position.x);
        U(400, 200, 2);
        Assert.Equal(1, s.Value);
        N(300, s.slider.transform.position.x);
        N(1, s.slider.scale.y);
        // Release at x 95 and the idle frame leave the value at 1; the handler ran twice, for 0.5
        // and 1, and not for the Value set in code.
        U(95, 100, 3);
        U(95, 100, 0);
        Assert.Equal(1, s.Value);
        Assert.Equal(2, n);
    }

    [Fact]
    public void DItemListClickPicksAnItem()
    {
        dItemList l = null;
        Engine.Build(() =>
        {
            l = Parts.Add<dItemList>("list", null);
            l.selected = Parts.Sprite("list.sel", null, 400, 0, 1);
            l.items = new tk2dTextMesh[3];
            for (int i = 0; i < 3; i++)
            {
                l.items[i] = Parts.Text("item" + i, null, 400, 300 - 50 * i);
                Parts.Box(l.items[i].gameObject, 200, 40);
            }
            l.size = 2;
        });
        Assert.Equal(3, l.maxSize);
        Assert.False(l.selected.renderer.enabled || l.items[2].renderer.enabled);
        // An out-of-range index 5 reads back as 0, with the marker on item 0 at y 300.
        l.Active = 5;
        Assert.Equal(0, l.Active);
        N(300, l.selected.transform.position.y);
        void U(float y, int m) { F(400, y, m); l.MyUpdate(); }
        // Hovering item 1 without a press keeps the choice; a press picks it and moves the marker
        // to y 250, while a press on item 2, beyond size 2, is ignored.
        U(250, 0);
        Assert.Equal(0, l.Active);
        U(250, 1);
        Assert.Equal(1, l.Active);
        N(250, l.selected.transform.position.y);
        U(200, 1);
        Assert.Equal(1, l.Active);
        l.Visible = true;
        Assert.True(l.selected.renderer.enabled && l.items[2].renderer.enabled);
    }

    [Fact]
    public void CurveMoveSlidesForthAndBack()
    {
        CurveMove m = null;
        dGuiSimpleButton b = null;
        Engine.Build(() =>
        {
            b = Parts.Button("cmb", null, 0, 0);
            m = Parts.Add<CurveMove>("mover", null, 10, 20);
            m.begin = new Vector2(10, 20);
            m.end = new Vector2(40, 60);
            m.curve = Parts.Curve(0, 0, 1, 1);
            m.speed = 2;
            m.btns = new[] { b };
        });
        F();
        b.Visible = false;
        m.Play();
        Assert.True(b.textMesh.renderer.enabled);
        F();
        // a quarter of the 50 long way
        V(17.5f, 30, m.transform.localPosition);
        // speed 2 x 0.125 s covers a quarter of the (30, 40) way per frame, so four frames reach
        // the end and move turns false.
        F(); F(); F();
        V(40, 60, m.transform.localPosition);
        Assert.False(m.move);
        m.Play();
        F();
        // A second Play reverses: Up is -1 and the first frame moves 7.5, 10 back from the end;
        // back at the start the button text is hidden again.
        Assert.Equal(-1, m.Up);
        V(32.5f, 50, m.transform.localPosition);
        F(); F(); F();
        V(10, 20, m.transform.localPosition);
        Assert.False(m.move || b.textMesh.renderer.enabled);
    }

    [Fact]
    public void TrainMovesWithSmokeAndSound()
    {
        Train t = null;
        Engine.Build(() =>
        {
            Parts.Add<Effect>("Effect", null);
            t = Parts.Add<Train>("train", null, 100, 50);
            t.speed = new Vector3(40, 8, 0);
            t.smoke = t.gameObject.AddComponent<ParticleSystem>();
        });
        F();
        Assert.Same(t, Train.Instance);
        V(100, 50, t.transform.position);
        t.Move();
        Assert.True(t.smoke.isPlaying);
        Assert.Contains("sound trainMove", Engine.Listing());
        F(); F();
        // Two frames of 0.125 s at speed (40, 8) move it by (10, 2).
        V(110, 52, t.transform.position);
    }

    [Fact]
    public void TumbleweedPlaysRandomAnimationsWithoutRepeats()
    {
        Tumbleweed w = null;
        Engine.Build(() =>
        {
            w = Parts.Add<Tumbleweed>("tw", null);
            w.delay = new Vector2(1, 2);
            w.tw = new TwoAnims[3];
            for (int i = 0; i < 3; i++)
                w.tw[i] = new TwoAnims { animMove = Parts.Add<Animation>("move" + i, null), animJump = Parts.Add<Animation>("jump" + i, null) };
        });
        var seq = new List<int>();
        var cnt = new int[3];
        // 160 frames of 0.125 s make 20 s; a rise in a move animation's playCount marks a new
        // start.
        for (int f = 0; f < 160; f++)
        {
            F();
            for (int i = 0; i < 3; i++)
            {
                if (w.tw[i].animMove.playCount > cnt[i])
                {
                    cnt[i]++;
                    seq.Add(i);
                    Assert.InRange(w.timer, 1, 2);
                }
            }
        }
        // 20 s with gaps of 1 to 2 s
        Assert.InRange(seq.Count, 8, 20);
        // Every tumbleweed plays at least once, no two starts in a row pick the same one, and each
        // jump plays as often as its move.
        Assert.DoesNotContain(0, cnt);
        for (int i = 1; i < seq.Count; i++)
            Assert.NotEqual(seq[i - 1], seq[i]);
        Assert.Equal(cnt, w.tw.Select(a => a.animJump.playCount));
    }

    [Fact]
    public void CustomUtilPicksByProgressAndProbability()
    {
        int[] d = { 10, 20, 30, 40, 50 };
        // The expected picks match index floor(p x 4) clamped to 0..4: 0.6 gives 2 (30), 0.99
        // gives 3 (40), -1 gives 0 and 2 gives 4.
        Assert.Equal(new[] { 10, 30, 40, 50, 50 }, new[] { -1, 0.6f, 0.99f, 1, 2 }.Select(p => Stuff.GetNumByProgress(p, d)));
        var n = new int[3];
        for (int i = 0; i < 4000; i++)
            n[ProbabilityState.GetNewState(new float[] { 1, 1, 2 }, 0)]++;
        // Weights 1, 1, 2 out of 4 give expected counts 1000, 1000 and 2000 in 4000 draws, checked
        // within 150 either way.
        Assert.InRange(n[0], 850, 1150);
        Assert.InRange(n[1], 850, 1150);
        Assert.InRange(n[2], 1850, 2150);
        Assert.Equal(1, ProbabilityState.GetNewState(new float[] { 0, 5, 0 }, 2));
    }
}
