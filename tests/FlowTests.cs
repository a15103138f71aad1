/*
 * Plays the game end to end through Program: Start boots the scene, and each script line such as
 * click x y, type, key or wait goes to Program.Run, after which Engine.Listing gives a text dump
 * of the shown objects that tests search for labels, sprite ids and alpha. Every test instance
 * points GAME_DATA at its own new temporary folder, and Dispose deletes it. Player writes a
 * profile before booting so a test can start past the first-run prompt, and Saved reads the stored
 * profile back.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

// The jobs as a user runs them: the boot scene started by the example and typed commands.
public class FlowTests : IDisposable
{
    /// <summary>
    /// Format N gives the Guid's 32 hex digits without hyphens, so each test instance gets its own
    /// folder name.
    /// </summary>
    readonly string dir = Path.Combine(Path.GetTempPath(), "flow" + Guid.NewGuid().ToString("N"));

    public FlowTests() { Environment.SetEnvironmentVariable("GAME_DATA", dir); }

    public void Dispose() { Directory.Delete(dir, true); }

    /// <summary>
    /// Each line of the script is one command; the listing is taken once, after the last.
    /// </summary>
    static string Run(string script)
    {
        foreach (string line in script.Split('\n'))
            Program.Run(line);
        return Engine.Listing();
    }

    /// <summary>
    /// LoadData runs before AddProfile so the new player joins whatever is already saved, and the
    /// levels before lastLvl get a recorded best time of 50 before Program.Start boots.
    /// </summary>
    static void Player(ProfileItem.ProgrMode mode, int lastLvl)
    {
        var p = new Profile();
        p.LoadData();
        LevelProgress progress = p.AddProfile("Ann", mode).CurProgress;
        progress.lastLvl = lastLvl;
        for (int i = 0; i < lastLvl; i++)
            progress.items[i].bestTime = 50;
        p.SaveData();
        Program.Start();
    }

    /// <summary>
    /// A fresh Profile reads the data back from storage, so the checks see what was saved rather
    /// than the running game's copy.
    /// </summary>
    static ProfileItem Saved()
    {
        var p = new Profile();
        p.LoadData();
        return p.profile.items[p.profile.curProfile];
    }

    static string Text(string name) { return Engine.Find(name).GetComponent<tk2dTextMesh>().text; }

    [Fact]
    public void FirstRun_NameAndModeMakeASavedPlayer()
    {
        // Without a name, neither the button at 320,230 nor the one at 480,230 closes the name
        // prompt.
        Program.Start();
        string s = Run("click 320 230");
        Assert.Contains("Enter your name", s);
        Assert.Contains("Enter your name", Run("click 480 230"));
        s = Run("type Anna\nclick 320 230\nclick 150 260\nclick 400 130");
        Assert.Contains("play.text \"Play\"", s);
        Assert.Equal("Anna", Saved().userName);
        Assert.Equal(ProfileItem.ProgrMode.expert, Saved().Mode);
        Program.Start();
        Assert.Contains("\"Play\"", Engine.Listing());
        Assert.DoesNotContain("Enter your name", Engine.Listing());
    }

    [Fact]
    public void Map_ShowsLevelAndSeasonAndBrowsesSeasons()
    {
        Player(ProfileItem.ProgrMode.normal, 1);
        // With lastLvl 1 the map opens on Level 2, and the arrows at 760 and 40 step one season
        // forward and back.
        string s = Run("click 400 400\nwait 1");
        Assert.Contains("\"Level 2\"", s);
        Assert.Contains("\"Broken Bridge\"", s);
        Assert.Contains("\"Summer\"", s);
        Assert.Contains("\"Underground\"", Run("click 760 390\nwait 1"));
        Assert.Contains("\"Summer\"", Run("click 40 390\nwait 1"));
        Assert.Contains("\"Level 1\"", Run("click 250 442"));
        Assert.Contains("\"Players\"", Run("click 700 40"));
    }

    [Fact]
    public void Map_ModeChangeAppliesOnlyAfterOk()
    {
        Player(ProfileItem.ProgrMode.normal, 0);
        Assert.Contains("Expert: beat", Run("click 400 400\nwait 1\nclick 40 140"));
        // Here 480,250 cancels and 320,250 below confirms; only the confirm saves relax mode.
        Run("click 480 250");
        Assert.Equal(ProfileItem.ProgrMode.normal, Saved().Mode);
        Assert.DoesNotContain("All stars", Run("click 40 220\nclick 320 250\nwait 1"));
        Assert.Equal(ProfileItem.ProgrMode.relax, Saved().Mode);
    }

    [Fact]
    public void Options_ClosedAreSavedToThePlayer()
    {
        Player(ProfileItem.ProgrMode.normal, 0);
        // Options are saved only when the panel closes: mute is still false before the click at
        // 400,150.
        Run("click 400 350\nclick 250 400\nclick 295 260");
        Assert.False(Saved().options.mute);
        Assert.Contains("\"Play\"", Run("click 400 150"));
        Assert.True(Saved().options.mute);
        Assert.Equal(0f, Saved().options.music);
        Assert.Contains("muted", Engine.Listing());
    }

    [Fact]
    public void Players_AddSwitchDeleteAndTheLastStays()
    {
        Player(ProfileItem.ProgrMode.normal, 0);
        string s = Run("click 400 300\nclick 600 400\ntype Bob\nclick 320 230\nclick 400 130");
        Assert.Contains("player2 \"Bob\"", s);
        Run("click 400 450\nclick 320 130");
        Assert.Equal("Ann", Saved().userName);
        Run("click 400 300\nclick 600 450");
        Assert.Contains("Delete this player?", Engine.Listing());
        // After Ann is deleted, Bob moves to player1 and, as the only player left, gets no delete
        // button.
        s = Run("click 320 250");
        Assert.Contains("player1 \"Bob\"", s);
        Assert.DoesNotContain("delete1", s);
        Assert.Equal("Bob", Saved().userName);
    }

    [Fact]
    public void Authors_AndBack()
    {
        Player(ProfileItem.ProgrMode.normal, 0);
        Assert.Contains("authors sprite", Run("click 400 250"));
        Assert.Contains("\"Play\"", Run("click 400 60"));
        Assert.DoesNotContain("authors sprite", Engine.Listing());
    }

    [Fact]
    public void Exit_AsksFirst()
    {
        Player(ProfileItem.ProgrMode.normal, 0);
        Assert.Contains("Exit the game?", Run("click 400 200"));
        Run("click 480 250");
        Assert.False(Engine.Quitted);
        Run("click 400 200\nclick 320 250");
        Assert.True(Engine.Quitted);
    }

    [Fact]
    public void NormalLevel_EndPanelSavesTimeStarsAndNextLevel()
    {
        Player(ProfileItem.ProgrMode.normal, 1);
        Run("click 400 400\nwait 1\nclick 400 40\nwait 5\nclick 300 300");
        // The first of two task targets is done; the second click below ends the level.
        Assert.Equal(" 1/2", Text("task.text"));
        string s = Run("click 500 300\nwait 4");
        Assert.Contains("\"Level complete!\"", s);
        Assert.Contains("endlevel.time \"00:04\"", s);
        Assert.Contains("star3 sprite 32", s);
        ProfileItem p = Saved();
        // The finished level is index 1, level 2: three stars, a best time of 4 to 5 s, and
        // lastLvl advanced to 2.
        Assert.Equal(3, p.CurProgress.items[1].stars);
        Assert.InRange(p.CurProgress.items[1].bestTime, 4f, 5f);
        Assert.Equal(2, p.CurProgress.lastLvl);
        s = Run("click 320 200\nwait 1");
        Assert.Contains("\"Level 3\"", s);
        // 168 is 56 levels x 3 stars, matching level 56 as the last one in the final test.
        Assert.Contains("\"3/168\"", s);
    }

    [Fact]
    public void GameMenu_PausesAndActsOnlyOnOk()
    {
        Player(ProfileItem.ProgrMode.normal, 1);
        Run("click 400 400\nwait 1\nclick 400 40\nwait 3\nkey escape\nwait 5");
        // The clock froze when escape opened the menu: 2 is shown after 3 s of waiting plus 5
        // paused, and 2 more after resuming make 4.
        Assert.Equal("2", Text("time"));
        Run("click 400 400\nwait 2");
        Assert.Equal("4", Text("time"));
        Assert.Contains("Restart the level?", Run("key escape\nclick 400 350"));
        Assert.Contains("resume.text", Run("click 480 250"));
        Run("click 400 350\nclick 320 250\nwait 1");
        Assert.Equal("0", Text("time"));
        Assert.Contains("Leave the level", Run("key escape\nclick 400 250"));
        Assert.Contains("\"Level 2\"", Run("click 320 250\nwait 1"));
    }

    [Fact]
    public void Expert_TimeUpRestartsTheLevel()
    {
        Player(ProfileItem.ProgrMode.expert, 1);
        // Waiting 100 s runs out the expert time limit; the time-up dialog has no cancel button
        // and its confirm restarts the level.
        string s = Run("click 400 400\nwait 1\nclick 400 40\nwait 100");
        Assert.Contains("Time is up!", s);
        Assert.DoesNotContain("yn.cancel", s);
        Run("click 320 250\nwait 1");
        Assert.Equal("0", Text("time"));
        Assert.DoesNotContain("Time is up!", Engine.Listing());
    }

    [Fact]
    public void Level1_CutSceneBreaksHousesThenGivesTheMouseBack()
    {
        Player(ProfileItem.ProgrMode.normal, 0);
        Assert.Contains("story1 sprite", Run("click 400 400\nwait 1\nclick 400 40"));
        Run("click 400 300\nclick 300 300\nwait 9");
        Assert.Equal(" 0/2", Text("task.text"));
        Assert.Contains("house1 sprite 35", Engine.Listing());
        Assert.Contains("house1 sprite 36", Run("wait 2"));
        Assert.Contains("The flood", Run("wait 7"));
        // Mouse input stays blocked until the prompt is clicked, after which the first task is
        // counted.
        Assert.True(dMain.Instance.IgnoreMouse);
        Run("click 400 240\nclick 300 300");
        Assert.False(dMain.Instance.IgnoreMouse);
        Assert.Equal(" 1/2", Text("task.text"));
    }

    [Fact]
    public void SeasonStory_ThenItsLevel()
    {
        Player(ProfileItem.ProgrMode.normal, 7);
        string s = Run("click 400 400\nwait 1\nclick 400 40");
        Assert.Contains("story2 sprite", s);
        // The season's story shows before LevelInfo exists; closing it starts level 8, the one
        // after lastLvl 7.
        Assert.Null(Engine.Find("LevelInfo"));
        s = Run("click 400 300\nwait 1");
        Assert.DoesNotContain("story2", s);
        Assert.Equal(8, LevelInfo.Instance.level);
    }

    [Fact]
    public void LastLevel_EndStoryCreditsInOrderThenMap()
    {
        Player(ProfileItem.ProgrMode.relax, 55);
        Run("click 400 400\nwait 1\nclick 400 40\nwait 1\nclick 300 300\nclick 500 300\nwait 3");
        Assert.Contains("storyEnd sprite", Run("click 320 200"));
        Assert.Contains("logo sprite", Run("click 400 300\nwait 1"));
        var titres = new List<string>();
        // Credits come as pairs of texts, 1600 + 2i and 1601 + 2i for i from 0 to 7, and must
        // appear in this order.
        for (int i = 0; i < 8; i++)
            titres.Add(Lang.GetText(1600 + 2 * i) + Lang.GetText(1601 + 2 * i));
        var seen = new List<string>();
        // Stepping with wait 0 at most 1500 times, each new profession and name pair is recorded;
        // once theEnd shows after all eight, the end check runs.
        for (int i = 0; i < 50 * 30 && Engine.Find("profession") != null; i++)
        {
            string t = Engine.Find("profession").GetComponent<TextMesh>().text;
            if (t != "" && !seen.Contains(t + Engine.Find("titre.name").GetComponent<TextMesh>().text))
                seen.Add(t + Engine.Find("titre.name").GetComponent<TextMesh>().text);
            if (Engine.Find("theEnd").GetComponent<MeshRenderer>().enabled && seen.Count == 8)
            {
                seen.Add("end");
                // The end holds its own time and fades out; the background stays until the last seconds.
                string e = Run("wait 4.5");
                Assert.Contains(Lang.GetText(1617) + "\" alpha 0", e);
                Assert.Contains("end.bg sprite 98 800x600" + Environment.NewLine, e);
            }
            Run("wait 0");
        }
        Assert.Equal(titres, seen.GetRange(0, 8));
        Assert.Equal("end", seen[8]);
        Assert.Contains("map.play", Run("wait 1"));
        // Back in English, and "<" over ten-level seasons leaves the chosen level alone.
        Assert.Contains("\"Level 56\"", Run("click 40 390\nwait 1\nclick 40 390\nwait 1\nclick 40 390\nwait 1"));
        Assert.Contains("\"Floating Islands\"", Engine.Listing());
    }
}
