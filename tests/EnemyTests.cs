// Enemy submarines (job 10) and enemy ships and aircraft (job 11) in the "Submarine" scene, met by
// steering the player's ship to them; shots are copies of the scene's own prefabs.
using System.Linq;
using UnityEngine;
using Xunit;

public class EnemyTests : GameTest
{
    /// <summary>
    /// Picks the match closest to the world origin, not to the ship; First throws if nothing
    /// matches.
    /// </summary>
    static T Nearest<T>(System.Func<T, bool> which) where T : Component => All<T>().Where(which).OrderBy(t => t.transform.position.magnitude).First();
    /// <summary>
    /// Matches by prefix, so "UboatSignal" also finds "UboatSignal7". Every recorded GUI call is
    /// searched.
    /// </summary>
    static bool Drawn(string texture) => GUI.Calls.Any(c => c.kind == "DrawTexture" && c.content.StartsWith(texture));
    static Vector3 Flat(Vector3 v) => new Vector3(v.x, 0, v.z);
    /// <summary>
    /// A point at height 0, the given distance along the target's horizontal facing.
    /// </summary>
    static Vector3 Ahead(Component c, float distance) => Flat(c.transform.position) + Flat(c.transform.forward).normalized * distance;
    /// <summary>
    /// Screen points count y from the bottom and GUI points from the top, so y is flipped for
    /// clicks.
    /// </summary>
    static Vector2 OnScreen(Component c) { var p = Camera.main.WorldToScreenPoint(c.transform.position); return new Vector2(p.x, Screen.height - p.y); }
    static void ClickOn(Component c) => Click(OnScreen(c).x, OnScreen(c).y);
    static void SkipTips() { for (int i = 0; i < 4; i++) Click(10, 10); }     // the four tooltip pages after loading

    /// <summary>Steers the ship to a point ahead of the target at the given height, turned to face it.</summary>
    static void Approach(Component target, float distance, float y)
    {
        Ship.transform.position = Ahead(target, distance) + new Vector3(0, y, 0);
        // The ship stands ahead of the target, so looking back along the target's facing turns it
        // toward the target.
        Ship.transform.rotation = Quaternion.LookRotation(-Flat(target.transform.forward));
    }

    static GameObject On(GameObject g) { g.SetActive(true); return g; }
    /// <summary>
    /// The copy is placed at `at`, turned to look at `towards`, and activated before its component
    /// is taken.
    /// </summary>
    static T Launch<T>(GameObject prefab, Vector3 at, Vector3 towards) where T : Component =>      // as its launcher puts it out
        On((GameObject)UnityEngine.Object.Instantiate(prefab, at, Quaternion.LookRotation(towards - at))).GetComponent<T>();

    [Fact]
    public void EnemySubClosesInAndFires_ItsMarkerClickDivesToItsDepthThenLocksIt()
    {
        Submarine();
        Run(1);
        // Fires within 160 or more; 7 deep, so the surfaced ship's depth marker reads 2.
        var sub = Nearest<Enemy_Uboat>(u => !u.Stationary && u.EnemyCLASS >= 2 && u.transform.position.y == -7);
        // At 120, the ship is inside the sub's 160 firing reach.
        Approach(sub, 120, 0);
        var start = Vector3.Distance(sub.transform.position, Ship.transform.position);
        Run(580);                                   // it wakes after 500 frames, its markers 70 later
        Assert.True(Vector3.Distance(sub.transform.position, Ship.transform.position) < start - 0.5f);
        Assert.True(Drawn("UboatSignal7") && Drawn("UboatHeight2"));
        SkipTips();
        ClickOn(sub);                               // not at its depth: the ship dives to it
        // Clicking a sub at another depth sets the ship's target depth to the sub's height, here
        // -7.
        Assert.Equal(sub.transform.position.y, ShipController.target_depth);
        Run(380);
        // After 380 frames of diving, the ship's depth marker has changed from 2 to 5.
        Assert.True(Drawn("UboatHeight5"));
        ClickOn(sub);                               // at its depth: the torpedo target locks
        Assert.Same(sub.gameObject, NodeSystem.TorpedoTarget);
        sub.TorpedoTimer = sub.TorpedoReloadTime;   // reloaded: it fires
        Run(1);
        // Exactly one torpedo in the scene may name this sub as its RootShip.
        Assert.Single(All<EnemyTorpedo>(), t => t.RootShip == sub.gameObject);
    }

    [Fact]
    public void TyphoonAndPlatformLauncherFireInReach_SilentModeHoldsTheirFireBeyond150And180()
    {
        Submarine();
        Run(1);
        var typhoon = Nearest<Typhoon_Uboat>(t => true);
        Approach(typhoon, 380, 0);                  // within 450
        // The typhoon is given 501 frames to wake at 380 away.
        Run(501);
        foreach (var silent in new[] { false, true })
        {
            NodeSystem.SilentMode = silent;
            typhoon.TorpedoTimer = typhoon.TorpedoReloadTime;     // reloaded
            Run(1);
            // The earlier torpedo still counts, so staying at one in silent mode means no new
            // shot. At 380, beyond 150, the typhoon holds its fire and draws no signal marker.
            Assert.Single(All<EnemyTorpedo>(), t => t.RootShip == typhoon.gameObject);
            Assert.Equal(!silent, Drawn("UboatSignal"));
        }
        var launcher = Nearest<TorpedoLauncher>(l => true);
        Ship.transform.position = launcher.transform.position + new Vector3(0, 0, 200);     // within 320
        Run(1);                                     // within 1000 it sets its reload time
        foreach (var silent in new[] { false, true })
        {
            NodeSystem.SilentMode = silent;
            launcher.TorpedoTimer = launcher.TorpedoReloadTime;
            Run(1);
            // As with the typhoon, the count stays at one when silent, because 200 lies beyond the
            // launcher's silent reach of 180.
            Assert.Single(All<EnemyTorpedo>(), t => t.RootShip == launcher.gameObject);
        }
    }

    [Fact]
    public void CarrierChasesTheSurfacedShipItsShellsCostHealthAndItSoundsItsHorn_AHitOnItRaisesTheAlarm()
    {
        Submarine();
        Run(3);                                     // the carrier mission's ships have started
        var carrier = Nearest<CarrierJetControll>(c => true).GetComponent<VesselController>();
        carrier.GetComponent<health>().Health *= 0.9f;     // a torpedo hit
        Approach(carrier, 150, 0);
        int health = ShipController.ShipHealth;
        Run(460);                                   // it wakes after 300 frames
        // The carrier was damaged before the ship came near, and that damage alone raises the
        // alarm flag.
        Assert.True(NodeSystem.CarrierUnderAtack);
        // The carrier steers to the ship's horizontal position.
        Assert.Equal(Flat(Ship.transform.position), Flat(carrier.NewPosition));
        Assert.True(ShipController.ShipHealth < health);
        carrier.hornTimer = carrier.hornTimeFrame + 1;     // the horn's ticks come every 301 frames
        Run(1);
        Assert.Contains(carrier.audio.played, c => c.name == "ShipHorn");
        carrier.GetComponent<health>().Health = 0;      // sunk: no longer a target
        Run(1);
        // At zero health the carrier loses the uboat tag, so it can no longer be targeted.
        Assert.DoesNotContain(carrier.gameObject, GameObject.FindGameObjectsWithTag("uboat"));
        // The alarm is a static flag, so it is reset here to keep it from leaking into later
        // tests.
        NodeSystem.CarrierUnderAtack = false;
    }

    [Fact]
    public void ShieldBlocksTheDamageOfShellsTorpedoesAndMissilesThatStillExplode()
    {
        Submarine();
        Run(1);
        var at = Ship.transform.position = new Vector3(0, -1.5f, 0);     // in reach of all three
        foreach (var shield in new[] { true, false })
        {
            NodeSystem.Tech_ShieldActive = shield;
            int health = ShipController.ShipHealth;
            // The shell starts 40 ahead and 3 above, and the torpedo starts 13 to the side, so
            // both reach the ship within 60 frames.
            var shell = Launch<VesselBullet>(Find<VesselController>().CannonBullet, at + new Vector3(0, 3, 40), at);
            var torpedo = Launch<EnemyTorpedo>(Find<Enemy_Uboat>().Torpedo, at + new Vector3(13, 0, 0), at);
            Run(60);
            int first = health - ShipController.ShipHealth;
            var missile = Launch<MissleUniversal>(Find<JetPlane>().missle_Root, at + new Vector3(-40, 5, 0), at);
            Run(40);
            // A destroyed Unity object compares as false, so all three shots must have exploded,
            // shield or not.
            Assert.False(shell || torpedo || missile);
            // Reading Damage and MainDamage after destruction still works, because only the engine
            // object is gone. Without the shield, the first loss is the shell's damage plus the
            // torpedo's damage cut to an int.
            Assert.Equal(shield ? 0 : shell.Damage + (int)torpedo.MainDamage, first);
            Assert.InRange(health - first - ShipController.ShipHealth, shield ? 0 : 800, shield ? 0 : 1159);   // the missile's
        }
    }

    [Fact]
    public void TorpedoTurnsToTheShipAfterItsRunAndAPlasmaCannonClickExplodesIt()
    {
        Submarine();
        Run(255);
        SkipTips();
        var at = Ship.transform.position = new Vector3(0, -10, 0);
        // The torpedo starts 60 ahead at x -15 and aims at a point also at x -15, so its straight
        // run passes beside the ship.
        var torpedo = Launch<EnemyTorpedo>(Find<Enemy_Uboat>().Torpedo, at + new Vector3(-15, 0, 60), at + new Vector3(-15, 0, 0));
        Run(200);                                   // a straight run, then it turns to the ship
        // After 200 frames it is still on its straight line at x -15.
        Assert.Equal(-15f, torpedo.transform.position.x, 2);
        Run(30);
        // By 30 frames later it has turned in toward the ship at x 0.
        Assert.True(torpedo.transform.position.x > -14.9f);
        float battery = ShipController.BatteryStatus;
        Assert.True(Drawn("ShootAbleIcon"));
        ClickOn(torpedo);
        Assert.Same(torpedo.gameObject, NodeSystem.TorpedoPlasmaCanonTarget);
        // Targeting with the plasma cannon costs as much battery as the game difficulty value.
        Assert.Equal(battery - NodeSystem.game_difficulty, ShipController.BatteryStatus);
        Run(1);                                     // ShipController sets it off
        Assert.True(!torpedo && NodeSystem.TorpedoPlasmaCanonTarget == null);
    }

    [Fact]
    public void DecoyDrawsATorpedoOffTheShipAndAHackSendsOneBackToItsSub()
    {
        Submarine();
        Run(1);
        var at = Ship.transform.position = new Vector3(0, -10, 0);
        var sub = Find<Enemy_Uboat>();
        var bucket = Engine.Prefab("AntiTorpedoBucket");      // the player's decoy
        // The tag and the component turn the prefab copy into a decoy that a torpedo can find.
        bucket.tag = "antitorpedo";
        bucket.AddComponent<AntiTorpedoBuckets>();
        // The decoy sits 25 ahead, between the ship and a torpedo launched from 40.
        UnityEngine.Object.Instantiate(bucket, at + new Vector3(0, 0, 25), Quaternion.identity);
        var lured = Launch<EnemyTorpedo>(sub.Torpedo, at + new Vector3(0, 0, 40), at);
        int health = ShipController.ShipHealth;
        Run(100);
        Assert.True(!lured && health == ShipController.ShipHealth);
        NodeSystem.Tech_TorpedoHack = true;
        var hull = sub.GetComponent<health>();
        float before = hull.Health;
        // The torpedo starts 13 from its own sub and aims at it, with the sub as its RootShip.
        var hacked = Launch<EnemyTorpedo>(sub.Torpedo, sub.transform.position + new Vector3(0, 0, 13), sub.transform.position);
        hacked.RootShip = sub.gameObject;
        Run(50);
        // The static flag is cleared before the asserts, so a failure cannot leave it set for
        // other tests.
        NodeSystem.Tech_TorpedoHack = false;
        Assert.False(hacked);
        // The hacked torpedo costs its own sub twice its main damage.
        Assert.Equal(before - 2 * hacked.MainDamage, hull.Health);
    }

    [Fact]
    public void HelicopterGunsTheSurfacedShipFromCloseAndTwoBulletHitsDropOneItem()
    {
        Submarine();
        var heli = Nearest<Apache>(a => true);
        Approach(heli, 60, 0);                      // there before its first look around
        Run(1);
        int health = ShipController.ShipHealth;
        Run(300);                                   // the gun reloads in 250 - 20 x class frames
        // The helicopter steers to the ship's horizontal position.
        Assert.Equal(Flat(Ship.transform.position), Flat(heli.NewPosition));
        Assert.True(ShipController.ShipHealth < health);
        var bullet = Engine.Prefab("AirBullet");    // the player's anti-air shot
        bullet.tag = "airbullet";
        bullet.AddComponent<Collider>();
        bullet.AddComponent<Rigidbody>();
        // The player's anti-air shot is assembled from the prefab with a tag, a collider, a
        // rigidbody and a Bullet that explodes with the helicopter's own explosion.
        bullet.AddComponent<Bullet>().ExplodeObject = heli.Explosion;
        int drops = All<DropedItem>().Length;
        // Two shots are placed on the helicopter at once: two hits destroy it, and the drop count
        // must rise by exactly one.
        for (int i = 0; i < 2; i++) UnityEngine.Object.Instantiate(bullet, heli.transform.position, Quaternion.identity);
        Run(1);
        Assert.False(heli);
        Assert.Equal(drops + 1, All<DropedItem>().Length);
    }

    [Fact]
    public void JetFiresItsMissileFromZoneFourOrAnywhereOnTheCarrierAlarm()
    {
        Submarine();
        Run(1);
        // The zone is the distance from the origin divided by 300 and rounded: 1000 gives 3, 1200
        // gives 4.
        int Zone(Vector3 p) => (int)Mathf.Round(p.magnitude / 300);
        var far = All<JetPlane>().First(j => j.AttackMode && Zone(Ahead(j, 150)) >= 4);
        var near = All<JetPlane>().First(j => Zone(Ahead(j, 150)) is >= 1 and <= 3);
        Ship.transform.position = Ahead(far, 150);
        Run(60);
        // The far jet leaves attack mode on firing, and one missile is in the scene.
        Assert.True(!far.AttackMode && All<MissleUniversal>().Length == 1);
        Ship.transform.position = Ahead(near, 150);
        Run(60);                                    // in reach, but zone 3 or less
        Assert.True(near.AttackMode);
        // The alarm is held for a single frame and then cleared, because it is static and would
        // otherwise reach later tests.
        NodeSystem.CarrierUnderAtack = true;
        Run(1);
        NodeSystem.CarrierUnderAtack = false;
        Assert.True(!near.AttackMode && All<MissleUniversal>().Length == 2);
    }

    [Fact]
    public void WarshipInZoneFourTorpedoesOnlyASubmergedShip_OnGUI2LocksIt()
    {
        Submarine();
        Run(1);
        // Beyond 1200 from the origin the warship is in zone 4 or farther (1200 / 300 = 4).
        var warship = Nearest<VesselController>(v => !v.Convoy && v.transform.position.magnitude > 1200);
        Approach(warship, 100, -5);
        Run(301);                                   // it wakes and measures the distance
        int torpedoes = All<EnemyTorpedo>().Length;
        foreach (var y in new[] { -5, 0 })          // submerged, then surfaced
        {
            Ship.transform.position = Flat(Ship.transform.position) + new Vector3(0, y, 0);
            warship.shoot_timer2 = 2000;            // reloaded
            Run(1);
            // The count stays at one above the start after both passes, so the surfaced pass adds
            // no torpedo: the warship fires only at a submerged ship.
            Assert.Equal(torpedoes + 1, All<EnemyTorpedo>().Length);
        }
        // The click is only queued with the engine; OnGUI2 is called directly to handle it and
        // lock the target.
        Engine.Click(OnScreen(warship).x, OnScreen(warship).y);
        warship.OnGUI2();
        Assert.Same(warship.gameObject, NodeSystem.TorpedoTarget);
        float distance = Vector3.Distance(Ship.transform.position, warship.transform.position);
        Run(250);                                   // its feelers are clear: it closes in
        Assert.True(Vector3.Distance(Ship.transform.position, warship.transform.position) < distance - 10);
    }

    [Fact]
    public void WarshipFeelerMarksWhatItHits_CheckBoundOverlappinSinksAWarshipOnAnIsland()
    {
        Submarine();
        Run(1);
        var warship = Nearest<VesselController>(v => !v.Convoy);
        var feeler = warship.Ray1.transform;        // the left one, 45 long
        // At 40 along the left feeler, inside its 45 length, the ship blocks only that ray.
        Ship.transform.position = feeler.position + feeler.forward * 40;        // across it
        Run(301);                                   // the feelers look every 301 frames
        Assert.True(!warship.R1Clear && warship.R2Clear);
        var island = GameObject.FindGameObjectsWithTag("combine")[0];
        // A copy of the first warship prefab is placed on the first object tagged "combine", so it
        // overlaps the island.
        var stranded = (GameObject)UnityEngine.Object.Instantiate(Find<EnemyGeneratorAndHandler>().VesselEnemy[0], island.transform.position, Quaternion.identity);
        stranded.GetComponent<VesselController>().CheckBoundOverlappin();
        warship.CheckBoundOverlappin();
        Run(1);
        // The stranded copy is destroyed, while the warship at sea survives with OverlapCheck set.
        Assert.True(!stranded && warship && warship.OverlapCheck);
    }
}
