/*
 * Registers a builder for every scene by name: Boot, an empty Menu, Level1 up to the Map.maxLevel
 * level, and End. Boot makes one root object carrying DontDestroy and builds under it the main
 * menu, the cursor, the shade and each window. A window's owning component gets fields that point
 * at its sprites, texts and buttons. Five windows are returned and stored on dMain, while Options,
 * YNMessage, GameMenu and EndLevel are only created. Move makes a CurveMove placed at its local
 * start, and it is used for the map's sliding bottom bar and its two arrows.
 */
using UnityEngine;

/// <summary>
/// The scenes Unity would load from files: the boot scene with the DontDestroy root that holds every
/// screen, an empty menu scene, the 56 levels and the end scene. Parts are made before their owners.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        Engine.Reset();
        // The sprite collections must exist before any builder runs, since Parts.Sprite reads
        // Parts.gui.
        Parts.Init();
        Engine.AddScene("Boot", Boot);
        Engine.AddScene("Menu", () => { });
        // global:: is needed because the Map method below hides the Map type inside this class.
        for (int n = 1; n <= global::Map.maxLevel; n++)
        {
            // This copy is taken on each pass because a for loop shares n across iterations.
            // Capturing n directly would build every level with maxLevel + 1.
            int level = n;
            Engine.AddScene("Level" + n, () => Levels.Level(level));
        }
        Engine.AddScene("End", Levels.End);
    }

    static void Boot()
    {
        // Every screen object below is parented to this root, which carries DontDestroy.
        Transform root = Parts.Obj("root", null, 0, 0).transform;
        root.gameObject.AddComponent<DontDestroy>();
        dMain main = root.gameObject.AddComponent<dMain>();
        Parts.Add<LevelList>("LevelList", root);
        Parts.Add<Effect>("Effect", root);
        Parts.Add<Music>("Music", root);
        Parts.Add<dScreen>("dScreen", root);
        dCursor cursor = Parts.Sprite("cursor", root, 0, 0, 0, 12, 12).gameObject.AddComponent<dCursor>();
        // Both cursor states use the blank unit sprite.
        cursor.siState = new int[] { Parts.unit, Parts.unit };
        // Sprite 98 is defined as 800x600, so it makes a full-screen layer centred at (400, 300).
        Parts.Sprite("shade", root, 400, 300, 98).gameObject.AddComponent<Shade>();

        main.menuBg = Parts.Sprite("menu", root, 400, 300, 98).GetComponent<MeshRenderer>();
        // The main menu buttons are 160x40 at x 400, stepping down by 50 from y 400 to y 200.
        main.playBtn = Parts.Button("play", root, 400, 400);
        main.optionsBtn = Parts.Button("options", root, 400, 350);
        main.playersBtn = Parts.Button("players", root, 400, 300);
        main.authorsBtn = Parts.Button("authors", root, 400, 250);
        main.exitBtn = Parts.Button("exit", root, 400, 200);

        // These four windows are built but not stored on dMain. The next five are.
        Options(root);
        YNMessage(root);
        GameMenu(root);
        EndLevel(root);
        main.map = Map(root);
        main.changePlayer = ChangePlayer(root);
        main.enterName = EnterName(root);
        main.selectMode = SelectMode(root);
        main.authors = Authors(root);
    }

    static void Options(Transform root)
    {
        var bg = Parts.Sprite("options.bg", root, 400, 300, 0, 500, 400).GetComponent<MeshRenderer>();
        var wndTitle = Parts.Text("options.title", root, 400, 460);
        // Ids 0, 1 and 2 follow the order mute, cursor, fullscreen. Each label sits 80 to the
        // right of its box.
        var muteCheckBox = Parts.CheckBox("mute", root, 250, 400, 0);
        var cursorCheckBox = Parts.CheckBox("cursor", root, 250, 360, 1);
        var fullScreenCheckBox = Parts.CheckBox("fullscreen", root, 250, 320, 2);
        var musicSlider = Parts.Slider("music", root, 400, 260);
        var effectsSlider = Parts.Slider("effects", root, 400, 220);
        // The no-sound marks sit at x 250 on the same rows as the two sliders.
        var no_music = Parts.Sprite("no_music", root, 250, 260, 0, 20, 20).GetComponent<MeshRenderer>();
        var no_effects = Parts.Sprite("no_effects", root, 250, 220, 0, 20, 20).GetComponent<MeshRenderer>();
        var closeBtn = Parts.Button("options.close", root, 400, 150);
        closeBtn.textMesh.text = "OK";
        Options o = Parts.Add<Options>("Options", root);
        o.bg = bg;
        o.wndTitle = wndTitle;
        o.muteCheckBox = muteCheckBox;
        o.cursorCheckBox = cursorCheckBox;
        o.fullScreenCheckBox = fullScreenCheckBox;
        o.musicSlider = musicSlider;
        o.effectsSlider = effectsSlider;
        o.no_music = no_music;
        o.no_effects = no_effects;
        o.closeBtn = closeBtn;
    }

    static void YNMessage(Transform root)
    {
        // No size is given, so sprite 7 keeps its 400x200 definition size.
        var bg = Parts.Sprite("yn.bg", root, 400, 300, 7);
        var textMesh = Parts.Text("yn.text", root, 400, 340);
        // The OK and Cancel buttons are 120x40, placed 80 either side of the centre.
        var okBtn = Parts.Button("yn.ok", root, 320, 250, 120, 40);
        var cancelBtn = Parts.Button("yn.cancel", root, 480, 250, 120, 40);
        YNMessage m = Parts.Add<YNMessage>("YNMessage", root);
        m.bg = bg;
        m.textMesh = textMesh;
        m.okBtn = okBtn;
        m.cancelBtn = cancelBtn;
    }

    static void GameMenu(Transform root)
    {
        var bg = Parts.Sprite("gamemenu.bg", root, 400, 300, 0, 300, 320).GetComponent<MeshRenderer>();
        var resumeBtn = Parts.Button("resume", root, 400, 400);
        var restartBtn = Parts.Button("restart", root, 400, 350);
        var optionsBtn = Parts.Button("gamemenu.options", root, 400, 300);
        var mapBtn = Parts.Button("tomap", root, 400, 250);
        var exitBtn = Parts.Button("gamemenu.exit", root, 400, 200);
        GameMenu g = Parts.Add<GameMenu>("GameMenu", root);
        g.bg = bg;
        g.resumeBtn = resumeBtn;
        g.restartBtn = restartBtn;
        g.optionsBtn = optionsBtn;
        g.mapBtn = mapBtn;
        g.exitBtn = exitBtn;
    }

    static void EndLevel(Transform root)
    {
        // Sprite 0 is defined as 400x300. The title is made its child so that it follows the
        // panel.
        var bgSpr = Parts.Sprite("endlevel", root, 400, 300, 0);
        var bg = bgSpr.GetComponent<MeshRenderer>();
        var textMesh = Parts.Text("endlevel.title", bgSpr.transform, 400, 400);
        var timeTitleTxt = Parts.Text("endlevel.timetitle", root, 360, 330);
        var timeTxt = Parts.Text("endlevel.time", root, 440, 330);
        var okBtn = Parts.Button("endlevel.ok", root, 320, 200, 120, 40);
        okBtn.textMesh.text = "OK";
        var restartBtn = Parts.Button("endlevel.restart", root, 480, 200, 120, 40);
        restartBtn.textMesh.text = "Restart";
        var fireworks = Parts.Add<ParticleSystem>("fireworks", root, 400, 450);
        EndLevel e = Parts.Add<EndLevel>("EndLevel", root);
        e.bgSpr = bgSpr;
        e.bg = bg;
        e.textMesh = textMesh;
        e.timeTitleTxt = timeTitleTxt;
        e.timeTxt = timeTxt;
        e.okBtn = okBtn;
        e.restartBtn = restartBtn;
        e.fireworks = fireworks;
    }

    static CurveMove Move(string name, Transform parent, Vector2 begin, Vector2 end, bool auto)
    {
        CurveMove m = Parts.Add<CurveMove>(name, parent);
        // Add creates the object at the origin before parenting, so localPosition places begin
        // relative to the parent.
        m.transform.localPosition = begin;
        m.begin = begin;
        m.end = end;
        // The keys are (0, 0) and (0.5, 1), so the curve reaches 1 at time 0.5.
        m.curve = Parts.Curve(0, 0, 0.5f, 1);
        m.playAutomatically = auto;
        return m;
    }

    static Map Map(Transform root)
    {
        History h = Parts.Add<History>("History", root);
        h.pictures = new tk2dSprite[8];
        for (int i = 0; i < 8; i++)
            h.pictures[i] = Parts.Sprite(i < 7 ? "story" + (i + 1) : "storyEnd", root, 400, 300, 98);

        // The prefab sits at the origin, so its children's world positions equal their offsets.
        // The stars are at x -14, 0 and 14, and 26 below.
        MapItem prefab = Parts.Sprite("level", null, 0, 0, 16).gameObject.AddComponent<MapItem>();
        Parts.Box(prefab.gameObject, 40, 40);
        prefab.star1 = Parts.Sprite("star1", prefab.transform, -14, -26, 0, 12, 12);
        prefab.star2 = Parts.Sprite("star2", prefab.transform, 0, -26, 0, 12, 12);
        prefab.star3 = Parts.Sprite("star3", prefab.transform, 14, -26, 0, 12, 12);
        prefab.bgHl = Parts.Sprite("level.hl", prefab.transform, 0, 0, 0, 48, 48);
        Engine.MakePrefab(prefab.gameObject);

        Map m = Parts.Add<Map>("Map", root);
        m.history = h;
        m.itemPrefab = prefab;
        // With five items per row and 120 between them, a row starting at x 130 ends at 610. Each
        // row is 60 lower.
        m.startPos = new Vector2(130, 450);
        m.offset = new Vector2(120, 0);
        m.rowOffset = new Vector2(0, -60);
        m.itmsInRow = 5;
        // The arrows ride on the bottom part, so they leave the screen with it.
        m.bottomPart = Move("bottom", root, new Vector2(400, -400), new Vector2(400, 40), false);
        Transform bottom = m.bottomPart.transform;
        // Move works in local coordinates, so the arrows' begin and end points are relative to the
        // bottom part.
        m.prevMove = Move("prevMove", bottom, new Vector2(-460, 350), new Vector2(-360, 350), true);
        m.nextMove = Move("nextMove", bottom, new Vector2(460, 350), new Vector2(360, 350), true);
        m.play = Parts.Button("map.play", bottom, 400, -400);
        // Parts.Obj sets the world position before parenting. These button coordinates are
        // therefore world ones, unlike the Move positions.
        m.prevLoc = Parts.Button("prev", m.prevMove.transform, -60, -50, 40, 40);
        m.nextLoc = Parts.Button("next", m.nextMove.transform, 860, -50, 40, 40);
        // Each mover is given the buttons it carries.
        m.bottomPart.btns = new dGuiSimpleButton[] { m.play };
        m.prevMove.btns = new dGuiSimpleButton[] { m.prevLoc };
        m.nextMove.btns = new dGuiSimpleButton[] { m.nextLoc };
        m.play.textMesh.text = "Play";
        m.prevLoc.textMesh.text = "<";
        m.nextLoc.textMesh.text = ">";
        m.cancel = Parts.Button("map.cancel", root, 700, 40, 120, 40);
        m.cancel.textMesh.text = "Back";
        // Check ids 0 to 2 stand for relax, normal and expert, the same ids SelectMode uses.
        m.checkRelax = Parts.CheckBox("relax", root, 40, 220, 0);
        m.checkNormal = Parts.CheckBox("normal", root, 40, 180, 1);
        m.checkExpert = Parts.CheckBox("expert", root, 40, 140, 2);

        m.seasonTxt = Parts.UText("season", root, 400, 580);
        // Sprite 22 is defined as 200x60.
        m.seasonImage = Parts.Sprite("seasonImage", root, 400, 530, 22);
        m.allStarsBg = Parts.Sprite("allStarsBg", root, 700, 560, 0, 160, 30);
        m.allStarsTxt = Parts.Text("allStars", root, 670, 560);
        m.allStarsCountTxt = Parts.Text("allStarsCount", root, 740, 560);
        m.selectedLvl = Parts.Sprite("selectedLvl", root, 0, 0, 0, 52, 52);
        m.levelTxt = Parts.UText("levelNum", root, 400, 270);
        m.levelNameTxt = Parts.UText("levelName", root, 400, 250);
        // This sprite draws from the level collection, which holds one definition per level and _a
        // and _b pairs for levels 41 to 47.
        m.levelImage = Parts.Add<tk2dSprite>("levelImage", root, 400, 180);
        m.levelImage.Collection = Parts.levels;
        m.bestTimeTxt = Parts.Text("bestTime", root, 400, 115);
        m.expertTitleTxt = Parts.Text("expertTitle", root, 40, 250);
        return m;
    }

    static ChangePlayer ChangePlayer(Transform root)
    {
        const int slots = 5;
        dItemList list = Parts.Add<dItemList>("playerList", root);
        list.bg = Parts.Sprite("playerList.bg", root, 400, 350, 0, 300, 260).GetComponent<MeshRenderer>();
        list.selected = Parts.Sprite("playerList.selected", root, 400, 450, 0, 280, 36);
        list.items = new tk2dTextMesh[slots];
        var add = new dGuiSimpleButton[slots];
        var del = new dGuiSimpleButton[slots];
        for (int i = 0; i < slots; i++)
        {
            // The rows sit at y 450, 400, 350, 300 and 250.
            float y = 450 - 50 * i;
            list.items[i] = Parts.Text("player" + (i + 1), root, 400, y);
            // Each row's text gets a 280x40 box.
            Parts.Box(list.items[i].gameObject, 280, 40);
            // The add and delete buttons share the same spot on each row.
            add[i] = Parts.Button("add" + (i + 1), root, 600, y, 80, 40);
            add[i].textMesh.text = "+";
            del[i] = Parts.Button("delete" + (i + 1), root, 600, y, 80, 40);
            del[i].textMesh.text = "x";
        }
        var bg = Parts.Sprite("players.bg", root, 400, 300, 0, 560, 480).GetComponent<MeshRenderer>();
        var title = Parts.Text("players.title", root, 400, 510);
        var okBtn = Parts.Button("players.ok", root, 320, 130, 120, 40);
        var cancelBtn = Parts.Button("players.cancel", root, 480, 130, 120, 40);
        ChangePlayer c = Parts.Add<ChangePlayer>("ChangePlayer", root);
        c.bg = bg;
        c.title = title;
        c.okBtn = okBtn;
        c.cancelBtn = cancelBtn;
        c.itemList = list;
        c.addBtns = add;
        c.deleteBtns = del;
        return c;
    }

    static EnterName EnterName(Transform root)
    {
        InputText input = Parts.Add<InputText>("nameInput", root);
        input.textMesh = Parts.Text("name", root, 400, 320);
        var bg = Parts.Sprite("entername.bg", root, 400, 300, 0, 400, 240).GetComponent<MeshRenderer>();
        var title = Parts.Text("entername.title", root, 400, 380);
        var okBtn = Parts.Button("entername.ok", root, 320, 230, 120, 40);
        var cancelBtn = Parts.Button("entername.cancel", root, 480, 230, 120, 40);
        EnterName e = Parts.Add<EnterName>("EnterName", root);
        e.bg = bg;
        e.title = title;
        e.okBtn = okBtn;
        e.cancelBtn = cancelBtn;
        e.inputText = input;
        return e;
    }

    static SelectMode SelectMode(Transform root)
    {
        var bgRend = Parts.Sprite("selectmode.bg", root, 400, 300, 0, 600, 440).GetComponent<MeshRenderer>();
        var title = Parts.Text("selectmode.title", root, 400, 480);
        // Each description sits 30 below its check box, and the check box ids are 0 to 2 again.
        var checkRelax = Parts.CheckBox("mode.relax", root, 150, 420, 0);
        var relaxDesc = Parts.Text("mode.relax.desc", root, 400, 390);
        var checkNormal = Parts.CheckBox("mode.normal", root, 150, 340, 1);
        var normalDesc = Parts.Text("mode.normal.desc", root, 400, 310);
        var checkExpert = Parts.CheckBox("mode.expert", root, 150, 260, 2);
        var expertDesc = Parts.Text("mode.expert.desc", root, 400, 230);
        var closeBtn = Parts.Button("selectmode.ok", root, 400, 130, 120, 40);
        SelectMode s = Parts.Add<SelectMode>("SelectMode", root);
        s.bgRend = bgRend;
        s.title = title;
        s.checkRelax = checkRelax;
        s.relaxDesc = relaxDesc;
        s.checkNormal = checkNormal;
        s.normalDesc = normalDesc;
        s.checkExpert = checkExpert;
        s.expertDesc = expertDesc;
        s.closeBtn = closeBtn;
        return s;
    }

    static Authors Authors(Transform root)
    {
        Authors a = Parts.Add<Authors>("Authors", root);
        // A full-screen sprite 98 sits behind the back button.
        a.authorsBg = Parts.Sprite("authors", root, 400, 300, 98).GetComponent<MeshRenderer>();
        a.backBtn = Parts.Button("authors.back", root, 400, 60, 120, 40);
        return a;
    }
}
