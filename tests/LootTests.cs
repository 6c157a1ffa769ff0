// Damage, death and loot in the "Submarine" scene: hulls that sink and pay out, drops collected by
// contact, magnet or the boat, cargo containers, the air resupply with its crate, the UFO's repair.
using System;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class LootTests : GameTest
{
    /// <summary>
    /// The condition is checked before each frame, so nothing runs if it is already false. A
    /// destroyed Unity object counts as false, which lets callers wait for a pickup to vanish.
    /// </summary>
    static void RunWhile(Func<bool> going, int most) { for (int i = 0; i < most && going(); i++) Run(1); }
    /// <summary>
    /// Torpedoes, anti-torpedoes and diesel, compared as one tuple before and after a pickup.
    /// </summary>
    static (int, int, float) Stores => (ShipController.TorpedoAmount, ShipController.AntiTorpedoAmount, ShipController.DieselStatus);

    /// <summary>A drop as TMMissle leaves one: a copy of the scene's DropItem prefab, switched on.</summary>
    static DropedItem Drop(Vector3 at)
    {
        // The prefab is reached through the ship's missile, the same source TMMissle drops from.
        var drop = (GameObject)Object.Instantiate(Find<ShipController>().Missle.GetComponent<TMMissle>().dropitem, at, Quaternion.identity);
        drop.SetActive(true);
        return drop.GetComponent<DropedItem>();
    }

    /// <summary>Waits out the 5 s loading screen and clicks the tooltip pages away.</summary>
    static void StartPlaying() { Run(260); for (int i = 0; i < Find<NodeSystem>().ToolTippTextures.Length; i++) Click(1270, 710); }
    /// <summary>
    /// Single throws unless exactly one button with that label was drawn, so the click fails loudly
    /// if the button is missing or repeated.
    /// </summary>
    static void ClickOn(string button) => ClickOn(GUI.Calls.Single(c => c.kind == "Button" && c.content == button).rect);
    static void ClickOn(Rect r) => Click(r.x + r.width / 2, r.y + r.height / 2);

    [Fact]
    public void AHeavyEnemyKilledCountsAKillPaysTechPointsAndItsDropPaysTheShipOnContact()
    {
        Submarine();
        Run(260);   // the level has started, which resets the saved kill count
        var typhoon = Find<Typhoon_Uboat>().GetComponent<health>();
        // 60 behind the typhoon on z puts the ship close enough for the drop to be touched later.
        Ship.transform.position = typhoon.transform.position + new Vector3(0, 0, -60);
        Run(1);
        (int kills, float tech, float cash, float diesel) = (NodeSystem.TotalEnemyKill, NodeSystem.TechPoint, NodeSystem.Cash, ShipController.DieselStatus);
        typhoon.Health -= 30000;   // as a hit does; typhoons lie below -30, so the first sinking step counts
        Run(1);
        Assert.False(typhoon);
        Assert.Equal((kills + 1, 1), (NodeSystem.TotalEnemyKill, PlayerPrefs.GetInt("user_kills")));
        Assert.Equal(tech + 3 + 3, NodeSystem.TechPoint);   // 3 + difficulty
        Assert.Equal("A heavy class enemy object destroyed!", NodeSystem.InfoBox_Header);
        var drop = Assert.Single(All<DropedItem>());
        // A random drop: type 1 to 4 and amount 1 to 99.
        Assert.True(drop.type is >= 1 and <= 4 && drop.amount is >= 1 and <= 99);

        Ship.transform.position = drop.transform.position;
        Run(1);
        Assert.False(drop);
        // The cash gained is read from the second space-separated word of ItemGetString. Diesel
        // also rises by at least 50.
        Assert.Equal(cash + int.Parse(NodeSystem.ItemGetString.Split(' ')[1]), NodeSystem.Cash);
        Assert.True(ShipController.DieselStatus >= diesel + 50);
    }

    [Fact]
    public void AKilledHullDropsOnceReleasesTheLockAndSinksWithoutCountingAboveMinus30()
    {
        Submarine();
        var sub = All<Enemy_Uboat>().OrderBy(u => u.transform.position.y).First().GetComponent<health>();   // at -20
        Ship.transform.position = sub.transform.position + new Vector3(0, 0, -100);
        (NodeSystem.TorpedoTarget, sub.Health) = (sub.gameObject, -5);
        (int kills, float y) = (NodeSystem.TotalEnemyKill, sub.transform.position.y);
        // One frame clamps the negative health to 0 and clears the torpedo lock on the dead sub.
        Run(1);
        Assert.Equal(0, sub.Health);
        Assert.Null(NodeSystem.TorpedoTarget);
        // A second DropItem call after death still leaves a single drop.
        sub.DropItem(1, 10);
        Run(100);
        Assert.Single(All<DropedItem>());
        // The sub has sunk 0.02 per frame over the 101 frames since death.
        Assert.Equal(y - 101 * 0.02f, sub.transform.position.y, 3);
        Assert.InRange(sub.transform.eulerAngles.x, 0.1f, 35);   // tilting toward 35
        Assert.True(sub && NodeSystem.TotalEnemyKill == kills);
    }

    [Fact]
    public void FixedHealthOverridesTheSpawnersValueAndOnlyAbove16000IsHeavy()
    {
        Submarine();
        // With fixed health set on the prefab, a copy whose Health is set to 18000 is back at
        // 16000 one frame later. At exactly 16000 it is not heavy.
        var prefab = Find<EnemyGeneratorAndHandler>().TyphoonClass.GetComponent<health>();
        (prefab.fixHeatlh, prefab.fixHeatlhAmunt) = (true, 16000);
        var copy = (health)Object.Instantiate(prefab, new Vector3(0, -40, 900), Quaternion.identity);
        copy.gameObject.SetActive(true);
        copy.Health = 18000;   // as EnemyGeneratorAndHandler sets it
        Run(1);
        Assert.Equal(16000, copy.Health);
        Assert.False(copy.BigEnemy);
    }

    [Fact]
    public void AHullWithoutASmokeTrailStillSinksAndCounts()
    {
        Submarine();
        var prefab = Find<EnemyGeneratorAndHandler>().TyphoonClass.GetComponent<health>();
        // With no smoke trail, the killed copy is still destroyed and still adds one kill.
        prefab.SmokeToDiveAfterDie = null;
        var copy = (health)Object.Instantiate(prefab, new Vector3(0, -40, 900), Quaternion.identity);
        copy.gameObject.SetActive(true);
        int kills = NodeSystem.TotalEnemyKill;
        copy.Health = -1;
        Run(1);
        Assert.False(copy);
        Assert.Equal(kills + 1, NodeSystem.TotalEnemyKill);
    }

    [Fact]
    public void TheMagnetPullsADropIn_AboveDifficulty5ItPaysCashOnly_ANewDropSwitchesTheMagnetOff()
    {
        // Difficulty 6 is above 5, so the magnet pickup must raise cash while leaving torpedoes,
        // anti-torpedoes and diesel unchanged.
        Submarine(3, 6);
        Run(1);
        var drop = Drop(Ship.transform.position + new Vector3(30, 0, 80));
        Run(1);
        NodeSystem.Tech_DropItemMagnet = true;
        (float cash, var stores) = (NodeSystem.Cash, Stores);
        // While the magnet pulls the drop in, its collider is switched off.
        Run(10);
        Assert.False(drop.collider.enabled);
        // The drop takes up to 400 frames to be pulled 30 across and 80 ahead.
        RunWhile(() => drop, 400);
        Assert.False(drop);
        Assert.True(NodeSystem.Cash > cash);
        Assert.Equal(stores, Stores);
        Assert.True(NodeSystem.Tech_DropItemMagnet);
        // A fresh drop far away switches the magnet off on the next frame.
        Drop(Ship.transform.position + new Vector3(0, 0, 900));
        Run(1);
        Assert.False(NodeSystem.Tech_DropItemMagnet);
    }

    [Fact]
    public void ClickingADropSendsTheBoatWhichPicksItUpAndDocksBehindTheShip()
    {
        Submarine();
        StartPlaying();
        var boat = Find<ItemCollectBoat>();
        var drop = Drop(Ship.transform.position + new Vector3(10, 0, 25));
        Run(1);
        float cash = NodeSystem.Cash;
        // Clicking the drop's button marks it as the item to collect and sends the boat out.
        ClickOn("DropCollect");
        Assert.True(NodeSystem.ItemToCollect == drop.gameObject && NodeSystem.ColleactorBoatEnabled);
        RunWhile(() => drop, 600);
        Assert.False(drop);
        Assert.True(NodeSystem.Cash > cash && boat.BoatVisual.active);
        // Once the boat is back, one more frame docks it 13 behind the ship on z and hides its
        // visual.
        RunWhile(() => NodeSystem.ColleactorBoatEnabled, 600);
        Run(1);
        Assert.Equal(Ship.transform.position + new Vector3(0, 0, -13), boat.transform.position);
        Assert.False(boat.BoatVisual.active);
    }

    [Fact]
    public void PickUpsOfferTheBoatOnlyWhileTheyAndTheShipAreSurfaced()
    {
        Submarine();
        StartPlaying();
        var drop = Drop(Ship.transform.position + new Vector3(10, 0, 25));
        var crate = (GameObject)Object.Instantiate(Find<AirPlaneSupply>().DropItem, Ship.transform.position + new Vector3(25, 0, 40), Quaternion.identity);
        crate.SetActive(true);
        Run(1);
        // The supply crate is selected first. A click on the drop button then moves the selection,
        // shown by the selected texture.
        ClickOn("SupplyCollect");
        Assert.Same(crate, NodeSystem.ItemToCollect);
        ClickOn("DropCollect");
        Run(1);
        Assert.Contains(GUI.Calls, c => c.kind == "DrawTexture" && c.content == "DropCollectSelected");
        // Diving the ship to y = −1 removes both collect buttons, while both indicators are still
        // drawn.
        Ship.transform.position += new Vector3(0, -1, 0);
        Run(1);
        Assert.DoesNotContain(GUI.Calls, c => c.kind == "Button" && c.content is "DropCollect" or "SupplyCollect");
        Assert.Contains(GUI.Calls, c => c.content == "DropIndicator");
        Assert.Contains(GUI.Calls, c => c.content == "SupplyIndicator");
    }

    [Fact]
    public void TheShipTouchingACargoTakesItsLootByZoneWhileAnyOtherContactSinksItEmpty()
    {
        Submarine();
        var cargo = GameObject.FindGameObjectsWithTag("cargo");
        // Stopping 40 short lets one frame set ActualZone before the crate is touched.
        Ship.transform.position = cargo[0].transform.position + new Vector3(0, 0, -40);
        Run(1);
        (int zone, float cash, float tech, var stores) = (NodeSystem.ActualZone, NodeSystem.Cash, NodeSystem.TechPoint, Stores);
        Ship.transform.position = cargo[0].transform.position;
        Run(1);
        Assert.False(cargo[0]);
        // Loot scales with the zone. For example, in zone 4 cash rises by 400 to 3999, torpedoes
        // by 1 to 2 (integer 4 / 2) and anti-torpedoes by 5 to 8.
        Assert.InRange(NodeSystem.Cash - cash, zone * 100, zone * 1000 - 1);
        Assert.InRange(Stores.Item1 - stores.Item1, 1, zone / 2);
        Assert.InRange(Stores.Item2 - stores.Item2, 5, 4 + zone);
        Assert.InRange(Stores.Item3 - stores.Item3, 1000, 2999);
        Assert.InRange(NodeSystem.TechPoint - tech, 0.5f, 8);
        Assert.Equal("Container items:", NodeSystem.InfoBox_Header);

        cash = NodeSystem.Cash;
        // A vessel touching the second crate destroys it without paying the player anything.
        Find<VesselController>().transform.position = cargo[1].transform.position;
        Run(1);
        Assert.False(cargo[1]);
        Assert.Equal(cash, NodeSystem.Cash);
    }

    [Fact]
    public void AskedForResupplyThePlaneFliesToTheShipDropsACrateAndTheCratePaysOnContact()
    {
        Submarine();
        var plane = Find<AirPlaneSupply>();
        Run(20);
        // The ship is placed 150 ahead of the plane's heading at sea level, and diesel is dropped
        // to 10 before the resupply is requested.
        var ahead = plane.transform.position + plane.transform.forward * 150;
        Ship.transform.position = new Vector3(ahead.x, 0, ahead.z);
        (ShipController.DieselStatus, plane.Resupply) = (10, true);
        RunWhile(() => !Find<DropItemSupply>(), 400);
        var crate = Find<DropItemSupply>().transform;
        // Dropping the crate clears the request, fills diesel to the tank size and lands the crate
        // within 80 of the point ahead.
        Assert.False(plane.Resupply);
        Assert.Equal(NodeSystem.Ship_OilTank, ShipController.DieselStatus);
        Assert.InRange(Vector2.Distance(new Vector2(crate.position.x, crate.position.z), new Vector2(ahead.x, ahead.z)), 0, 80);

        var stores = Stores;
        Ship.transform.position = new Vector3(crate.position.x, 0, crate.position.z);
        RunWhile(() => crate, 400);   // the crate sinks onto the ship
        // Touching the crate adds exactly 12 torpedoes, 5 anti-torpedoes and 3000 diesel.
        Assert.Equal((stores.Item1 + 12, stores.Item2 + 5, stores.Item3 + 3000), Stores);
        Assert.Equal("Air resupply items:", NodeSystem.InfoBox_Header);
    }

    [Fact]
    public void TheUfoOverTheShipRepairsItOnTheSixHundredthFrameOfItsVisit_AfterAHitTheVisitStillRunsOut()
    {
        Submarine();
        Run(1);
        var ufo = Find<UFO>();
        void Visit() => Ship.transform.position = new Vector3(ufo.transform.position.x + 40, -5, ufo.transform.position.z);   // -5: out of the gunners' reach, yet above -6
        Visit();
        ShipController.ShipHealth = 100;
        ShipController.DieselStatus = ShipController.BatteryStatus = 0;
        float tech = NodeSystem.TechPoint;
        // During the first 599 frames of the visit health stays at 100. The 600th frame restores
        // health, diesel and battery to their maxima and adds 10 tech points.
        Run(599);
        Assert.Equal(100, ShipController.ShipHealth);
        Run(1);
        Assert.Equal((int)NodeSystem.Ship_Health, ShipController.ShipHealth);
        Assert.Equal((NodeSystem.Ship_OilTank, NodeSystem.Ship_BatteryCapacity), (ShipController.DieselStatus, ShipController.BatteryStatus));
        Assert.Equal(tech + 10, NodeSystem.TechPoint);
        Assert.Equal("UFO Contact Report:", NodeSystem.InfoBox_Header);

        var rock = new GameObject("Rock");              // something runs into the craft, which jumps away
        rock.AddComponent<Collider>().size = Vector3.one * 30;
        rock.AddComponent<Rigidbody>();
        rock.transform.position = ufo.transform.position;
        Run(2510);                                      // on at full speed from frame 1501 of the visit, which ends after 4000
        Visit();
        ShipController.ShipHealth = 100;
        // After the collision and the visit's end, a new visit still repairs on its 600th frame,
        // here checked after 601 frames.
        Run(601);
        Assert.Equal((int)NodeSystem.Ship_Health, ShipController.ShipHealth);
    }
}
