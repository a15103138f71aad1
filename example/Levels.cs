/*
 * Builds the objects of a level scene and of the end scene from the Parts makers, then fills their
 * inspector fields. Level sets up a timer bar, three stars, one clear-way task and two blocked
 * places, and only level 1 also gets a message box and a cut scene. End lays out the closing cut
 * scene with four animated workers at fixed x positions and its display timings. A sprite given a
 * width and height is the 1x1 unit sprite scaled to that size. A sprite without one keeps its
 * definition's own size.
 */
using UnityEngine;

/// <summary>
/// The level scenes and the end scene, as their scene files would hold them.
/// </summary>
public static class Levels
{
    public static void Level(int n)
    {
        LevelInfo info = Parts.Add<LevelInfo>("LevelInfo", null);
        info.level = n;
        // GetSeasonByLevel is passed a zero-based index, so level 1 asks for index 0.
        info.season = LevelList.GetSeasonByLevel(n - 1);

        // A 20x200 unit sprite centred at (760, 300), with the progress and timer components added
        // to the same object.
        tk2dSprite bar = Parts.Sprite("timer", null, 760, 300, 0, 20, 200);
        dProgress progress = bar.gameObject.AddComponent<dProgress>();
        progress.vertical = true;
        GameTimer timer = bar.gameObject.AddComponent<GameTimer>();
        timer.hHeight = 100;
        timer.star1 = Parts.Sprite("goldMark", bar.transform, 785, 300, 0, 12, 12);
        timer.star2 = Parts.Sprite("silverMark", bar.transform, 785, 300, 0, 12, 12);
        timer.timerText = Parts.Text("time", null, 760, 180);
        timer.objToHide = new Renderer[] { bar.renderer, timer.star1.renderer, timer.star2.renderer, timer.timerText.renderer };

        MiddleGI gi = Parts.Add<MiddleGI>("MiddleGI", null);
        gi.stars = new GIStar[3];
        for (int i = 0; i < 3; i++)
        {
            // The stars sit at x 40, 80 and 120 on y 560. With no size given, sprite 30 keeps its
            // 40x40 definition size.
            gi.stars[i] = Parts.Sprite("star" + (i + 1), null, 40 + 40 * i, 560, 30).gameObject.AddComponent<GIStar>();
            gi.stars[i].siFallen = 31;
            gi.stars[i].siComplete = 32;
        }

        task t = Parts.Add<task>("task", null);
        // needed = 2 matches the two places built below, each of which carries a ClearWay.
        t.taskItm = new TaskItem { type = TaskMan.TaskType.clearWay, needed = 2 };
        t.txtMesh = Parts.Text("task.text", null, 400, 560);
        t.checkSpr = Parts.Sprite("task.done", null, 480, 560, 0, 16, 16);
        Parts.Add<TaskMan>("TaskMan", null).tasks = new task[] { t };

        for (int i = 0; i < 2; i++)
        {
            // The places are at x 300 and 500. Each blocker is a 60x20 child drawn over its place.
            tk2dSprite place = Parts.Sprite("place" + (i + 1), null, 300 + 200 * i, 300, 0, 80, 80);
            place.gameObject.AddComponent<DPlace>().blocker = Parts.Sprite("blocker" + (i + 1), place.transform, 300 + 200 * i, 300, 0, 60, 20);
            place.gameObject.AddComponent<ClearWay>();
        }
        Parts.Add<AmbientFx>("AmbientFx", null).ambientVolume = 0.5f;

        // Only level 1 gets the message box and the cut scene.
        if (n == 1)
            CutScene();
    }

    static void CutScene()
    {
        MeshRenderer bg = Parts.Sprite("message.bg", null, 400, 300, 0, 500, 200).GetComponent<MeshRenderer>();
        tk2dTextMesh text = Parts.Text("message.text", null, 400, 320);
        dGuiSimpleButton ok = Parts.Button("message.ok", null, 400, 240, 120, 40);
        ok.textMesh.text = "OK";
        Message m = Parts.Add<Message>("Message", null);
        m.bg = bg;
        m.text = text;
        m.okBtn = ok;

        CutSceneLvl1 c = Parts.Add<CutSceneLvl1>("CutSceneLvl1", null);
        c.shade = Parts.Sprite("cutscene.shade", null, 400, 300, 98).gameObject.AddComponent<ShadeBase>();
        c.shadeAlphaSpeed = 1;
        c.placesToBreak = new FreePlace[2];
        for (int i = 0; i < 2; i++)
        {
            // The free places are at x 200 and 600 on y 420. Each holds house sprite 35, and
            // TryToBreakHouse turns it to sprite 36.
            FreePlace p = Parts.Add<FreePlace>("freePlace" + (i + 1), null, 200 + 400 * i, 420);
            p.house = Parts.Sprite("house" + (i + 1), p.transform, 200 + 400 * i, 420, 35);
            p.siBroken = 36;
            c.placesToBreak[i] = p;
        }
    }

    public static void End()
    {
        CutSceneEnd c = Parts.Add<CutSceneEnd>("CutSceneEnd", null);
        c.bg = Parts.Sprite("end.bg", null, 400, 300, 98);
        c.logo = Parts.Sprite("logo", null, 400, 400, 0, 300, 100);
        // The workers stand at x 150, 300, 500 and 650 on y 120.
        c.animWorker1 = Worker(1, 150);
        c.animWorker2 = Worker(2, 300);
        c.animWorker3 = Worker(3, 500);
        c.animWorker4 = Worker(4, 650);
        // animTime2 to animTime4 step up by 0.25.
        c.animTime2 = 0.25f;
        c.animTime3 = 0.5f;
        c.animTime4 = 0.75f;
        c.profession = Parts.UText("profession", null, 400, 420);
        c.name = Parts.UText("titre.name", null, 400, 380);
        c.thanks = Parts.UText("thanks", null, 400, 400);
        c.theEnd = Parts.UText("theEnd", null, 400, 400);
        c.timerToEnd = 45;
        c.alphaSpeed = 2;
        c.logoDisplayTime = 2;
        c.titreDisplayTime = 2;
        c.theEndDisplayTime = 3;
        c.stayTime = 0.5f;
    }

    static Animation Worker(int i, float x)
    {
        // A 30x50 unit sprite whose Animation has Play called before it is returned.
        tk2dSprite s = Parts.Sprite("worker" + i, null, x, 120, 0, 30, 50);
        Animation a = s.gameObject.AddComponent<Animation>();
        a.Play();
        return a;
    }
}
