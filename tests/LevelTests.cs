// The "Submarine" level: its start and core HUD (NodeSystem), the world the generators build
// (LevelGenerator, EnemyGeneratorAndHandler, MissionControll) and LevelGenerator's streaming.
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelTests : GameTest
{
    /// <summary>
    /// True when the recorded GUI calls include a DrawTexture of that texture name. The
    /// loading-screen checks below show it reflects the recent frames.
    /// </summary>
    static bool Drawn(string texture) => GUI.Calls.Any(c => c.kind == "DrawTexture" && c.content == texture);
    static int Count<T>() where T : Object => Object.FindObjectsOfType(typeof(T)).Length;

    [Fact]
    public void StoredProfileGivesTheStats_LoadingScreenForFiveSeconds_ThenTooltipPagesCountedInLqs()
    {
        // One frame first lets the menu create the profile before the keys are written, as
        // Submarine's own Run(1) does.
        Run(1);
        // Hull level 2, radar level 4, a level under key "30" (beyond the 25 GetUserLevel adds up).
        foreach (var (key, value) in new[] { ("1", 2), ("15", 4), ("30", 5), ("ViewDistance", 3), ("user_kills", 3) }) PlayerPrefs.SetInt(key, value);
        PlayerPrefs.SetFloat("cash", 1500);
        Submarine(0, 0);
        // Expected: hull level 2 gives 3500 health and radar level 4 gives range 540. Stored cash
        // of 1500 comes back as 2000 both in NodeSystem and in prefs. ViewDistance 3 gives a
        // cloning threshold of 650. GetUserLevel gives 6 = 2 + 4, so key "30" adds nothing.
        Assert.Equal(new[] { 3500f, 540, 2000, 2000, 650, 6 }, new[] { NodeSystem.Ship_Health, NodeSystem.Radar_Range, NodeSystem.Cash,
            PlayerPrefs.GetFloat("cash"), LevelGenerator.CloningDistanceTreshold, Find<NodeSystem>().GetUserLevel() });

        Run(249);   // 4.98 s
        Assert.True(Drawn("LoadScreenInGame"));
        // Three frames later the loading screen is gone, the first tooltip page is up and the
        // timer reads five seconds.
        Run(3);
        Assert.False(Drawn("LoadScreenInGame"));
        Assert.True(Drawn("ToolTipp0"));
        Assert.Equal("00:05", NodeSystem.TimerText);
        Assert.Equal(GameObject.FindGameObjectsWithTag("mission").Length, NodeSystem.TotalMission);
        // Kills, density, difficulty, (level: see report), died, time, zone, missions, drops, quality, FPS.
        Assert.Matches("^" + PlayerPrefs.GetString("user_ID") + "_3_0_0_[0-9]+_0_0_0_0_0_2_40$", ServerCommunication.Message);
        // The stored kill count of 3 appears in the report, and the start of the level has already
        // reset it.
        Assert.Equal(0, PlayerPrefs.GetInt("user_kills"));

        // Three clicks step from page 0 to page 3. The extra frame lets the page be drawn. The
        // fourth click closes the pages and raises lqs from 0 to 1.
        for (int i = 0; i < 3; i++) Click(640, 360);
        Run(1);
        Assert.True(Drawn("ToolTipp3"));
        Click(640, 360);
        Run(1);
        Assert.DoesNotContain(GUI.Calls, c => c.content != null && c.content.StartsWith("ToolTipp"));
        Assert.Equal(1, PlayerPrefs.GetInt("lqs"));
    }

    [Fact]
    public void InfoBoxSlidesIn_AClickOnItDismissesIt_ItTimesOutAfter3000Frames()
    {
        Submarine(0, 0);
        // 252 frames put the level past the loading screen, like the other tests.
        Run(252);
        for (int i = 0; i < 4; i++) Click(640, 360);   // the tooltip pages
        Run(100);                                       // past the welcome message
        NodeSystem.InfoBox = true;                      // as a script reports something
        NodeSystem.InfoBox_Header = "Container items:";
        Run(100);
        // After 100 frames the box has finished sliding in and sits at y = 0.
        var box = GUI.Calls.First(c => c.content == "InfoBoxBackground").rect;
        Assert.Equal(0f, box.y);
        Assert.Contains(GUI.Calls, c => c.kind == "Label" && c.content == "Container items:");
        // A click on the centre of the box both closes it and clears its header.
        Click(box.x + box.width / 2, box.y + box.height / 2);
        Assert.False(NodeSystem.InfoBox);
        Assert.Equal("", NodeSystem.InfoBox_Header);

        NodeSystem.InfoBox = true;
        // From 2999 the box survives one frame and closes on the next, which matches the
        // 3000-frame timeout.
        Find<NodeSystem>().InfoBox_timer = 2999;
        Run(1);
        Assert.True(NodeSystem.InfoBox);
        Run(1);
        Assert.False(NodeSystem.InfoBox);
    }

    [Fact]
    public void FpsIsTheMeanRateOfHalfSeconds_TheStatisticStoresTheMeanOf26SamplesEvery151Frames()
    {
        Submarine(0, 0);
        Run(30);
        // Thirty frames are enough for the half-second rate to settle at 50.
        Assert.Equal(50f, NodeSystem.fps, 2);
        var node = Find<NodeSystem>();
        // The 30 frames already run have called FPSStatistic 30 times. The loop adds calls until
        // the total is 26 × 151 − 1 = 3925, so the stored value is still 40. The next call, number
        // 3926, stores the mean of the 26 samples, which is 50.
        for (int i = 30; i < 26 * 151 - 1; i++) node.FPSStatistic();
        Assert.Equal(40f, PlayerPrefs.GetFloat("FPSStatistic"));
        node.FPSStatistic();
        Assert.Equal(50f, PlayerPrefs.GetFloat("FPSStatistic"), 2);
    }

    [Fact]
    public void CashAboveTheFloorIsRounded_DifficultyAboveFourTurnsTooltipsOff_LqsOfThreeSkipsThePages()
    {
        Run(1);
        // 2500.6 is above the floor that raised 1500 to 2000, so it is only rounded, to 2501.
        PlayerPrefs.SetFloat("cash", 2500.6f);
        PlayerPrefs.SetInt("lqs", 3);
        // Difficulty 5 switches the tooltips off, and an lqs of 3 skips the low-quality settings
        // page.
        Submarine(0, 5);
        Assert.Equal(2501f, NodeSystem.Cash);
        Assert.False(NodeSystem.ToolTipp);
        Assert.False(NodeSystem.LowQualitySettingsTooltipScreen);
    }

    [Fact]
    public void WorldIsBuiltByDensityAndDifficulty_FiveToElevenMissionsFollow()
    {
        // With density 4 and difficulty 1, the enemy counts 32 + 32 + 3 + 2 + 25 add up to the 94
        // that TotalEnemyOnLevel reports.
        Submarine(4, 1);
        var level = Find<LevelGenerator>();
        Assert.Equal(440, level.Object_Positions.Length);
        Assert.Equal(12, LevelGenerator.Structure_Positions.Length);
        Assert.Equal(new[] { 32, 32, 3, 2, 25 },
            new[] { Count<Enemy_Uboat>(), Count<Apache>(), Count<JetPlane>(), Count<Typhoon_Uboat>(), Count<VesselController>() });
        Assert.Equal(15, GameObject.FindGameObjectsWithTag("cargo").Length);
        Assert.Equal(94, NodeSystem.TotalEnemyOnLevel);

        // The missions only exist after the first frame. Their count, 5 to 11, is then quoted in
        // the welcome message 351 frames later.
        Run(1);
        var missions = GameObject.FindGameObjectsWithTag("mission");
        Assert.InRange(missions.Length, 5, 11);
        Assert.Equal(missions, MissionControll.GeneratedMissions);
        Run(351);
        Assert.Equal("Wellcome Capitan!", NodeSystem.InfoBox_Header);
        Assert.Contains("Today we have " + missions.Length + " possible target objective.", NodeSystem.InfoBox_Text);
    }

    [Fact]
    public void EnemiesAreClassedAndArmouredByDistance_NothingIsPlacedNearTheStart()
    {
        Submarine(0, 2);
        // Distances are measured from the origin, where the ship starts.
        float D(Component c) => Vector3.Distance(c.transform.position, Vector3.zero);
        // The class is distance / 300 rounded. For example, a sub 1000 away is class 3, named
        // EnemyUboat_3, with 600 to 1500 health.
        float Class(Component c) => Mathf.Round(D(c) / 300);
        Assert.All(Object.FindObjectsOfType(typeof(Enemy_Uboat)).Cast<Enemy_Uboat>(), u =>
        {
            Assert.True(D(u) > 300);
            Assert.Equal("EnemyUboat_" + Class(u), u.name);
            Assert.Equal((int)Class(u), u.EnemyCLASS);
            Assert.InRange(u.GetComponent<health>().Health, Class(u) * 100 + 300, Class(u) * 400 + 300);
        });
        Assert.All(Object.FindObjectsOfType(typeof(Apache)).Cast<Apache>(), a =>
            Assert.True(D(a) > 600 && a.ApacheCLASS == Class(a) && a.health >= Class(a) * 100 + 160 && a.health <= Class(a) * 200 + 160));
        Assert.All(Object.FindObjectsOfType(typeof(VesselController)).Cast<VesselController>(), v =>
            Assert.True(D(v) > 600 && v.transform.position.y == 0 && v.EnemyCLASS == Class(v) && v.GetComponent<health>().Health is var h && h >= 460 && h <= 460 + Class(v) * 100));
        Assert.All(Object.FindObjectsOfType(typeof(Typhoon_Uboat)).Cast<Typhoon_Uboat>(), t =>
            Assert.True(D(t) > 1000 && t.GetComponent<health>().Health == 24000));

        var level = Find<LevelGenerator>();
        // SkipLast(1) drops the last slot of each array, which the map test shows is unfilled and
        // left at the origin.
        var parts = level.Object_Positions.SkipLast(1).Concat(LevelGenerator.Structure_Positions.SkipLast(1)).ToList();
        Assert.All(parts, p => Assert.True(Vector3.Distance(p, Vector3.zero) >= 180));
        Run(1);
        // Each mission lies at least 400 from the start and at least 120 from every scenery and
        // structure position.
        Assert.All(MissionControll.GeneratedMissions, m =>
            Assert.True(D(m.transform) >= 400 && parts.All(p => Vector3.Distance(p, m.transform.position) >= 120)));
    }

    [Fact]
    public void StreamingCycleClonesTheWorldNearTheShip_WakesEnemiesWithin1000_CountsVisible_ShowsCargoInRange()
    {
        Submarine(0, 0);
        var level = Find<LevelGenerator>();
        void AssertWorldAround(Vector3 ship)
        {
            // A clone must exist exactly for the positions closer than 1250 to the ship. Every
            // live clone carries the "combine" tag.
            var near = level.Object_Positions.SkipLast(1).Select(p => Vector3.Distance(ship, p) < 1250).ToList();
            Assert.Equal(near, level.Object_Clones.SkipLast(1).Select(c => c != null));
            Assert.Equal(near.Count(n => n), GameObject.FindGameObjectsWithTag("combine").Length);
            Assert.Equal(LevelGenerator.Structure_Positions.SkipLast(1).Select(p => Vector3.Distance(ship, p) < 1250),
                level.Structure_Clones.SkipLast(1).Select(c => c != null));
        }
        Run(19);
        Assert.Empty(GameObject.FindGameObjectsWithTag("combine"));
        Run(6);     // frame 20 scenery, frame 25 structures
        AssertWorldAround(Vector3.zero);
        Run(5);     // frame 30: enemies
        // Units within 20 of the 1000 radius are left out, so a small move between frames cannot
        // change which side of the limit they are on.
        bool Clear(GameObject u) => Mathf.Abs(u.transform.position.magnitude - 1000) > 20;
        var subs = level.enemy_uboat.Where(Clear).ToList();
        Assert.All(subs.Concat(level.enemy_apache.Where(Clear)), u => Assert.Equal(u.transform.position.magnitude < 1000, u.activeInHierarchy));
        Run(5);     // frame 35: visible count
        Assert.Equal(GameObject.FindGameObjectsWithTag("combine").Length, NodeSystem.TotalVisibleObjects);
        Run(6);     // frame 41: cargo
        Assert.False(NodeSystem.CargoInRange);

        // The ship is put 100 beside the first structure at sea level. The 41 frames that follow
        // make up one full streaming cycle.
        Ship.transform.position = Vector3.Scale(LevelGenerator.Structure_Positions[0], new Vector3(1, 0, 1)) + new Vector3(100, 0, 0);
        Run(41);
        AssertWorldAround(Ship.transform.position);
        Assert.True(level.Structure_Clones[0] != null);

        var cargo = GameObject.FindGameObjectsWithTag("cargo");
        // A crate is shown once the ship is within 100 of it.
        Ship.transform.position = cargo[^1].transform.position + new Vector3(100, 0, 0);   // the last crate found
        Run(41);
        Assert.True(NodeSystem.CargoInRange && cargo[^1].renderer.enabled);

        // A crate with the sleeping sub closest to it.
        var (crate, sleeper) = cargo.SelectMany(c => subs.Where(u => !u.activeInHierarchy).Select(u => (c, u)))
            .OrderBy(p => Vector3.Distance(p.c.transform.position, p.u.transform.position)).First();
        Ship.transform.position = crate.transform.position + new Vector3(100, 0, 0);
        Run(41);
        Assert.Equal(new[] { true, true, true }, new[] { sleeper.activeInHierarchy, NodeSystem.CargoInRange, crate.renderer.enabled });
        // Crates more than 150 from the ship stay hidden.
        Assert.All(cargo.Where(c => Vector3.Distance(c.transform.position, Ship.transform.position) > 150), c => Assert.False(c.renderer.enabled));
    }

    [Fact]
    public void CullingHidesCloneBehindTheCamera_StrategyViewHandsOverToTheRadarAndTurnsTheIslandsBlackWhileItLasts()
    {
        Submarine(0, 0);
        Run(20);
        var level = Find<LevelGenerator>();
        // After 20 frames the scenery clones exist, and each uses the shared IslandMaterial.
        var clones = level.Object_Clones.Where(c => c != null).ToList();
        Assert.All(clones, c => Assert.Same(level.IslandMaterial, c.renderer.material));
        var cam = Camera.main.transform;
        float Off(GameObject c)
        {
            var d = c.transform.position - cam.position;
            return Mathf.Rad2Deg * (float)System.Math.Acos(Vector3.Dot(cam.forward, d) / d.magnitude);
        }
        level.CullingModule();
        // Clones within 60° of the view stay drawn and clones beyond 120° are hidden. Angles in
        // between are not asserted.
        Assert.All(clones.Where(c => Off(c) < 60), c => Assert.True(c.renderer.enabled));
        Assert.All(clones.Where(c => Off(c) > 120), c => Assert.False(c.renderer.enabled));
        Assert.False(RadarSystem.RadarEnabled);

        cam.GetComponent<Camera>().enabled = false;
        level.StrategyCamera.GetComponent<Camera>().enabled = true;
        // With the strategy camera on, culling deactivates every clone and switches the radar on.
        level.CullingModule();
        Assert.All(clones, c => Assert.False(c.activeInHierarchy));
        Assert.True(RadarSystem.RadarEnabled);
        // Each call runs one frame and reads the island colour. It stays black through three
        // frames of strategy view and is white on the first frame after switching back.
        Color Island() { Run(1); return (Color)level.IslandMaterial.properties["_Color"]; }
        Assert.Equal(new[] { Color.black, Color.black, Color.black }, new[] { Island(), Island(), Island() });
        level.StrategyCamera.GetComponent<Camera>().enabled = false;
        cam.GetComponent<Camera>().enabled = true;
        Assert.Equal(Color.white, Island());
    }
}
