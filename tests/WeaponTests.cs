// The player's weapons in the "Submarine" scene: Torpedo, Tomahawk, the missile lock on a
// helicopter, Bullet, the anti-torpedo decoy and AirObject. Nothing in the scene launches the
// player's own weapons, so each is a prefab built here and copied in as its launcher would.
using System;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class WeaponTests : GameTest
{
    /// <summary>
    /// The explosion prefab is borrowed from the ship's missile, and the torpedo GUI assets from an
    /// enemy sub's torpedo, so the built weapons draw and explode with scene assets.
    /// </summary>
    static GameObject Explosion => Find<ShipController>().Missle.GetComponent<TMMissle>().Explosion;
    static EnemyTorpedo EnemyTorpedo => Find<Enemy_Uboat>().Torpedo.GetComponent<EnemyTorpedo>();
    /// <summary>
    /// Explosions are counted by clone name, so a test's expected total covers every explosion
    /// spawned since the scene loaded.
    /// </summary>
    static int Explosions => Engine.Objects.Count(g => g.name == "Explosion(Clone)");
    static bool Drawn(string texture) => GUI.Calls.Any(c => c.kind == "DrawTexture" && c.content == texture);
    static bool Labelled(string text) => GUI.Calls.Any(c => c.kind == "Label" && c.content == text);
    /// <summary>
    /// The loop stops at the first frame on which the condition is false, or after "most" frames.
    /// </summary>
    static void RunWhile(Func<bool> going, int most) { for (int i = 0; i < most && going(); i++) Run(1); }
    static void ClickOn(Rect r) => Click(r.x + r.width / 2, r.y + r.height / 2);

    /// <summary>
    /// setUp runs on the prefab's component before Instantiate, so the fields it sets and any
    /// components it adds are copied into the launched clone. Each launch builds a fresh prefab
    /// with a cubic collider of the given size.
    /// </summary>
    static T Launch<T>(string name, Vector3 at, Quaternion rotation, Action<T> setUp, float size = 1, string tag = "Untagged") where T : Component
    {
        var prefab = Engine.Prefab(name);
        prefab.tag = tag;
        prefab.AddComponent<Collider>().size = Vector3.one * size;
        var weapon = prefab.AddComponent<T>();
        setUp(weapon);
        return (T)Object.Instantiate(weapon, at, rotation);
    }

    static Torpedo Torpedo(Vector3 at) => Launch<Torpedo>("Torpedo", at, Quaternion.identity, t =>
        {
            t.gameObject.AddComponent<Rigidbody>();
            (t.Explosion, t.TorpedoGUI, t.GUIcustomSkin) = (Explosion, EnemyTorpedo.TorpedoGUI, EnemyTorpedo.GUIcustomSkin);
        });

    static Tomahawk Tomahawk(Vector3 at) => Launch<Tomahawk>("Tomahawk", at, Quaternion.identity,
        t => (t.Explosion, t.StrategyCam) = (Explosion, Find<LevelGenerator>().StrategyCamera));

    /// <summary>An air-defence round; its Start tilts it 90 degrees, so Euler(90, 0, 0) fires straight up.</summary>
    static Bullet Bullet(Vector3 at, Quaternion rotation) => Launch<Bullet>("AirBullet", at, rotation,
        b => { b.gameObject.AddComponent<Rigidbody>(); b.ExplodeObject = Explosion; }, 0.5f, "airbullet");

    /// <summary>The ship at a sub's depth 60 units behind it, with the torpedo lock (a click on the sub) on it.</summary>
    static health LockOnASub()
    {
        // Setting TorpedoTarget directly has the same effect as clicking the sub. The frame lets
        // the lock take effect before a weapon starts.
        var sub = Find<Enemy_Uboat>().GetComponent<health>();
        Ship.transform.position = sub.transform.position + new Vector3(0, 0, -60);
        NodeSystem.TorpedoTarget = sub.gameObject;
        Run(1);
        return sub;
    }

    [Fact]
    public void TorpedoHomesOnTheLockedSubShowsItsDistanceAndDamagesIt()
    {
        Submarine();
        var sub = LockOnASub();
        float before = sub.Health;
        // 10 units to the side: running straight it would pass outside the 7-unit hit radius, so
        // only the homing (from frame 141) brings it in.
        var torpedo = Torpedo(Ship.transform.position + new Vector3(-10, 0, 20));
        Run(1);
        // The label is eleven spaces, the distance to one decimal place, then "m".
        Assert.True(Labelled("           " + torpedo.distance.ToString("F1") + "m") && Drawn("TorpedoIcon"));
        RunWhile(() => torpedo, 400);
        Assert.False(torpedo);
        // The sub loses exactly the torpedo's own damage, which lies between 0.65 and 1.1 times
        // TorpedoDamage.
        Assert.Equal(before - torpedo.Damage, sub.Health);
        Assert.InRange(torpedo.Damage, NodeSystem.TorpedoDamage * 0.65f, NodeSystem.TorpedoDamage * 1.1f);
        Assert.Equal("- " + torpedo.Damage.ToString("F0") + " Sp", NodeSystem.ItemGetString);
        Assert.Equal(1, Explosions);
    }

    [Fact]
    public void TorpedoHitsWithinSevenUnits_TheBoostQuadruplesDamage_ALostLockShowsNoTarget_SurfacingEndsIt()
    {
        Submarine();
        var p = LockOnASub().transform.position;
        // "Wide" passes 7.5 units off, just outside the 7-unit hit radius. "Surfaced" runs at y=1.
        // "Boosted" passes 6.5 units off, inside the radius.
        var wide = Torpedo(p + new Vector3(7.5f, 0, -15));
        var surfaced = Torpedo(p + new Vector3(0, 1 - p.y, -30));
        Run(1);
        // The boost is on only for the boosted torpedo's launch frame, yet its damage lands at 4 ×
        // (0.65 to 1.1) = 2.6 to 4.4 times TorpedoDamage. The boost is therefore taken when the
        // torpedo starts.
        NodeSystem.Tech_TorpedoDamageBoost = true;
        var boosted = Torpedo(p + new Vector3(-6.5f, 0, -25));
        Run(1);
        NodeSystem.Tech_TorpedoDamageBoost = false;
        Run(130);   // both pass the sub running straight, the wide one first; homing starts after frame 140
        Assert.False(surfaced || boosted);
        Assert.True(wide);
        Assert.InRange(boosted.Damage, NodeSystem.TorpedoDamage * 2.6f, NodeSystem.TorpedoDamage * 4.4f);
        Assert.InRange(wide.Damage, NodeSystem.TorpedoDamage * 0.65f, NodeSystem.TorpedoDamage * 1.1f);
        // The single explosion is the boosted hit; the surfaced torpedo ends without one.
        Assert.Equal(1, Explosions);
        // The boosted hit sank the sub (1147 health), which released the lock.
        Assert.Null(NodeSystem.TorpedoTarget);
        Assert.True(Labelled("           No Target"));
    }

    [Fact]
    public void PastItsStraightRunTheTorpedoBlowsUpOnAnIslandInItsWay()
    {
        Submarine();
        var sub = LockOnASub();
        float before = sub.Health;
        // The torpedo starts 200 units behind the sub, so the island stands between them.
        var torpedo = Torpedo(sub.transform.position + new Vector3(0, 0, -200));
        // Scenery as the cloner puts it out, its near side 40 on: reached after frame 140.
        var island = (GameObject)Object.Instantiate(Find<LevelGenerator>().LevelSet01[0], torpedo.transform.position + new Vector3(0, 0, 60), Quaternion.identity);
        island.tag = "combine";
        island.SetActive(true);
        RunWhile(() => torpedo, 400);
        Assert.False(torpedo);
        // The sub's health is unchanged, so the explosion came from the island.
        Assert.Equal(before, sub.Health);
        Assert.Equal(1, Explosions);
    }

    [Fact]
    public void TomahawkFromTheShipStrikesTheLockedSubFor8000WhileTheStrategyCameraFollowsIt()
    {
        Submarine();
        var sub = LockOnASub();
        // The ship is brought to sea level and 20 units further along z. The Tomahawk then
        // launches 5 units above it.
        Ship.transform.position += new Vector3(0, -Ship.transform.position.y, 20);
        var launch = Ship.transform.position + new Vector3(0, 5, 0);
        var tomahawk = Tomahawk(launch);
        var camera = tomahawk.StrategyCam.transform;
        (float before, NodeSystem.StrategyCamFallback) = (sub.Health, false);
        Run(1);
        // On the first frame the strategy camera sits at height 10, within 50 units of the launch
        // in x.
        Assert.Equal(10, camera.position.y);
        Assert.InRange(camera.position.x - launch.x, -50, 50);
        float away = Vector3.Distance(camera.position, sub.transform.position);
        RunWhile(() => tomahawk, 300);
        Assert.False(tomahawk);
        Assert.Equal(before - 8000, sub.Health);
        Assert.Equal(1, Explosions);
        Assert.True(NodeSystem.StrategyCamFallback);
        // By the hit, the camera has closed at least 20 units on the sub.
        Assert.True(Vector3.Distance(camera.position, sub.transform.position) < away - 20);
    }

    [Fact]
    public void TomahawkWithoutALockBurstsAtLaunchAndHandsTheCameraBack()
    {
        Submarine();
        Run(1);
        (NodeSystem.TorpedoTarget, NodeSystem.StrategyCamFallback) = (null, false);
        var tomahawk = Tomahawk(Ship.transform.position + new Vector3(0, 5, 0));
        // Without a lock, the Tomahawk ends on its first frame with one explosion and hands the
        // camera back.
        Run(1);
        Assert.False(tomahawk);
        Assert.True(Explosions == 1 && NodeSystem.StrategyCamFallback);
    }

    /// <summary>The ship 150 units behind a helicopter; the 5 s loading screen, then the tooltip pages clicked away.</summary>
    static Apache FaceAHelicopter(float techPoints)
    {
        var heli = Find<Apache>();
        // The ship sits 60 units to the side, at sea level, 150 units behind the helicopter.
        Ship.transform.position = heli.transform.position + new Vector3(-60, -heli.transform.position.y, -150);
        (NodeSystem.TechPoint, NodeSystem.Tech_MissleTarget) = (techPoints, null);
        Run(260);
        // One click in the bottom-right corner per tooltip texture closes the tooltip pages.
        for (int i = 0; i < Find<NodeSystem>().ToolTippTextures.Length; i++) Click(1270, 710);
        return heli;
    }

    [Fact]
    public void ClickingAHelicopterSpendsTwoTechPointsOnAMissileThatDestroysItAndLeavesADrop()
    {
        Submarine();
        var heli = FaceAHelicopter(5);
        // Clicking the offered icon spends 2 of the 5 points at once, before any frame runs.
        ClickOn(GUI.Calls.Single(c => c.content == "ApacheIcon0").rect);
        Assert.Equal(3, NodeSystem.TechPoint);
        Run(1);
        Assert.Same(heli.gameObject, Find<TMMissle>().TargetObject);
        RunWhile(() => heli, 300);
        Assert.False(heli);
        // The downed helicopter leaves exactly one drop.
        Assert.Single(Object.FindObjectsOfType(typeof(DropedItem)));
    }

    [Fact]
    public void TheLockIsOfferedWithTwoTechPointsAboveWaterAndNotOnTheCurrentTarget()
    {
        Submarine();
        FaceAHelicopter(1.9f);
        Func<bool> offered = () => GUI.Calls.Any(c => c.content?.StartsWith("ApacheIcon") == true);
        Assert.False(offered());
        // Two points are enough, but 3 units below the surface the lock is still not offered. Back
        // at the surface it is.
        NodeSystem.TechPoint = 2;
        Ship.transform.position += new Vector3(0, -3, 0);
        Run(1);
        Assert.False(offered());
        Ship.transform.position += new Vector3(0, 3, 0);
        Run(1);
        NodeSystem.TechPoint = 4;   // enough to see the locked icon after paying
        ClickOn(GUI.Calls.Single(c => c.content == "ApacheIcon0").rect);
        Run(1);
        // Once the helicopter is the target, its icon is drawn with no button over it. Clicking it
        // costs nothing: 4 - 2 = 2 points, and only the one missile exists.
        var locked = GUI.Calls.Single(c => c.content == "ApacheIcon1").rect;
        Assert.DoesNotContain(GUI.Calls, c => c.kind == "Button" && c.rect.ToString() == locked.ToString());
        ClickOn(locked);
        Run(1);
        Assert.Equal(2, NodeSystem.TechPoint);
        Assert.Single(Object.FindObjectsOfType(typeof(TMMissle)));
    }

    [Fact]
    public void AnAirBulletFiredIntoAHelicopterTakes250AndShootsItDownWithADrop()
    {
        Submarine();
        Run(1);
        var heli = Find<Apache>();
        int kills = NodeSystem.TotalEnemyKill, health = heli.health;
        // The round starts 10 units below the helicopter, fired straight up, and hits within 10
        // frames.
        var bullet = Bullet(heli.transform.position + new Vector3(0, -10, 0), Quaternion.Euler(90, 0, 0));
        Run(10);
        Assert.False(bullet || heli);
        // The destroyed helicopter's health field still shows the 250-point hit.
        Assert.Equal(health - 250, heli.health);
        Assert.Equal(kills + 1, NodeSystem.TotalEnemyKill);
        var drop = (DropedItem)Assert.Single(Object.FindObjectsOfType(typeof(DropedItem)));
        Assert.True(drop.type is >= 1 and <= 4 && drop.amount is >= 1 and <= 99);
        Assert.Equal(2, Explosions);
    }

    [Fact]
    public void TheDecoyDriftsDownAndBackShowingItsIconThenEndsAfterOneAndAHalfLifetimes()
    {
        Submarine();
        Run(1);
        // The flag is reset so the test can see the decoy set it.
        NodeSystem.AntiTorpedoIsInWater = false;
        var at = Ship.transform.position + new Vector3(0, -2, -20);
        var decoy = Launch<AntiTorpedoBuckets>("AntiTorpedoBucket", at, Quaternion.identity, d => d.Icon = EnemyTorpedo.AntiTorpedoGUI, 1, "antitorpedo");
        Run(100);
        Assert.True(NodeSystem.AntiTorpedoIsInWater && Drawn("AntiTorpedoIcon"));
        // After 100 frames the decoy has moved exactly 0.6 down and 3 back.
        Assert.InRange(Vector3.Distance(at + new Vector3(0, -0.6f, -3), decoy.transform.position), 0, 0.001f);
        // 100 + (n - 100) = n frames, with n = 1.5 × AntiTorpedoAlive, leave the decoy alive. One
        // more frame ends it and clears the flag.
        Run((int)(NodeSystem.AntiTorpedoAlive * 1.5f) - 100);
        Assert.True(decoy);
        Run(1);
        Assert.False(decoy || NodeSystem.AntiTorpedoIsInWater);
    }

    [Fact]
    public void AnAirObjectSurvivesFourAirBulletsAtExactlyZeroAndExplodesOnTheFifth()
    {
        Submarine();
        Run(1);
        // The target is a 10-unit box at height 60. Each round starts 15 units below it and gets
        // 12 frames to hit.
        var air = Launch<AirObject>("AirTarget", new Vector3(0, 60, 400), Quaternion.identity, a => a.Explosion = Explosion, 10);
        for (int i = 0; i < 4; i++) { Bullet(new Vector3(0, 45, 400), Quaternion.Euler(90, 0, 0)); Run(12); }
        // Four hits leave health at exactly 0 with the target still alive. The fifth hit destroys
        // it.
        Assert.True(air && air.health == 0);
        Bullet(new Vector3(0, 45, 400), Quaternion.Euler(90, 0, 0));
        Run(12);
        Assert.False(air);
        Assert.Equal(6, Explosions);
    }
}
