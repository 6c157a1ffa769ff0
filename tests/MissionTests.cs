// Missions in the "Submarine" scene: how each kind ends (drops, MissionsDone, the upgrade-point
// chance, the info box), the reward for the last one, and MissionControll's public calls.
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class MissionTests : GameTest
{
    /// <summary>
    /// Unity removes a destroyed object only at the end of the frame, so each test runs frames
    /// before checking that an object is gone.
    /// </summary>
    static void Destroy(UnityEngine.Object o) => UnityEngine.Object.Destroy(o);

    /// <summary>The upgrade point of the one-in-three chance comes with the info text that says so.</summary>
    static void PointMatchesTheText(int before) =>
        Assert.Equal(before + (NodeSystem.InfoBox_Text.Contains("+1 Upgrade point") ? 1 : 0), NodeSystem.AvaiableUpgradePoint);

    [Fact]
    public void ReachingTheMarkedPointEndsTheMissionWithDropsAndAnInfoBox()
    {
        Submarine();
        Run(260);                                   // past the loading screen
        var reach = All<SimpleReachPoint>()[0];
        int drops = All<DropedItem>().Length, points = NodeSystem.AvaiableUpgradePoint;
        // Placing the ship on the point ends the mission within one frame. The destroyed component
        // then compares false.
        Ship.transform.position = reach.transform.position;
        Run(1);
        Assert.False(reach);
        Assert.InRange(All<DropedItem>().Length - drops, 2, 8);
        Assert.Equal(1, NodeSystem.MissionsDone);
        Assert.Equal(1, PlayerPrefs.GetInt("user_missiondone"));
        Assert.True(NodeSystem.InfoBox);
        Assert.EndsWith($" 1 / {NodeSystem.TotalMission} mission.", NodeSystem.InfoBox_Text);
        PointMatchesTheText(points);
        Assert.Contains(GUI.Calls, c => c.kind == "Label" && c.content == NodeSystem.InfoBox_Header);
    }

    [Fact]
    public void ConvoyTracksEveryEscortOfEitherTypeAndEndsOnlyWhenEveryShipIsGone()
    {
        Submarine();
        Run(1);
        // The convoy is placed 900 units along z and activated by hand, so its Start spawns the
        // ships.
        var mission = (GameObject)Object.Instantiate(Find<MissionControll>().Mission_Types[0], new Vector3(0, 0, 900), Quaternion.identity);
        mission.SetActive(true);                    // a convoy, as GenerateMission places one
        Run(2);                                     // the missions' Start has spawned their ships
        // Convoys contribute their full ship lists and carriers their lists minus the first entry.
        // Every vessel with the Convoy flag must be one of these or a carrier, which is why the
        // count adds All<AircraftCarrier>().Length.
        var escorts = All<Convoy>().SelectMany(c => c.Convoy_Ships).Concat(All<AircraftCarrier>().SelectMany(c => c.Convoy_Ships.Skip(1))).ToList();
        Assert.Equal(All<VesselController>().Count(v => v.Convoy), escorts.Count + All<AircraftCarrier>().Length);
        Assert.Equal(new[] { "WarShip_Destroyer(Clone)", "WarShip_Frigate(Clone)" }, escorts.Select(s => s.name).Distinct().Order());
        var convoy = mission.GetComponent<Convoy>();
        var ships = convoy.Convoy_Ships;
        // Ships 1 onward are destroyed, but ship 0 survives, so a full check pass must leave the
        // mission running.
        foreach (var s in ships.Skip(1)) Destroy(s);
        Run(250);                                   // one check every 248 frames
        Assert.True(convoy);
        Assert.Equal(0, NodeSystem.MissionsDone);

        var drops = All<DropedItem>();
        int points = NodeSystem.AvaiableUpgradePoint;
        // The position is taken before the ship is destroyed, because the new drops must land
        // within 50 units of it in x and z.
        var lastPos = ships[0].transform.position;
        Destroy(ships[0]);
        Run(250);
        Assert.False(convoy);
        Assert.Equal(1, NodeSystem.MissionsDone);
        // Earlier drops are excluded so only this mission's 2 to 8 drops are counted.
        var dropped = All<DropedItem>().Except(drops).ToList();
        Assert.InRange(dropped.Count, 2, 8);
        Assert.All(dropped, d => Assert.InRange(Vector2.Distance(new Vector2(d.transform.position.x, d.transform.position.z), new Vector2(lastPos.x, lastPos.z)), 0, 50));
        Assert.StartsWith("Convoy destroy successfull", NodeSystem.InfoBox_Header);
        PointMatchesTheText(points);
    }

    [Fact]
    public void PlatformEndsOnlyWhenEveryLauncherIsGoneAndStaysInTheSeaAsTrade()
    {
        Submarine();
        Run(2);
        var platform = All<StructureMission>()[0];
        Ship.transform.position = platform.transform.position + new Vector3(0, 0, -100);   // in sight of the drops
        var launchers = platform.Launchers;
        foreach (var l in launchers.Skip(1)) Destroy(l);
        // 350 frames covers one full check period of 349.
        Run(350);                                   // one check every 349 frames
        Assert.True(platform);
        Assert.Equal(0, NodeSystem.MissionsDone);

        int drops = All<DropedItem>().Length, points = NodeSystem.AvaiableUpgradePoint;
        Destroy(launchers[0]);
        Run(350);
        Assert.False(platform);
        // Only the mission component goes. Its game object stays in the scene, retagged "trade".
        Assert.True(platform.gameObject);
        Assert.Equal("trade", platform.gameObject.tag);
        Assert.Equal(1, NodeSystem.MissionsDone);
        Assert.InRange(All<DropedItem>().Length - drops, 2, 8);
        Assert.Equal("Sea platform is clear! Well done sir!", NodeSystem.InfoBox_Header);
        PointMatchesTheText(points);
    }

    [Fact]
    public void TheLastMissionDoneGivesTwoMorePointsAndStoresThem()
    {
        Submarine();
        Run(260);
        var carrier = All<AircraftCarrier>()[0];
        // Every other mission is destroyed so the carrier is the last one left.
        foreach (var m in GameObject.FindGameObjectsWithTag("mission").Where(m => m != carrier.gameObject)) Destroy(m);
        int cargo = GameObject.FindGameObjectsWithTag("cargo").Length;
        foreach (var s in carrier.Convoy_Ships) Destroy(s);
        Run(250);
        Assert.False(carrier);
        // The carrier's end adds 8 to 11 cargo-tagged objects.
        Assert.InRange(GameObject.FindGameObjectsWithTag("cargo").Length - cargo, 8, 11);
        Assert.Equal(5 + 1 + 2, NodeSystem.AvaiableUpgradePoint);     // the carrier's point, then the reward
        Assert.Equal(8, PlayerPrefs.GetInt("upgradepoint"));
        // The total grows by the 2-point reward only, not by the carrier's point, while
        // upgradepoint gets all 8.
        Assert.Equal(5 + 2, PlayerPrefs.GetInt("total_upgrade_points"));
        Assert.Equal("You are accomplished  all map mission!", NodeSystem.InfoBox_Header);
    }

    [Fact]
    public void ReachingTheLastPointAlsoGivesTheReward()
    {
        Submarine();
        Run(260);
        var reach = All<SimpleReachPoint>()[0];
        foreach (var m in GameObject.FindGameObjectsWithTag("mission").Where(m => m != reach.gameObject)) Destroy(m);
        // One frame lets the other missions' destruction take effect before the ship reaches the
        // point.
        Run(1);
        Ship.transform.position = reach.transform.position;
        Run(2);
        Assert.Equal(5 + 2, PlayerPrefs.GetInt("total_upgrade_points"));
        Assert.Equal("You are accomplished  all map mission!", NodeSystem.InfoBox_Header);
    }

    [Fact]
    public void AddNewMissionPlacesOneMoreClearOfTheCentreAndFindClosestPicksTheNearest()
    {
        Submarine();
        Run(1);
        var control = Find<MissionControll>();
        var before = GameObject.FindGameObjectsWithTag("mission");
        control.AddNewMission();
        // The new mission is the one array entry not tagged "mission" before the call.
        var added = MissionControll.GeneratedMissions.Except(before).Single();
        Assert.Equal(before.Length + 1, MissionControll.GeneratedMissions.Length);
        // It lies at least 400 units from the world origin, and the distance check with 80 passes
        // for its position.
        Assert.True(added.transform.position.magnitude >= 400);
        Assert.True(control.CheckLevelComponentDistance(80, added.transform.position));

        var nearest = control.FindClosest("mission");
        // The match is made on distance from the world origin, so any mission tied with the
        // nearest one would also pass.
        Assert.Equal(MissionControll.GeneratedMissions.Min(m => m.transform.position.magnitude), nearest.transform.position.magnitude);
        Assert.Null(control.FindClosest("no such tag"));
    }
}
