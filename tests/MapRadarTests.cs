// The map with its icons and MissionControll's screen markers, and the ship's radar sweep, in the
// "Submarine" level at 1280x720.
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class MapRadarTests : GameTest
{
    /// <summary>
    /// Rects of every DrawTexture call for that texture, in drawing order.
    /// </summary>
    static Rect[] Icons(string texture) => GUI.Calls.Where(c => c.kind == "DrawTexture" && c.content == texture).Select(c => c.rect).ToArray();
    /// <summary>
    /// Horizontal distance, ignoring height.
    /// </summary>
    static float Flat(GameObject a, GameObject b) =>
        Vector2.Distance(new Vector2(a.transform.position.x, a.transform.position.z), new Vector2(b.transform.position.x, b.transform.position.z));

    [Fact]
    public void MapSlidesInWithItsIcons_AClickOnAMissionSelectsItAndOpensItsInfo_MarkersShowWhatIsAhead()
    {
        Submarine(0, 0);
        Run(1);
        // One frame in, the 720-wide map is still partly off-screen to the left.
        Assert.InRange(Icons("MapBackground")[0].x, -719, -1);   // sliding in from the left
        Run(13);                                                // the plane has its first distances
        Find<AirPlaneSupply>().Resupply = true;                 // the player calls the air supply
        Run(238);
        for (int i = 0; i < 4; i++) Click(640, 360);            // the tooltip pages
        Run(50);                                                // frame 306: the supply plane reports
        Assert.Equal(new Rect(0, 0, 720, 720).ToString(), Icons("MapBackground")[0].ToString());
        var missions = MissionControll.GeneratedMissions;
        // A resupply icon per structure slot, the unfilled last one (at the origin) included.
        Assert.Equal(new[] { missions.Length, LevelGenerator.Structure_Positions.Length }, new[] { Icons("MapIcon0").Length, Icons("MapIcon4").Length });
        Assert.All(new[] { "MapView36", "MapShipAngle36", "MapIcon1", "MapIcon2", "MapIcon3", "MapIcon5", "MapIcon8", "MapIcon9" },
            t => Assert.True(Icons(t).Length > 0, t));
        Assert.Equal(Find<Map>().Map_Uboat.Count(u => u), Icons("MapIcon2").Length + Icons("MapIcon3").Length);   // every boat, the last one too

        var baseMarker = Icons("MissionIcon0")[0];
        // The click lands at 40% of the marker's height. ItemGetString then gives the base
        // distance to one decimal.
        Click(baseMarker.x + baseMarker.width / 2, baseMarker.y + baseMarker.height * 0.4f);
        Assert.Equal("基地 " + Vector3.Distance(Ship.transform.position, Find<Map>().MainBase.transform.position).ToString("F1") + " 米", NodeSystem.ItemGetString);

        var mission = missions.OrderByDescending(m => m.transform.position.z).First();
        // Mission icons are drawn in GeneratedMissions order, so the mission's index picks its
        // icon.
        var icon = Icons("MapIcon0")[Array.IndexOf(missions, mission)];
        Click(icon.x + icon.width / 2, icon.y + icon.height / 2);
        Assert.Same(mission, MissionControll.SelectedMission);
        Assert.True(NodeSystem.InfoBox);
        Assert.Equal(mission.GetComponent<missioninfo>().info, NodeSystem.InfoBox_Text);
        // On the next frame the selected mission is drawn with MapIcon6 over its icon, and one
        // MissionIcon2 marker appears.
        Run(1);
        Assert.Equal(icon.ToString(), Icons("MapIcon6").Single().ToString());
        Assert.Single(Icons("MissionIcon2"));

        Ship.transform.position = new Vector3(0, -3, 400);      // dived, past the base
        Run(1);
        Assert.Equal(new[] { 0, 0, 1 }, new[] { "MapIcon9", "MissionIcon0", "MissionIcon2" }.Select(t => Icons(t).Length));   // no jets, no base
    }

    [Fact]
    public void OnlyAWarshipWithin500OnTheSeaPlaneRaisesTheWarning()
    {
        Submarine(0, 0);
        Run(1);
        var map = Find<Map>();
        var warship = map.Map_Uboat.Last();    // the last one listed, alone within 500 of the ship
        Assert.Contains("War", warship.name);
        var others = map.Map_Uboat.SkipLast(1).Where(u => u.name.Contains("War")).ToList();
        // Tries 36 points in 10° steps, each 420 from the warship, and takes the first one where
        // every other warship is more than 560 away.
        Ship.transform.position = Enumerable.Range(0, 36).Select(a => warship.transform.position + Quaternion.Euler(0, a * 10, 0) * new Vector3(0, 0, 420))
            .First(p => others.All(w => Vector2.Distance(new Vector2(p.x, p.z), new Vector2(w.transform.position.x, w.transform.position.z)) > 560));
        Run(146);   // frame 147: the check
        Assert.InRange(Flat(warship, Ship), 0, 500);
        Assert.True(NodeSystem.Warning_VesselInShootRange);

        Run(105);   // frame 252: the list is refreshed from what is active
        var warships = map.Map_Uboat.Where(u => u.name.Contains("War")).ToList();
        // A non-warship more than 700 from every warship, so a ship 50 beside it has no warship
        // within 500.
        var sub = map.Map_Uboat.Except(warships).First(u => warships.All(w => Flat(w, u) > 700));
        Ship.transform.position = new Vector3(sub.transform.position.x + 50, 0, sub.transform.position.z);
        Run(146);   // frame 398: the check
        Assert.False(NodeSystem.Warning_VesselInShootRange);
    }

    /// <summary>
    /// Bearing in degrees, clockwise from +z, between 0 and 360. For example, a point offset by (1,
    /// 0, 1) lies at 45.
    /// </summary>
    static float Bearing(Vector3 p, Vector3 from) => (Mathf.Rad2Deg * (float)Math.Atan2(p.x - from.x, p.z - from.z) + 360) % 360;
    static float Reach(Vector3 p, Vector3 from) => Vector3.Distance(p, from);

    [Fact]
    public void SimpleSweepTurnsEightDegreesAFrameAndPlotsAThirtiethOfTheHitDistance_AdvancedPlotsAHalfCircleAtOnce()
    {
        Submarine(0, 0);
        var radar = Find<RadarSystem>();
        var line = radar.LineRendererObj.GetComponent<LineRenderer>().positions;
        var mast = radar.transform.position;
        Run(2);
        Assert.Equal(8f, Bearing(line[1], mast), 2);
        // The 8° ray meets the base's near side 120 ahead at 120 / cos 8° ≈ 121.2. A thirtieth of
        // that is ≈ 4.04.
        Assert.Equal(120 / (float)Math.Cos(8 * Math.PI / 180) / 30, Reach(line[1], mast), 3);   // the base's near side
        Assert.Equal(16f, Bearing(line[2], mast), 2);
        Assert.Equal(Reach(line[1], mast), Reach(line[2], mast), 3);                    // a miss repeats the last hit
        Run(43);
        // After 45 frames of 8° each, the sweep has turned through 360°.
        Assert.Equal(new Vector3(0, 4, 4), line[45]);

        radar.advanced = true;
        Array.Clear(line);
        Run(1);
        // In advanced mode a single frame fills 90 points, 2° apart, covering a half circle.
        Assert.All(Enumerable.Range(0, 90), i => Assert.Equal(i * 2f, Bearing(line[i], mast), 2));
        Assert.Equal(new Vector3(0, 4, 4), line[0]);
    }

    [Fact]
    public void RadarWorksOnlyDownToFiveDeepAndSeesOnlyWithinItsRange()
    {
        Submarine(0, 0);
        var radar = Find<RadarSystem>();
        radar.advanced = true;
        var line = radar.LineRendererObj.GetComponent<LineRenderer>().positions;
        Ship.transform.position = new Vector3(0, 0, -150);
        Run(1);
        // From z = −150 the base's near side is 270 away, so the first point lies 270 / 30 = 9
        // from the mast.
        Assert.Equal(270 / 30f, Reach(line[0], radar.transform.position), 3);
        Ship.transform.position = new Vector3(0, 0, -281);      // the base 401 ahead: out of range
        Run(1);
        // With the base out of range, the first point gives 270 / cos 6° / 30 ≈ 9.05 instead.
        Assert.Equal(270 / (float)Math.Cos(6 * Math.PI / 180) / 30, Reach(line[0], radar.transform.position), 3);

        // At y = −5 the radar still plots. At y = −5.5 its line is deactivated and no points are
        // written.
        Ship.transform.position = new Vector3(0, -5, 0);
        Array.Clear(line);
        Run(1);
        Assert.True(radar.LineRendererObj.activeInHierarchy);
        Assert.NotEqual(Vector3.zero, line[0]);
        Ship.transform.position = new Vector3(0, -5.5f, 0);
        Array.Clear(line);
        Run(1);
        Assert.False(radar.LineRendererObj.activeInHierarchy);
        Assert.All(line, p => Assert.Equal(Vector3.zero, p));
    }
}
