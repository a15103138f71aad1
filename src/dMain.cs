/*
 * Runs the game as one state machine. Each frame, Update first samples time and the left mouse
 * button into static fields that other scripts read, then hands the frame to the one screen that
 * the state names. Start binds every screen button to a handler here, and each handler hides its
 * screen, shows the next and sets state. Levels, the menu scene and the end scene are loaded by
 * name. The profile and texts are loaded in Awake, before Start shows the first screen.
 */
using UnityEngine;

/// <summary>
/// Main script of the DontDestroy root, created first so it runs before the other scripts: reads the
/// mouse for them each frame, owns the main menu and runs the screens, levels and scenes nothing else
/// starts.
/// </summary>
public class dMain : MonoBehaviour
{
    const string menuScene = "Menu";
    const string endScene = "End";

    enum states { menu, map, options, players, enterName, selectMode, authors, ynMess, level, gameMenu, endLevel, end }

    public static dMain Instance;

    /// <summary>
    /// npDt is the real frame time, and dt is the same but 0 while paused. Code timed by dt stops
    /// under a menu, while the shade, timed by npDt, still fades.
    /// </summary>
    public static float npDt;
    public static float dt;
    /// <summary>
    /// mousePos is used for hit tests and moves off-screen while IgnoreMouse is set. niMousePos is
    /// always the real position, and the cursor sprite follows it.
    /// </summary>
    public static Vector3 mousePos;
    public static Vector3 niMousePos;
    public static bool isMouseDown;
    /// <summary>
    /// The click flags are true only on the frame the button goes down or up, while isMouseDown
    /// stays true for as long as the button is held.
    /// </summary>
    public static bool isMouseClickDown;
    public static bool isMouseClickUp;

    public Lang.langs curLang;
    public bool survey;
    /// <summary>
    /// Cleared when a level or the map is loaded and by the message's OK. While it is set, it also
    /// holds back the level timer and Escape.
    /// </summary>
    public bool IgnoreMouse;

    public EndLevel _EndLevel;
    public GameMenu _GameMenu;

    public Map map;
    public ChangePlayer changePlayer;
    public EnterName enterName;
    public SelectMode selectMode;
    public Authors authors;

    public MeshRenderer menuBg;
    public dGuiSimpleButton playBtn;
    public dGuiSimpleButton optionsBtn;
    public dGuiSimpleButton playersBtn;
    public dGuiSimpleButton authorsBtn;
    public dGuiSimpleButton exitBtn;

    states state;
    bool paused;
    bool timerStarted;
    /// <summary>
    /// Set in LevelComplete and read by OnEndLevelOk after the player closes the end screen.
    /// </summary>
    bool lastLevelFirstTime;
    /// <summary>
    /// Row of the player whose deletion is waiting for the yes or no answer.
    /// </summary>
    int deleteIndex;

    /// <summary>
    /// The sprite's bounds around its position, in world units.
    /// </summary>
    public static bool TestMouseOn(tk2dSprite spr)
    {
        // Bounds are taken around the sprite's position offset by the bounds centre. For example,
        // position (100, 50), centre (0, 0) and size (40, 20) give a hit for x from 80 to 120 and
        // y from 40 to 60.
        Bounds b = spr.GetBounds();
        Vector3 c = spr.transform.position + b.center;
        return Mathf.Abs(mousePos.x - c.x) <= b.size.x / 2 && Mathf.Abs(mousePos.y - c.y) <= b.size.y / 2;
    }

    public void LoadLevel()
    {
        map.Leave();
        paused = false;
        IgnoreMouse = false;
        timerStarted = false;
        // Cleared so that the level state does not start a timer until GameTimer.Instance is set
        // again.
        GameTimer.Instance = null;
        // Map.curLevel is 0-based, so level 0 loads the scene Level1.
        Application.LoadLevel("Level" + (Map.curLevel + 1));
        state = states.level;
    }

    public void GoToMap()
    {
        paused = false;
        IgnoreMouse = false;
        Lang.LoadData(curLang);
        Application.LoadLevel(menuScene);
        state = states.map;
        map.Enter();
    }

    public void GoToLastScene()
    {
        map.Leave();
        Application.LoadLevel(endScene);
        // The end state has no branch in Update, so no screen is polled after this.
        state = states.end;
    }

    /// <summary>
    /// Expert mode: the bronze time has passed, so the level is played again after OK.
    /// </summary>
    public void TimeIsUp()
    {
        paused = true;
        G.Shade.Show();
        G.YNMess.Show(YNMessage.ynMessType.timeIsUp, true);
        // The shared message's OK handler is replaced every time, since the delete and exit
        // prompts bind their own.
        G.YNMess.okBtn.OnMouseUp = OnTimeIsUpOk;
        state = states.ynMess;
    }

    /// <summary>
    /// Called by TaskMan when every task of the level is done.
    /// </summary>
    public void LevelComplete()
    {
        paused = true;
        // Read before SetTimeInfoToProfile records the time. Because level is 1-based, on the last
        // level the check is whether items[maxLevel - 1] still has bestTime 0, meaning this is its
        // first finish.
        lastLevelFirstTime = LevelInfo.Instance.level == Map.maxLevel &&
            G.curProfile.CurProgress.items[Map.maxLevel - 1].bestTime == 0;
        GameTimer.Instance.SetTimeInfoToProfile();
        G.Profile.SaveData();
        _EndLevel.LevelComplete();
        state = states.endLevel;
    }

    void Awake()
    {
        Instance = this;
        // Loaded here so the texts exist in curLang before Start sets the button captions; a
        // GetText call alone would load English.
        Lang.LoadData(curLang);
        G.Profile = new Profile();
        G.Profile.LoadData();
    }

    void Start()
    {
        map.Initialize();
        map.cancel.OnMouseUp = OnMapCancel;
        map.ChangePlayMode = OnChangePlayMode;

        playBtn.Text = Lang.GetText(61);
        optionsBtn.Text = Lang.GetText(2);
        playersBtn.Text = Lang.GetText(62);
        authorsBtn.Text = Lang.GetText(63);
        exitBtn.Text = Lang.GetText(4);
        playBtn.OnMouseUp = OnPlay;
        optionsBtn.OnMouseUp = OnOptions;
        playersBtn.OnMouseUp = OnPlayers;
        authorsBtn.OnMouseUp = OnAuthors;
        exitBtn.OnMouseUp = OnExit;

        changePlayer.cancelBtn.Text = Lang.GetText(20);
        changePlayer.okBtn.OnMouseUp = OnPlayersOk;
        changePlayer.cancelBtn.OnMouseUp = OnPlayersCancel;
        // Each delete button gets its row index as id, so OnDeletePlayer knows which player to
        // remove. deleteBtns must be at least as long as addBtns.
        for (int i = 0; i < changePlayer.addBtns.Length; i++)
        {
            changePlayer.addBtns[i].OnMouseUp = OnAddPlayer;
            changePlayer.deleteBtns[i].id = i;
            changePlayer.deleteBtns[i].OnMouseUpInt = OnDeletePlayer;
        }
        enterName.okBtn.OnMouseUp = OnNameOk;
        enterName.cancelBtn.OnMouseUp = OnNameCancel;
        selectMode.closeBtn.Text = Lang.GetText(19);
        selectMode.closeBtn.OnMouseUp = OnModeSelected;
        authors.backBtn.Text = Lang.GetText(64);
        authors.backBtn.OnMouseUp = OnAuthorsBack;

        _GameMenu.resumeBtn.OnMouseUp = OnResume;
        _GameMenu.OnRestartLevel = LoadLevel;
        _GameMenu.OnGoToMap = GoToMap;
        _EndLevel.okBtn.OnMouseUp = OnEndLevelOk;
        _EndLevel.restartBtn.OnMouseUp = OnEndLevelRestart;

        // Every screen starts hidden. With no saved player the game opens on name entry; otherwise
        // it opens on the menu with that player's settings applied.
        MenuVisible = false;
        authors.Leave();
        if (G.Profile.noProfile)
        {
            ShowEnterName();
        }
        else
        {
            changePlayer.ApplyPlayerSettings();
            ShowMenu();
        }
        // The menu scene loads under whichever screen was chosen above.
        Application.LoadLevel(menuScene);
    }

    void Update()
    {
        npDt = Time.deltaTime;
        dt = paused ? 0 : npDt;
        niMousePos = Input.mousePosition;
        // Far off-screen, so nothing that reads mousePos is hit while the mouse is ignored.
        mousePos = IgnoreMouse ? new Vector3(-100000, -100000, 0) : niMousePos;
        isMouseDown = Input.GetMouseButton(0);
        isMouseClickDown = Input.GetMouseButtonDown(0);
        isMouseClickUp = Input.GetMouseButtonUp(0);

        // Only the branch for the current state runs, so a handler that changes state takes effect
        // on the next frame.
        if (state == states.menu)
        {
            playBtn.MyUpdate();
            optionsBtn.MyUpdate();
            playersBtn.MyUpdate();
            authorsBtn.MyUpdate();
            exitBtn.MyUpdate();
        }
        else if (state == states.map)
        {
            map.MyUpdate();
        }
        else if (state == states.options)
        {
            G.Opt.MyUpdate();
        }
        else if (state == states.players)
        {
            changePlayer.MyUpdate();
        }
        else if (state == states.enterName)
        {
            enterName.MyUpdate();
        }
        else if (state == states.selectMode)
        {
            selectMode.MyUpdate();
        }
        else if (state == states.authors)
        {
            authors.MyUpdate();
        }
        else if (state == states.ynMess)
        {
            G.YNMess.MyUpdate();
        }
        else if (state == states.level)
        {
            // The timer starts once the player can act, after a cut scene gives the mouse back.
            if (!timerStarted && !IgnoreMouse && GameTimer.Instance != null)
            {
                GameTimer.Instance.StartTimer();
                timerStarted = true;
            }
            // Escape is ignored while IgnoreMouse is set, so the game menu cannot open during a
            // cut scene.
            if (Input.GetKeyDown(KeyCode.Escape) && !IgnoreMouse)
            {
                paused = true;
                _GameMenu.Enter();
                state = states.gameMenu;
            }
        }
        else if (state == states.gameMenu)
        {
            _GameMenu.MyUpdate();
        }
        else if (state == states.endLevel)
        {
            _EndLevel.MyUpdate();
        }
    }

    bool MenuVisible
    {
        set
        {
            menuBg.enabled = value;
            playBtn.Visible = value;
            optionsBtn.Visible = value;
            playersBtn.Visible = value;
            authorsBtn.Visible = value;
            exitBtn.Visible = value;
        }
    }

    void ShowMenu()
    {
        MenuVisible = true;
        playBtn.Enter();
        optionsBtn.Enter();
        playersBtn.Enter();
        authorsBtn.Enter();
        exitBtn.Enter();
        state = states.menu;
    }

    void OnPlay()
    {
        MenuVisible = false;
        state = states.map;
        map.Enter();
    }

    void OnMapCancel()
    {
        map.Leave();
        ShowMenu();
    }

    /// <summary>
    /// Entering the map again applies and saves the confirmed mode.
    /// </summary>
    void OnChangePlayMode()
    {
        map.Leave();
        map.Enter();
    }

    void OnOptions()
    {
        MenuVisible = false;
        // GameMenu rebinds the shared close button, so it is bound again on every entry.
        G.Opt.closeBtn.OnMouseUp = OnOptionsClose;
        G.Opt.Enter();
        state = states.options;
    }

    void OnOptionsClose()
    {
        G.Opt.Leave();
        ShowMenu();
    }

    void OnPlayers()
    {
        MenuVisible = false;
        ShowPlayers();
    }

    void ShowPlayers()
    {
        changePlayer.ReloadPlayerList();
        changePlayer.Visible = true;
        changePlayer.okBtn.Enter();
        changePlayer.cancelBtn.Enter();
        state = states.players;
    }

    void OnPlayersOk()
    {
        // The highlighted row becomes the current player and is saved at once.
        G.Profile.profile.curProfile = changePlayer.itemList.Active;
        G.Profile.SaveData();
        changePlayer.ApplyPlayerSettings();
        changePlayer.Visible = false;
        ShowMenu();
    }

    void OnPlayersCancel()
    {
        changePlayer.Visible = false;
        ShowMenu();
    }

    void OnAddPlayer()
    {
        changePlayer.Visible = false;
        ShowEnterName();
    }

    void OnDeletePlayer(int index)
    {
        deleteIndex = index;
        changePlayer.Visible = false;
        G.YNMess.Show(YNMessage.ynMessType.deletePlayer, false);
        G.YNMess.okBtn.OnMouseUp = OnDeleteYes;
        // Both answers go through OnDeleteNo, which reloads the list, so a removed row disappears.
        G.YNMess.cancelBtn.OnMouseUp = OnDeleteNo;
        state = states.ynMess;
    }

    void OnDeleteYes()
    {
        G.Profile.DeleteProfile(deleteIndex);
        OnDeleteNo();
    }

    void OnDeleteNo()
    {
        G.YNMess.Visible = false;
        ShowPlayers();
    }

    void ShowEnterName()
    {
        // Cleared so that a name typed for an earlier player does not reappear.
        enterName.inputText.Text = string.Empty;
        enterName.Visible = true;
        enterName.okBtn.Enter();
        enterName.cancelBtn.Enter();
        state = states.enterName;
    }

    void OnNameOk()
    {
        enterName.Visible = false;
        selectMode.Selected = (int)ProfileItem.ProgrMode.normal;
        selectMode.Visible = true;
        selectMode.closeBtn.Enter();
        state = states.selectMode;
    }

    void OnNameCancel()
    {
        enterName.Visible = false;
        ShowPlayers();
    }

    /// <summary>
    /// The named player is created with the chosen mode and saved; the first one goes on to the
    /// main menu, a later one back to the players.
    /// </summary>
    void OnModeSelected()
    {
        // Read before AddProfile, which sets noProfile to false.
        bool first = G.Profile.noProfile;
        selectMode.Visible = false;
        G.Profile.AddProfile(enterName.inputText.Text, selectMode.Mode);
        if (first)
        {
            changePlayer.ApplyPlayerSettings();
            ShowMenu();
        }
        else
        {
            ShowPlayers();
        }
    }

    void OnAuthors()
    {
        MenuVisible = false;
        authors.Enter();
        authors.backBtn.Enter();
        state = states.authors;
    }

    void OnAuthorsBack()
    {
        authors.Leave();
        ShowMenu();
    }

    void OnExit()
    {
        MenuVisible = false;
        G.YNMess.Show(YNMessage.ynMessType.exitGameFromGame, false);
        G.YNMess.okBtn.OnMouseUp = Application.Quit;
        G.YNMess.cancelBtn.OnMouseUp = OnExitCancel;
        state = states.ynMess;
    }

    void OnExitCancel()
    {
        G.YNMess.Visible = false;
        ShowMenu();
    }

    void OnResume()
    {
        _GameMenu.Leave();
        // Unpausing restores dt, so the level's time runs again.
        paused = false;
        state = states.level;
    }

    void OnTimeIsUpOk()
    {
        G.YNMess.Visible = false;
        G.Shade.Hide();
        // LoadLevel resets paused, so the replayed level starts running.
        LoadLevel();
    }

    void OnEndLevelOk()
    {
        _EndLevel.Leave();
        GoToMap();
        // GoToMap enters the map first, and the after-last-level entry then runs on top of it,
        // only on the first finish of the last level.
        if (lastLevelFirstTime)
            map.EnterAafterLastLevel();
    }

    void OnEndLevelRestart()
    {
        _EndLevel.Leave();
        LoadLevel();
    }
}
