/*
 * Unit tests for level progress scoring, profile storage, season lookup, value animation, hover
 * tracking and collider hit tests. Tests that touch the engine call Engine.Reset and Parts.Init
 * first, so no state leaks from an earlier test. The profile test points GAME_DATA at a fresh
 * temporary folder and removes it afterwards. The progress tests share one helper that builds a
 * player with an empty progress table for every mode.
 */
using System;
using System.IO;
using CustomUtil;
using UnityEngine;
using Xunit;

public class RuleTests
{
    /// <summary>
    /// Registers a LevelList part, whose Instance supplies the medal times, and gives the player
    /// three progress tables of 56 blank levels each. Each table sits at the index of its mode's
    /// numeric value, so CurProgress can pick the table by Mode.
    /// </summary>
    static ProfileItem NewPlayer(ProfileItem.ProgrMode mode)
    {
        Engine.Reset();
        Parts.Init();
        Engine.Build(() => Parts.Add<LevelList>("LevelList", null));
        ProfileItem p = new ProfileItem();
        p.Mode = mode;
        p.progress = new LevelProgress[3];
        for (int m = 0; m < 3; m++)
        {
            p.progress[m] = new LevelProgress { mode = (ProfileItem.ProgrMode)m, items = new LevelProgressItem[56] };
            for (int i = 0; i < 56; i++)
                p.progress[m].items[i] = new LevelProgressItem();
        }
        return p;
    }

    [Fact]
    public void Progress_KeepsBestTimeAndStarsFromModeThresholds()
    {
        ProfileItem p = NewPlayer(ProfileItem.ProgrMode.normal);
        LevelListItem l0 = LevelList.Instance.items[0], l1 = LevelList.Instance.items[1];
        LevelProgress pr = p.CurProgress;
        // A bronze time earns one star, and lastLvl moves to 1, the index of the next level.
        pr.UpdateLvlInfo(0, l0.timeBronze);
        Assert.Equal(1, pr.items[0].stars);
        Assert.Equal(1, pr.lastLvl);
        pr.UpdateLvlInfo(0, l0.timeGold);
        // Running slower than the stored gold time keeps the gold bestTime and its three stars, so
        // only improvements overwrite a level.
        pr.UpdateLvlInfo(0, l0.timeBronze + 1);
        Assert.Equal(l0.timeGold, pr.items[0].bestTime);
        Assert.Equal(3, pr.items[0].stars);
        pr.UpdateLvlInfo(1, l1.timeSilver);
        Assert.Equal(2, pr.items[1].stars);
        // allStars sums the stars of all levels in this mode: 3 from level 0 plus 2 from level 1
        // gives 5.
        Assert.Equal(5, pr.allStars);
        Assert.Equal(2, pr.lastLvl);

        // Expert mode scores against the expert thresholds in its own table, while the normal
        // table, at index 1, still holds 5 stars.
        p.Mode = ProfileItem.ProgrMode.expert;
        pr = p.CurProgress;
        pr.UpdateLvlInfo(0, l0.expertTimeSilver);
        Assert.Equal(2, pr.items[0].stars);
        pr.UpdateLvlInfo(1, l1.expertTimeBronze + 1);
        // One unit slower than the expert bronze time earns no stars.
        Assert.Equal(0, pr.items[1].stars);
        Assert.Equal(2, pr.allStars);
        Assert.Equal(5, p.progress[1].allStars);
    }

    [Fact]
    public void Progress_RelaxGivesNoStarsButUnlocks()
    {
        ProfileItem p = NewPlayer(ProfileItem.ProgrMode.relax);
        LevelProgress pr = p.CurProgress;
        pr.UpdateLvlInfo(0, LevelList.Instance.items[0].timeGold);
        Assert.Equal(0, pr.items[0].stars);
        Assert.Equal(0, pr.allStars);
        Assert.Equal(1, pr.lastLvl);
        // Finishing the last level, index 55, leaves lastLvl at 55 because there is no further
        // level to unlock.
        pr.UpdateLvlInfo(55, 1000);
        Assert.Equal(55, pr.lastLvl);
        Assert.Equal(1000, pr.items[55].bestTime);
    }

    [Fact]
    public void Profiles_SavedLoadedNamesCheckedDeleteKeepsCurrent()
    {
        Engine.Reset();
        Parts.Init();
        // A unique folder name keeps parallel or repeated runs from reading each other's saves.
        string dir = Path.Combine(Path.GetTempPath(), "rt" + Guid.NewGuid().ToString("N"));
        Environment.SetEnvironmentVariable("GAME_DATA", dir);
        try
        {
            Profile p = new Profile();
            p.LoadData();
            // With no save file, LoadData sets noProfile.
            Assert.True(p.noProfile);
            p.AddProfile("Ann", ProfileItem.ProgrMode.norush);
            // Empty names and names already taken are rejected.
            Assert.False(p.CheckUserName(""));
            Assert.False(p.CheckUserName("Ann"));
            Assert.True(p.CheckUserName("Bob"));
            ProfileItem b = p.AddProfile("Bob", ProfileItem.ProgrMode.expert);
            b.options.music = 0.3f;
            b.CurProgress.items[3].stars = 2;
            b.CurProgress.lastLvl = 4;
            p.SaveData();

            Profile q = new Profile();
            q.LoadData();
            Assert.False(q.noProfile);
            // The most recently added profile, Bob at index 1, is current after reloading.
            Assert.Equal(1, q.profile.curProfile);
            Assert.Equal(ProfileItem.ProgrMode.relax, q.profile.items[0].Mode);
            b = q.profile.items[1];
            Assert.Equal("Bob", b.userName);
            Assert.Equal(0.3f, b.options.music);
            Assert.Equal(2, b.CurProgress.items[3].stars);
            Assert.Equal(4, b.CurProgress.lastLvl);
            Assert.False(q.CheckUserName("Bob"));

            q.AddProfile("Cy", ProfileItem.ProgrMode.normal);
            // Deleting Ann shifts Cy down, yet the current index still points at Cy.
            q.DeleteProfile(0);
            Assert.Equal("Cy", q.profile.items[q.profile.curProfile].userName);
            q.DeleteProfile(1);
            Assert.Equal(0, q.profile.curProfile);
            // This reload happens without a SaveData call, so DeleteProfile writes the change
            // itself.
            Profile r = new Profile();
            r.LoadData();
            Assert.Equal("Bob", r.profile.items[r.profile.curProfile].userName);
            Assert.Single(r.profile.items);
        }
        finally
        {
            Environment.SetEnvironmentVariable("GAME_DATA", null);
            Directory.Delete(dir, true);
        }
    }

    [Fact]
    public void Season_AtBorders()
    {
        for (int s = 0; s < 7; s++)
        {
            // Both the first and the last level of each of the seven seasons must map to that
            // season.
            int first = LevelList.minLvlInSeason[s];
            Assert.Equal((LevelInfo.seasonType)s, LevelList.GetSeasonByLevel(first));
            Assert.Equal((LevelInfo.seasonType)s, LevelList.GetSeasonByLevel(first + LevelList.lvlsInSeason[s] - 1));
        }
        Assert.Equal(LevelInfo.seasonType.underGround, LevelList.GetSeasonByLevel(7));
        Assert.Equal(LevelInfo.seasonType.techno, LevelList.GetSeasonByLevel(55));
    }

    [Fact]
    public void ChangeValueAndMouseTrack()
    {
        float got = -1;
        int done = 0;
        // The value moves toward its target at 2 units per second. Starting at 0 with a target of
        // 1, a 0.25 s step gives 0.5.
        ChangeValueF v = new ChangeValueF(2, x => got = x);
        v.OnComplete = () => done++;
        v.Value = 0;
        v.Change(1);
        v.UpdateVal(0.25f);
        Assert.Equal(0.5f, got);
        Assert.Equal(0, v.Complete);
        v.UpdateVal(0.25f);
        Assert.Equal(1f, got);
        // Complete is 1 after reaching a higher target and -1 after reaching a lower one. It stays
        // 0 while moving.
        Assert.Equal(1, v.Complete);
        v.UpdateVal(1);
        // An extra update at the target leaves done at 1, so OnComplete does not run again.
        Assert.Equal(1, done);
        v.Change(0);
        Assert.Equal(0, v.Complete);
        // Moving down, a 0.3 s step covers only 0.6 of the way, so the value is 0.4 and not yet
        // done.
        v.UpdateVal(0.3f);
        Assert.Equal(0, v.Complete);
        v.UpdateVal(1);
        Assert.Equal(0f, got);
        Assert.Equal(-1, v.Complete);
        Assert.Equal(2, done);

        MouseTrack m = new MouseTrack();
        // IsEnter is true only on the first frame inside. IsLeave is true only on the first frame
        // outside.
        m.MyUpdate(true);
        Assert.True(m.IsEnter && m.IsHover && !m.IsLeave);
        m.MyUpdate(true);
        Assert.True(!m.IsEnter && m.IsHover);
        m.MyUpdate(false);
        Assert.True(m.IsLeave && !m.IsHover && !m.IsEnter);
        m.MyUpdate(false);
        Assert.False(m.IsLeave);
        m.MyUpdate(true);
        // Reset clears all three flags, so the next frame inside counts as a fresh enter.
        m.Reset();
        Assert.False(m.IsEnter || m.IsHover || m.IsLeave);
        m.MyUpdate(true);
        Assert.True(m.IsEnter);
    }

    [Fact]
    public void Colliders_HitTestsAtMovedObject()
    {
        Engine.Reset();
        Parts.Init();
        d2DCollider r = Parts.Add<d2DCollider>("box", null);
        // The box center is the position plus the offset, (110, 50). With half-size 20 by 10 it
        // spans x 90 to 130 and y 40 to 60, and points on the edges count as hits.
        r.center = new Vector2(10, 0);
        r.size = new Vector2(40, 20);
        r.transform.position = new Vector3(100, 50, 0);
        Assert.True(r.TestPoint(new Vector2(130, 60)));
        Assert.True(r.TestPoint(new Vector2(90, 40)));
        Assert.False(r.TestPoint(new Vector2(131, 50)));
        Assert.False(r.TestPoint(new Vector2(89, 50)));
        Assert.False(r.TestPoint(new Vector2(110, 61)));
        // A point at the local offset alone misses, which shows the object's position is applied.
        Assert.False(r.TestPoint(new Vector2(10, 0)));

        d2DCircleCollider c = Parts.Add<d2DCircleCollider>("circle", null);
        // The circle center is (200, 110) with radius 5. (204, 113) lies exactly 5 away (3-4-5)
        // and hits, while (200, 116) lies 6 away and misses.
        c.center = new Vector2(0, 10);
        c.radius = 5;
        c.transform.position = new Vector3(200, 100, 0);
        Assert.True(c.TestPoint(new Vector2(200, 115)));
        Assert.True(c.TestPoint(new Vector2(204, 113)));
        Assert.False(c.TestPoint(new Vector2(200, 116)));
        Assert.False(c.TestPoint(new Vector2(200, 104)));
        Assert.False(c.TestPoint(new Vector2(0, 10)));
    }
}
