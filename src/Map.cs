/*
 * Drives the level-select map. Initialize builds one MapItem per level and lays them out by
 * season, and Enter reloads progress from the current profile and shows the season of the last
 * played level. MyUpdate forwards per-frame updates to whichever of the map, the story player or
 * the yes/no dialog is active. Picking a level only updates the info panel, while Play either
 * loads the level or first runs a story scene whose completion callback loads the level or leaves
 * for the last scene. A mode change waits in nextMode until the dialog is confirmed and is written
 * to the profile on the next Enter. Initialize must run before Enter, because Enter and Reload
 * index the items array it fills.
 */
using System;
using UnityEngine;

public class Map : MonoBehaviour {

    public const int maxLevel = 56;
    public const int maxSeason = 7;

    /// <summary>
    /// Static so code outside this component can read the chosen level and the viewed season;
    /// curSeason can differ from curLevel's season while the player browses.
    /// </summary>
    public static int curLevel;
    public static LevelInfo.seasonType curSeason;

    public History history;

    /// <summary>
    /// Enter, OnPlay and EnterAafterLastLevel call Play unconditionally, while Leave calls it only
    /// when Up is 1.
    /// </summary>
    public CurveMove bottomPart;
    /// <summary>
    /// Slide animations for the season arrows, kept in step with the arrows' Enable by
    /// SetButtonEnable.
    /// </summary>
    public CurveMove prevMove;
    public CurveMove nextMove;

    public dGuiSimpleButton prevLoc;
    public dGuiSimpleButton nextLoc;
    public dGuiSimpleButton play;
    public dGuiSimpleButton cancel;
    public dCheckBox checkRelax;
    public dCheckBox checkNormal;
    public dCheckBox checkExpert;

    public tk2dSprite seasonImage;
    public tk2dSprite levelImage;
    public TextMesh seasonTxt;
    public TextMesh levelTxt;
    public TextMesh levelNameTxt;
    public tk2dTextMesh expertTitleTxt;
    public tk2dTextMesh allStarsTxt;
    public tk2dTextMesh allStarsCountTxt;
    public tk2dTextMesh bestTimeTxt;

    /// <summary>
    /// Invoked by ChangeMode after the player confirms a mode switch, so it must be assigned before
    /// the dialog's OK is pressed.
    /// </summary>
    public Action ChangePlayMode;

    //various sprites:
    static readonly int[] siSeasonImg = new int[] { 22, 23, 24, 25, 26, 27, 28 };
    /// <summary>
    /// Text ids for season names; like the sprite table above, it is indexed by the season's enum
    /// value, so both need an entry for each of the maxSeason seasons.
    /// </summary>
    static readonly int[] seasonTxtId = { 31, 32, 33, 34, 35, 36, 37 };

    public tk2dSprite allStarsBg;
    public tk2dSprite selectedLvl;

    public MapItem itemPrefab;
    /// <summary>
    /// One item per level index, filled by Initialize; items[i].level equals i.
    /// </summary>
    public MapItem[] items;

    /// <summary>
    /// Layout inputs for Initialize: startPos is the first cell, offset steps between columns,
    /// rowOffset steps between rows, and itmsInRow sets how many columns a row holds.
    /// </summary>
    public Vector2 startPos;
    public Vector2 offset;
    public Vector2 rowOffset;
    public int itmsInRow;

    /// <summary>
    /// Selects which component MyUpdate drives each frame.
    /// </summary>
    MapStates state;

    /// <summary>
    /// Mode ids as used by SelectMode; nextMode is -1 while no change is pending, and selectedMode
    /// is -1 until the first Enter.
    /// </summary>
    int selectedMode;
    int nextMode;

    enum MapStates {
        map, history, ynMess
    } 

    /// <summary>
    /// Shows the closing story instead of the map; OnHistoryComplete later sends the player to the
    /// last scene unless CurHistory is below History.sn.end.
    /// </summary>
    public void EnterAafterLastLevel() {
        state = MapStates.history;

        bottomPart.Play();

        history.Run((int)History.sn.end);

        //hide map
        Visible = false;
    }

    public void Enter() {
        state = MapStates.map;

        Visible = true;

        // A pending mode from a confirmed dialog is written to the profile, saved and then
        // cleared; otherwise the profile's mode decides which box is checked.
        if (nextMode == -1) {
            selectedMode = SelectMode.IdByMode(G.curProfile.Mode);
        }
        else {
            selectedMode = nextMode;
            G.curProfile.Mode = SelectMode.ModeById(selectedMode);
            G.Profile.SaveData();
            nextMode = -1;
        }

        SelectedCheckBox = selectedMode;

        // Reload runs after Visible = true because that setter enables every text and sprite, and
        // Reload then hides the star total in norush mode and sets item visibility per season.
        Reload();

        prevLoc.Enter();
        nextLoc.Enter();
        play.Enter();
        cancel.Enter();

        // Depends on curSeason, which Reload has just set.
        SetButtonEnable();

        for (int i = 0; i < items.Length; i++) {
            items[i].Enter();
        }

        bottomPart.Play();
    }

    public void Leave() {
        Visible = false;

        for (int i = 0; i < items.Length; i++) {
            items[i].Leave();
        }

        if (bottomPart.Up == 1) {
            bottomPart.Play();
        }
    }

    public void HideBottom() {
        prevLoc.Visible = false;
        nextLoc.Visible = false;
        play.Visible = false;
    }

    /// <summary>
    /// Only the active part is updated, so map buttons and items are not updated while a story or
    /// the dialog is up.
    /// </summary>
    public void MyUpdate() {
        if (state == MapStates.map) {
            checkExpert.MyUpdate();
            checkRelax.MyUpdate();
            checkNormal.MyUpdate();

            for (int i = 0; i < items.Length; i++) {
                items[i].MyUpdate();
            }

            prevLoc.MyUpdate();
            nextLoc.MyUpdate();
            play.MyUpdate();
            cancel.MyUpdate();
        }
        else if (state == MapStates.history) {
            history.MyUpdate();
        }
        else if (state == MapStates.ynMess) {
            G.YNMess.MyUpdate();
        }
    }

    public void Initialize() {
        items = new MapItem[maxLevel];

        for (int i = 0; i < maxLevel; i++) {
            items[i] = (MapItem)Instantiate(itemPrefab);

            // Every item reports its own level index back through OnItemClick.
            items[i].OnClick = OnItemClick;

            items[i].level = i;
            items[i].season = LevelList.GetSeasonByLevel(i);
            // lvlInSeason counts from 1 within a season; if a season's minLvlInSeason is 7, level
            // 9 gets lvlInSeason 3.
            items[i].lvlInSeason = i - LevelList.minLvlInSeason[(int)items[i].season] + 1;

            items[i].transform.parent = transform;

            // Vertical stagger: items 1 to 3 of a season drop by 8, 16 and 8 units, and the later
            // checks set second-row drops by season size; a size other than 7, 8, 9 or 10 keeps
            // only the first-row values.
            float yOff = 0;

            //move levels
            if (items[i].lvlInSeason == 1 || items[i].lvlInSeason == 3) {
                yOff = -8;
            }
            else if (items[i].lvlInSeason == 2) {
                yOff = -16;
            }

            if (LevelList.lvlsInSeason[(int)items[i].season] == 7 && (items[i].lvlInSeason == 5 || items[i].lvlInSeason == 6)) {
                yOff = -12;
            }
            else if (LevelList.lvlsInSeason[(int)items[i].season] == 8) {
                if (items[i].lvlInSeason == 5 || items[i].lvlInSeason == 7) {
                    yOff = -8;
                }
                else if (items[i].lvlInSeason == 6) {
                    yOff = -16;
                }
            }
            else if (LevelList.lvlsInSeason[(int)items[i].season] == 9) {
                if (items[i].lvlInSeason == 5 || items[i].lvlInSeason == 8) {
                    yOff = -4;
                }
                else if (items[i].lvlInSeason == 6 || items[i].lvlInSeason == 7) {
                    yOff = -12;
                }
            }
            else if (LevelList.lvlsInSeason[(int)items[i].season] == 10) {
                if (items[i].lvlInSeason == 6 || items[i].lvlInSeason == 8) {
                    yOff = -8;
                }
                else if (items[i].lvlInSeason == 7) {
                    yOff = -16;
                }
            }

            float xOff = 0;
            // Items from lvlInSeason itmsInRow onward shift by half the difference between a full
            // row's width and the width of the leftover count; with itmsInRow 5, a 7-level season
            // and offset.x 10: nEmpty 2, fw 50, nw 20, xOff 15.
            if (items[i].lvlInSeason >= itmsInRow) {
                int nEmpty = LevelList.lvlsInSeason[(int)items[i].season] - itmsInRow;
                float fw = itmsInRow * offset.x; 
                float nw = nEmpty * offset.x; 
                xOff = fw/2 - nw/2; 
            }

            Vector2 newLoc = new Vector2(xOff, yOff);

            // Column is lvlInSeason % itmsInRow and row is lvlInSeason / itmsInRow; with itmsInRow
            // 5, lvlInSeason 7 lands at startPos + 2 * offset + rowOffset, plus the shifts above.
            items[i].transform.position = startPos + newLoc + (items[i].lvlInSeason%itmsInRow) * offset + (items[i].lvlInSeason/itmsInRow) * rowOffset;
        }

        // Handlers are wired once here; Enter and MyUpdate then only drive the widgets.
        play.OnMouseUp = OnPlay;
        prevLoc.OnMouseUp = OnPrevLoc;
        nextLoc.OnMouseUp = OnNextLoc;

        checkExpert.OnChangeCheck = OnChangeMode;
        checkRelax.OnChangeCheck = OnChangeMode;
        checkNormal.OnChangeCheck = OnChangeMode;

        history.Initialize();
        history.OnComplete = OnHistoryComplete;

        #region Set Lang Text
        allStarsTxt.text = Lang.GetText(40);
        checkRelax.Text = Lang.GetText(44);
        checkNormal.Text = Lang.GetText(45);
        checkExpert.Text = Lang.GetText(46);
        #endregion

        // With nextMode at -1 the first Enter takes the mode from the profile.
        nextMode = -1;
        selectedMode = -1;

        Visible = false;
    }

    void Reload() {
        curLevel = -1;
        curSeason = LevelInfo.seasonType.startLoc;

        // A lastLvl of -1 survives to the check below, which then shows a random level.
        curLevel = G.curProfile.CurProgress.lastLvl;

        // When dMain's survey flag is set, the last level is capped at index 11.
        if (dMain.Instance.survey && curLevel > 11) {
            curLevel = 11;
        }

        for (int i = 0; i < maxLevel; i++) {
            items[i].stars = G.curProfile.CurProgress.items[i].stars;
            items[i].bestTime = G.curProfile.CurProgress.items[i].bestTime;

            // A level is selectable if it has a best time above 0 or is the last level in
            // progress.
            items[i].Enable = (items[i].bestTime > 0 || curLevel == i);
        }

        if (G.curProfile.Mode == ProfileItem.ProgrMode.norush) {
            allStarsBg.renderer.enabled = false;
            allStarsTxt.renderer.enabled = false;
            allStarsCountTxt.renderer.enabled = false;
        }
        else {
            allStarsBg.renderer.enabled = true;
            allStarsTxt.renderer.enabled = true;
            allStarsCountTxt.renderer.enabled = true;
            allStarsCountTxt.text = G.curProfile.CurProgress.allStars.ToString() + "/168";
        }

        // With no progress a random level is shown; otherwise SetLast runs after the loop so its
        // sprite replaces the one the Enable setter chose.
        if (curLevel == -1) {
            curLevel = UnityEngine.Random.Range(0, maxLevel);
        }
        else {
            items[curLevel].SetLast();
        }

        // The viewed season starts as the shown level's season, so the selection marker is
        // visible.
        curSeason = LevelList.GetSeasonByLevel(curLevel);

        ReloadLevelInfo();
        ReloadSeasonInfo();
    }

    void ReloadLevelInfo() {
        selectedLvl.transform.position = items[curLevel].transform.position;
        selectedLvl.renderer.enabled = (curSeason == LevelList.GetSeasonByLevel(curLevel));

        // Best time is hidden in norush mode and for levels whose bestTime is not above 0.
        if (G.curProfile.Mode != ProfileItem.ProgrMode.norush && items[curLevel].bestTime > 0) {
            bestTimeTxt.text = Lang.GetText(41) + " " + GameTimer.GetMinSecStrByTime(items[curLevel].bestTime);
            bestTimeTxt.renderer.enabled = true;
        }
        else {
            bestTimeTxt.renderer.enabled = false;
        }

        levelTxt.text = Lang.GetTextWithNum(26, curLevel + 1);
        // Level names use consecutive text ids, one per level index.
        levelNameTxt.text = Lang.GetText(1501 + curLevel);

        string levelName = (curLevel + 1).ToString();

        // Level indices 40 to 46 have two image variants: _b when lastLvl is -1 or past this
        // level, _a otherwise; curLevel 42 gives 43_b with lastLvl 45 and 43_a with lastLvl 42.
        if (curLevel >= 40 && curLevel <= 46) {
            if (G.curProfile.CurProgress.lastLvl == -1 || G.curProfile.CurProgress.lastLvl > curLevel) {
                levelName += "_b";
            }
            else {
                levelName += "_a";
            }
        }

        levelImage.spriteId = levelImage.GetSpriteIdByName(levelName);
    }

    void ReloadSeasonInfo() {
        seasonImage.spriteId = siSeasonImg[(int)curSeason];
        seasonTxt.text = Lang.GetText(seasonTxtId[(int)curSeason]);

        for (int i = 0; i < items.Length; i++) {
            // Items are shown only for the viewed season; this is what shows them again after
            // Visible = false hid them all.
            items[i].Visible = (items[i].season == curSeason);
        }

        selectedLvl.renderer.enabled = (curSeason == LevelList.GetSeasonByLevel(curLevel));
    }

    void SetButtonEnable() {
        // Arrows are disabled at the first and last season, which is the only limit on curSeason
        // in OnPrevLoc and OnNextLoc.
        prevLoc .Enable = ((int)curSeason) > 0;
        nextLoc.Enable = ((int)curSeason) < (maxSeason - 1);

        // Play is called only when the animation's Up value disagrees with the arrow's state: Up 1
        // while disabled or -1 while enabled.
        if (prevMove.Up == 1 && !prevLoc.Enable) {
            prevMove.Play();
        }
        else if (prevMove.Up == -1 && prevLoc.Enable) {
            prevMove.Play();
        }

        if (nextMove.Up == 1 && !nextLoc.Enable) {
            nextMove.Play();
        }
        else if (nextMove.Up == -1 && nextLoc.Enable) {
            nextMove.Play();
        }
    }

    /// <summary>
    /// Setting true does not show items, since their visibility depends on the viewed season and
    /// ReloadSeasonInfo sets it.
    /// </summary>
    bool Visible {
        set {
            checkRelax.Visible = value;
            checkNormal.Visible = value;
            checkExpert.Visible = value;
            cancel.Visible = value;

            selectedLvl.renderer.enabled = value;
            seasonImage.renderer.enabled = value;
            levelImage.renderer.enabled = value;
            allStarsBg.renderer.enabled = value;

            seasonTxt.renderer.enabled = value;
            levelTxt.renderer.enabled = value;
            levelNameTxt.renderer.enabled = value;
            allStarsTxt.renderer.enabled = value;
            allStarsCountTxt.renderer.enabled = value;
            bestTimeTxt.renderer.enabled = value;

            if (!value) {
                for (int i = 0; i < items.Length; i++) {
                    items[i].Visible = value;
                }
            }
        }
    }

    /// <summary>
    /// Changes only the selected level and the info panel; the viewed season is kept.
    /// </summary>
    void OnItemClick(int iItem) {
        curLevel = iItem;

        ReloadLevelInfo();
    }

    void OnPlay() {
        int nHist = -1;

        // Seven level indices run a story scene before the level; Play on any other level loads it
        // directly.
        if (curLevel == 0) {
            nHist = (int)History.sn.s1;
        }
        else if (curLevel == 7) {
            nHist = (int)History.sn.s2;
        }
        else if (curLevel == 12) {
            nHist = (int)History.sn.s3;
        }
        else if (curLevel == 20) {
            nHist = (int)History.sn.s4;
        }
        else if (curLevel == 30) {
            nHist = (int)History.sn.s5;
        }
        else if (curLevel == 40) {
            nHist = (int)History.sn.s6;
        }
        else if (curLevel == 47) {
            nHist = (int)History.sn.s7;
        }

        if (nHist == -1) {
            dMain.Instance.LoadLevel();
        }
        else {
            state = MapStates.history;

            history.Run(nHist);

            Visible = false;

            bottomPart.Play();
        }
    }

    void OnChangeMode(int id) {
        // The matching box's Checked state is inverted; picking the already selected mode does
        // nothing further.
        if (id == 0) {
            checkRelax.Checked = !checkRelax.Checked;
        }
        else if (id == 1) {
            checkNormal.Checked = !checkNormal.Checked;
        }
        else if (id == 2) {
            checkExpert.Checked = !checkExpert.Checked;
        }
        
        // A different mode is only stored in nextMode while a confirmation shows; the dialog
        // buttons are rewired on each show so OK and Cancel reach this map, and MyUpdate then
        // drives only the dialog.
        if (id != selectedMode) {
            nextMode = id;
            if (id == 0) {
                G.YNMess.Show(YNMessage.ynMessType.changeRelaxMode, false);
            }
            else if (id == 1) {
                G.YNMess.Show(YNMessage.ynMessType.changeNormalMode, false);
            }
            else if (id == 2) {
                G.YNMess.Show(YNMessage.ynMessType.changeExpertMode, false);
            }
            G.YNMess.okBtn.OnMouseUp = ChangeMode;
            G.YNMess.cancelBtn.OnMouseUp = DontChangeMode;

            state = MapStates.ynMess;
        }
    }

    public int SelectedCheckBox {
        set {
            SelectMode.SetCheckById(checkRelax, value);
            SelectMode.SetCheckById(checkNormal, value);
            SelectMode.SetCheckById(checkExpert, value);
        }
    }

    /// <summary>
    /// nextMode stays set so the next Enter commits it to the profile and saves it.
    /// </summary>
    void ChangeMode() {
        state = MapStates.map;
        G.YNMess.Visible = false;

        ChangePlayMode();
    }

    /// <summary>
    /// Clearing nextMode discards the choice, so the next Enter keeps the profile's mode.
    /// </summary>
    void DontChangeMode() {
        state = MapStates.map;
        G.YNMess.Visible = false;

        nextMode = -1;
    }

    void OnHistoryComplete() {
        // A story below end leads into loading curLevel, as OnPlay expects; end or later goes to
        // the last scene.
        if (history.CurHistory < (int)History.sn.end) {
            dMain.Instance.LoadLevel();
        }
        else {
            dMain.Instance.GoToLastScene();
        }
    }

    void OnPrevLoc() {
        curSeason = (LevelInfo.seasonType)(((int)curSeason) - 1);

        ReloadSeasonInfo();
        SetButtonEnable();
    }

    void OnNextLoc() {
        curSeason = (LevelInfo.seasonType)(((int)curSeason) + 1);

        ReloadSeasonInfo();
        SetButtonEnable();
    }

}
