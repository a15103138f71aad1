/*
 * Turns one level cell's data into what the map shows. Map sets its level, season, stars and best
 * time, and this class derives the cell sprite, star icons and hover highlight from them. A click
 * reports the level index through OnClick, which must be assigned before any click arrives.
 */
using System;
using UnityEngine;

public class MapItem : dGuiItem {
    public LevelInfo.seasonType season;
    public int level;
    public int lvlInSeason;
    public float bestTime;
    public int stars;

    public tk2dSprite star1;
    public tk2dSprite star2;
    public tk2dSprite star3;

    public tk2dSprite bgHl;

    public Action<int> OnClick;

    public void Enter() {
        Reset();
    }

    public void Leave() {

    }

    /// <summary>
    /// Stars and highlight follow the visible field that base.Visible sets; hiding also clears any
    /// hover highlight.
    /// </summary>
    public override bool Visible {
        set {
            base.Visible = value;

            SetStarsVisible();

            if (!visible) {
                bgHl.renderer.enabled = false;
            }
        }
    }

    /// <summary>
    /// Enabled cells get a sprite that depends on the profile mode; calling SetLast afterwards
    /// replaces it.
    /// </summary>
    public override bool Enable {
        set {
            base.Enable = value;

            if (enable) {
                if (G.curProfile.Mode == ProfileItem.ProgrMode.norush) {
                    sprite.spriteId = 45;
                }
                else {
                    sprite.spriteId = 17;
                }
            }
            else {
                sprite.spriteId = 16;
            }
        }
    }

    public void SetLast() {
        sprite.spriteId = 46;
    }

    protected override void InnerUpdate() {
    }

    protected override void MyMouseEnter() {
        Effect.Instance.Play(Effect.sn.buttonActivate); 

        if (visible) {
            bgHl.renderer.enabled = true;
        }
    }

    protected override void MyMouseLeave() {
        bgHl.renderer.enabled = false;
    }

    protected override void MyMouseHover() {
    }

    protected override void MyMouseClickDown() {
    }

    protected override void MyMouseClickUp() {
        Effect.Instance.Play(Effect.sn.buttonClick); 
        OnClick(level);
    }

    /// <summary>
    /// Shows the first n stars for n = stars, so 2 lights star1 and star2; all stay hidden while
    /// the cell is not visible.
    /// </summary>
    void SetStarsVisible() {
        star1.renderer.enabled = visible && stars > 0;
        star2.renderer.enabled = visible && stars > 1;
        star3.renderer.enabled = visible && stars > 2;
    }

    void Awake() {
        Init();
    }
}
