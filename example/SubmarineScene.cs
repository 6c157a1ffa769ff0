// The scene "Submarine", built as the editor would have it.
using UnityEngine;

public static partial class Scenes
{
    /// <summary>
    /// Scenes.Build calls this for "Submarine". The ship comes first because almost every template
    /// and system below stores it, and the templates come before the systems they are handed to, so
    /// each field can be filled as soon as its object exists.
    /// </summary>
    static void BuildSubmarine()
    {
        // One skin object is shared by the drop items, the torpedo, the warships, both sub types,
        // both aircraft, NodeSystem (as its second skin), MissionControll and Map, so a change to
        // it shows in all of them.
        var skin = Skin("SubmarineSkin");

        // The player's ship starts at the origin; every generator keeps 180 units or more from it.
        var ship = Body(Obj("MainShip", Vector3.zero, "MainShip"), 8, 6, 36);
        ship.AddComponent<Rigidbody>().mass = 1000;
        // Kept so the player's missile template can be handed to it further down, once that
        // template exists.
        var shipController = ship.AddComponent<ShipController>();
        ship.AddComponent<ShipInventory>();
        ship.AddComponent<WeaponSystem>();

        // The camera rides behind the ship as its child.
        var camera = Obj("MainCamera", new Vector3(0, 8, -30), "MainCamera", ship.transform);
        // Aiming from (0, 8, -30) at (0, 0, 20) drops 8 units over 50, a downward tilt of about 9
        // degrees.
        camera.transform.LookAt(new Vector3(0, 0, 20));
        AddCamera(camera);

        // Tagged MainCamera with its camera off: it becomes Camera.main only when the view switches
        // to it, which is what LevelGenerator.StrategyMode compares.
        var strategyCamera = Obj("StrategyCamera", new Vector3(0, 400, 0), "MainCamera");
        // An X angle of 90 turns the forward axis straight down, so from 400 units up it looks
        // down on the area around the origin.
        strategyCamera.transform.eulerAngles = new Vector3(90, 0, 0);
        // AddCamera returns the Camera it adds, so only that component is switched off; the object
        // and its AudioSource stay on.
        AddCamera(strategyCamera).enabled = false;

        // Prefabs: effects, pick-ups and ammunition. Templates that the scripts switch on after
        // Instantiate are inactive; the explosion is active, as Apache and JetPlane never switch it on.
        var explosion = Prefab("Explosion");
        var smoke = Prefab("SmokeToDive");
        // The same smoke template goes to each health made by Hull and to NodeSystem.
        smoke.SetActive(false);

        // The common drop template: both missiles, every Hull-made health, the Apache, the jet,
        // and the convoy, platform and reach-point missions all receive this one object.
        var drop = Body(Prefab("DropItem"), 3, 3, 3);
        var dropItem = drop.AddComponent<DropedItem>();
        dropItem.SoundGot = Clip("ItemGot");
        // A template outside the scene holds a reference to the scene's ship, so each copy made
        // from it points at that same ship.
        dropItem.MainShip = ship;
        dropItem.GUIIndicator = Tex("DropIndicator");
        dropItem.GUICollect = Tex("DropCollect");
        dropItem.GUICollectSelected = Tex("DropCollectSelected");
        dropItem.GUIcustomSkin = skin;
        drop.SetActive(false);

        // Only AirPlaneSupply and the UFO receive this crate; no enemy drops it.
        var supply = Body(Prefab("AirSupplyCrate"), 4, 4, 4);
        var supplyItem = supply.AddComponent<DropItemSupply>();
        supplyItem.MainShip = ship;
        supplyItem.GUIIndicator = Tex("SupplyIndicator");
        supplyItem.GUICollect = Tex("SupplyCollect");
        supplyItem.GUIcustomSkin = skin;
        supply.SetActive(false);

        // Besides EnemyGeneratorAndHandler and StructureMission, this is the carrier mission's
        // DropItem, in place of the common drop template.
        var cargo = Body(Prefab("CargoHold", tag: "cargo"), 6, 6, 12);
        cargo.AddComponent<Cargo>();
        cargo.SetActive(false);

        // The one enemy torpedo template, handed to the warships, both sub types and the torpedo
        // launcher.
        var torpedo = Body(Prefab("EnemyTorpedo"), 1, 1, 6);
        var enemyTorpedo = torpedo.AddComponent<EnemyTorpedo>();
        enemyTorpedo.MainShip = ship;
        enemyTorpedo.Explosion = explosion;
        enemyTorpedo.TorpedoGUI = Tex("TorpedoIcon");
        enemyTorpedo.AntiTorpedoGUI = Tex("AntiTorpedoIcon");
        enemyTorpedo.ShootAbleGUI = Tex("ShootAbleIcon");
        // At local z -3 the trail sits half the torpedo's 6-unit length behind its centre.
        enemyTorpedo.SmokeTrail = Prefab("SmokeTrail", new Vector3(0, 0, -3), parent: torpedo.transform);
        enemyTorpedo.GUIcustomSkin = skin;
        torpedo.SetActive(false);

        var missile = Body(Prefab("TMMissle"), 1, 1, 4);
        var tmMissile = missile.AddComponent<TMMissle>();
        tmMissile.Explosion = explosion;
        tmMissile.dropitem = drop;
        missile.SetActive(false);
        // ShipController.Update copies this template 5 units above the ship, sets the copy's
        // TargetObject and only then activates it, which is why the template itself stays off.
        shipController.Missle = missile;

        // The jet's own missile; unlike TMMissle it is given MainShip, and JetPlane receives it as
        // missle_Root.
        var jetMissile = Body(Prefab("JetMissile"), 1, 1, 4);
        var missileUniversal = jetMissile.AddComponent<MissleUniversal>();
        missileUniversal.MainShip = ship;
        missileUniversal.Explosion = explosion;
        missileUniversal.dropitem = drop;
        jetMissile.SetActive(false);

        // Both bullet templates share the 0.5 by 0.5 by 2 size and the common explosion; the
        // Apache gets this one, the warships the cannon bullet.
        var apacheBullet = Body(Prefab("ApacheBullet"), 0.5f, 0.5f, 2);
        var apacheBulletScript = apacheBullet.AddComponent<ApacheBullet>();
        apacheBulletScript.ExplodeObject = explosion;
        apacheBulletScript.MainShip = ship;
        apacheBullet.SetActive(false);

        var cannonBullet = Body(Prefab("CannonBullet"), 0.5f, 0.5f, 2);
        var vesselBullet = cannonBullet.AddComponent<VesselBullet>();
        vesselBullet.ExplodeObject = explosion;
        vesselBullet.MainShip = ship;
        cannonBullet.SetActive(false);

        // Enemy prefabs. Each health starts above 0 (a 0 sinks the object on its first frame); the
        // spawners overwrite it.
        health Hull(GameObject go, float value)
        {
            // Every enemy with hit points goes through here: 500 for each warship and the ordinary
            // sub, 18000 for the typhoon (36 times as much), 600 for a launcher.
            var h = go.AddComponent<health>();
            h.Health = value;
            h.SmokeToDiveAfterDie = smoke;
            h.dropItem = drop;
            return h;
        }

        // Tagged "uboat" like the subs: the map draws ships whose name holds "War" as warships.
        // Active, as StructureMission spawns them without switching them on.
        GameObject Vessel(string name, float width, float length)
        {
            // Every warship is 10 high; width and length size both this collider and the child
            // Hull renderer.
            var v = Body(Prefab(name, tag: "uboat"), width, 10, length);
            v.AddComponent<Rigidbody>();
            v.AddComponent<AudioSource>();
            Hull(v, 500);
            var c = v.AddComponent<VesselController>();
            c.MainShip = ship;
            c.RenderObject = Prefab("Hull", parent: v.transform);
            c.RenderObject.AddComponent<Renderer>().size = new Vector3(width, 10, length);
            c.AudioHorn = Clip("ShipHorn");
            c.Torpedo = torpedo;
            // The cannon sits 6 up and 30% of the length forward: 18 on the 60-long destroyer,
            // 13.5 on the frigate, 36 on the carrier.
            c.CannonBase = Prefab("CannonBase", new Vector3(0, 6, length * 0.3f), parent: v.transform);
            c.CannonBullet = cannonBullet;
            // The feelers look 45 units ahead from just before the bow, angled left and right.
            c.Ray1 = Prefab("RayLeft", new Vector3(-width / 2, 0, length / 2 + 1), parent: v.transform);
            // Each feeler starts at a bow corner, (±6, 0, 31) on the destroyer, and is turned 20
            // degrees outward to its own side.
            c.Ray1.transform.localEulerAngles = new Vector3(0, -20, 0);
            c.Ray2 = Prefab("RayRight", new Vector3(width / 2, 0, length / 2 + 1), parent: v.transform);
            c.Ray2.transform.localEulerAngles = new Vector3(0, 20, 0);
            c.GUIcustomSkin = skin;
            c.SignalGUI = Tex("VesselSignal");
            c.LockAbleGUI = Tex("VesselLockAble");
            c.IsLocedGUI = Tex("VesselLocked");
            return v;
        }
        // The destroyer and frigate stay active and are the only ships in the generator's vessel
        // list, the convoy, the carrier escort and the platform's warship set.
        var destroyer = Vessel("WarShip_Destroyer", 12, 60);
        var frigate = Vessel("WarShip_Frigate", 10, 45);

        // The carrier alone gets CarrierJetControll and is kept off; only AircraftCarrier refers
        // to it.
        var carrier = Vessel("WarShip_Carrier", 30, 120);
        carrier.AddComponent<CarrierJetControll>();
        carrier.SetActive(false);

        // Active, as StructureMission never switches its copies on (Enemy_Uboat has no Awake).
        var uboat = Body(Prefab("EnemyUboat", tag: "uboat"), 8, 8, 40);
        Hull(uboat, 500);
        var enemyUboat = uboat.AddComponent<Enemy_Uboat>();
        enemyUboat.MainShip = ship;
        enemyUboat.MeshObject = Prefab("Mesh", parent: uboat.transform);
        enemyUboat.Torpedo = torpedo;
        enemyUboat.GUIcustomSkin = skin;
        // Texs makes new Texture objects on each call, so the typhoon below gets its own arrays
        // with the same names, not these.
        enemyUboat.Uboat_Signal = Texs("UboatSignal", 11);
        enemyUboat.Uboat_Height = Texs("UboatHeight", 11);
        enemyUboat.SignalGUI = Tex("UboatSignalGUI");
        enemyUboat.LockAbleGUI = Tex("UboatLockAble");
        enemyUboat.IsLocedGUI = Tex("UboatLocked");

        // Tagged "typhoon", not "uboat", and kept inactive, unlike the ordinary sub; only
        // EnemyGeneratorAndHandler receives it.
        var typhoon = Body(Prefab("TyphoonUboat", tag: "typhoon"), 16, 14, 80);
        Hull(typhoon, 18000);
        var typhoonUboat = typhoon.AddComponent<Typhoon_Uboat>();
        typhoonUboat.MainShip = ship;
        typhoonUboat.MeshObject = Prefab("Mesh", parent: typhoon.transform);
        typhoonUboat.Torpedo = torpedo;
        typhoonUboat.GUIcustomSkin = skin;
        typhoonUboat.Uboat_Signal = Texs("UboatSignal", 11);
        typhoonUboat.Uboat_Height = Texs("UboatHeight", 11);
        typhoonUboat.SignalGUI = Tex("UboatSignalGUI");
        typhoonUboat.LockAbleGUI = Tex("UboatLockAble");
        typhoonUboat.IsLocedGUI = Tex("UboatLocked");
        typhoon.SetActive(false);

        var heli = Body(Prefab("Apache", tag: "airobj"), 12, 5, 16);
        heli.AddComponent<AudioSource>();
        var apache = heli.AddComponent<Apache>();
        apache.GUITEXT = Texs("ApacheIcon", 2);
        apache.RenderObject = Prefab("Body", parent: heli.transform);
        // Both rotors hang off the body, not the root: the main rotor 2.5 up, the tail rotor 8
        // back, at the rear of the 16-long collider.
        apache.Rotor1 = Prefab("MainRotor", new Vector3(0, 2.5f, 0), parent: apache.RenderObject.transform);
        apache.Rotor2 = Prefab("TailRotor", new Vector3(0, 1, -8), parent: apache.RenderObject.transform);
        apache.MainShip = ship;
        apache.Weapon = Prefab("Gun", new Vector3(0, -2, 5), parent: heli.transform);
        // The fire point is 1.5 ahead of the gun, which puts it at (0, -2, 6.5) from the
        // helicopter's centre.
        apache.FirePosition = Prefab("FirePosition", new Vector3(0, 0, 1.5f), parent: apache.Weapon.transform);
        apache.ApacheBullet = apacheBullet;
        apache.HeliFire = Clip("HeliFire");
        apache.GUIcustomSkin = skin;
        apache.Explosion = explosion;
        apache.dropItem = drop;
        heli.SetActive(false);

        // Tagged "airjet", apart from the Apache's "airobj".
        var jet = Body(Prefab("JetPlane", tag: "airjet"), 14, 4, 18);
        jet.AddComponent<AudioSource>();
        var jetPlane = jet.AddComponent<JetPlane>();
        jetPlane.GUITEXT = Texs("JetIcon", 2);
        jetPlane.JET = Prefab("JET", parent: jet.transform);
        jetPlane.JETWinkle = Prefab("JETWinkle", parent: jetPlane.JET.transform);
        jetPlane.ShipBody = ship;
        jetPlane.DropItemOBJ = drop;
        jetPlane.missle_Start = Prefab("MissleStart", new Vector3(0, -2, 6), parent: jet.transform);
        jetPlane.missle_Root = jetMissile;
        jetPlane.hitAudio = Clip("JetFlyby");
        jetPlane.GUIcustomSkin = skin;
        jetPlane.Explosion = explosion;
        jet.SetActive(false);

        var launcher = Body(Prefab("TorpedoLauncher"), 6, 10, 6);
        // The VisualObject child below gets a renderer of the same 6 by 10 by 6 as this collider.
        Hull(launcher, 600);
        var torpedoLauncher = launcher.AddComponent<TorpedoLauncher>();
        torpedoLauncher.MainShip = ship;
        torpedoLauncher.Torpedo = torpedo;
        torpedoLauncher.VisualObject = Prefab("Visual", parent: launcher.transform);
        torpedoLauncher.VisualObject.AddComponent<Renderer>().size = new Vector3(6, 10, 6);
        launcher.SetActive(false);

        // The main ship with the camera and the prefabs is set; now the systems, in Awake order.
        var node = Obj("NodeSystem");
        // NodeSystem, ServerCommunication and MouseCursorForRecord share one object; NodeSystem
        // gets the Submarine skin as its second skin.
        var nodeSystem = node.AddComponent<NodeSystem>();
        nodeSystem.SmokeToDiveAfterDie = smoke;
        nodeSystem.GUIcustomSkin1 = Skin("GUISkin1");
        nodeSystem.GUIcustomSkin2 = skin;
        nodeSystem.InfoBox_Background = Tex("InfoBoxBackground");
        nodeSystem.loadScreenInGame = Tex("LoadScreenInGame");
        nodeSystem.ToolTippTextures = Texs("ToolTipp", 4);
        node.AddComponent<ServerCommunication>();
        node.AddComponent<MouseCursorForRecord>().originalCursor = new Texture2D(32, 32) { name = "Cursor" };

        // Scenery (tagged "combine" by the cloner) and structures, inactive until cloned.
        GameObject Scenery(string name, float x, float y, float z)
        {
            var s = Body(Prefab(name), x, y, z);
            s.SetActive(false);
            return s;
        }
        GameObject Structure(string name, float x, float y, float z, float fixedY)
        {
            var s = Scenery(name, x, y, z);
            // A structure is scenery plus a fixed height: 3.39 for the oil rig, 0 for the supply
            // station.
            s.AddComponent<StructureYOffset>().FixedYPosition = fixedY;
            return s;
        }
        var level = Obj("LevelGenerator");
        var levelGenerator = level.AddComponent<LevelGenerator>();
        levelGenerator.LevelSet01 = new[]
        {
            Scenery("Island_Rock", 40, 20, 40), Scenery("Island_Sand", 60, 8, 60),
            Scenery("Rock_Arch", 30, 30, 15), Scenery("Reef", 50, 6, 50),
        };
        levelGenerator.StructureSet01 = new[]
        {
            Structure("OilRig", 40, 30, 40, 3.39f), Structure("SupplyStation", 30, 12, 30, 0),
        };
        levelGenerator.IslandMaterial = new Material("Island");
        // Only the four scenery pieces get the island material, on the renderer Body added; the
        // two structures are given none here.
        foreach (var s in levelGenerator.LevelSet01) s.GetComponent<Renderer>().material = levelGenerator.IslandMaterial;
        levelGenerator.Enabled = true;
        // By ShipController's zone rule, round(distance / 300), a distance of 3000 from the origin
        // is zone 10.
        levelGenerator.Object_GenerateRange = 3000;
        levelGenerator.Object_MaxScale = 2.5f;
        levelGenerator.StrategyCamera = strategyCamera;
        levelGenerator.ShipBodyPosition = ship;
        levelGenerator.TransformHelper = Obj("TransformHelper");

        var enemies = Obj("EnemyGeneratorAndHandler").AddComponent<EnemyGeneratorAndHandler>();
        enemies.UboatEnemy = uboat;
        enemies.TyphoonClass = typhoon;
        enemies.Cargo = cargo;
        enemies.HelicopterEnemy = heli;
        enemies.JetEnemy = jet;
        // The generator is passed as its GameObject, not as the LevelGenerator component;
        // MissionControll gets it the same way.
        enemies.levelGenerator = level;
        enemies.VesselEnemy = new[] { destroyer, frigate };

        // Missions, each tagged "mission" with its missioninfo.
        GameObject Mission(string name, string info)
        {
            // Body on the platform and reach-point missions adds their colliders after these
            // objects are switched off.
            var m = Prefab(name, tag: "mission");
            m.AddComponent<missioninfo>().info = info;
            m.SetActive(false);
            return m;
        }
        var convoyMission = Mission("ConvoyMission", "Destroy every ship of the convoy.");
        var convoy = convoyMission.AddComponent<Convoy>();
        convoy.DropItem = drop;
        convoy.ConvoyElements = new[] { destroyer, frigate };

        var carrierMission = Mission("CarrierMission", "Sink the aircraft carrier and its escort.");
        var aircraftCarrier = carrierMission.AddComponent<AircraftCarrier>();
        aircraftCarrier.DropItem = cargo;
        aircraftCarrier.Carrier = carrier;
        aircraftCarrier.ConvoyElements = new[] { destroyer, frigate };

        var platformMission = Body(Mission("PlatformMission", "Destroy the torpedo launchers around the sea platform."), 60, 30, 60);
        var structureMission = platformMission.AddComponent<StructureMission>();
        structureMission.TorpedoLaunchers = launcher;
        structureMission.UboatEnemy = uboat;
        structureMission.Cargo = cargo;
        structureMission.DropItem = drop;
        structureMission.MainShip = ship;
        structureMission.WarshipCollection = new[] { destroyer, frigate };
        // One chained statement sets all three Generate flags to true.
        structureMission.GenerateShips = structureMission.GenerateUboats = structureMission.GenerateLaunchers = true;
        structureMission.VisualObject = Prefab("Platform", parent: platformMission.transform);

        var reachMission = Body(Mission("ReachPointMission", "Reach the marked point."), 40, 40, 40);
        var reachPoint = reachMission.AddComponent<SimpleReachPoint>();
        reachPoint.DropItem = drop;
        reachPoint.Uboat = uboat;

        var missions = Obj("MissionControll");
        missions.AddComponent<AudioSource>();
        var missionControll = missions.AddComponent<MissionControll>();
        // The order gives each mission its index: 0 convoy, 1 carrier, 2 platform, 3 reach point.
        missionControll.Mission_Types = new[] { convoyMission, carrierMission, platformMission, reachMission };
        missionControll.levelGenerator = level;
        missionControll.MainShip = ship;
        missionControll.GUIIcons = Texs("MissionIcon", 3);
        missionControll.GUIcustomSkin = skin;
        missionControll.FinalSound = Clip("MissionDone");

        var map = Obj("Map").AddComponent<Map>();
        map.MainShip = ship;
        map.MAPICONS = Texs("MapIcon", 10);
        map.MAPView = Texs("MapView", 37);
        map.MAPShipAngle = Texs("MapShipAngle", 37);
        map.MAPBackGround = Tex("MapBackground");
        map.GUIcustomSkin = skin;

        // The radar sweeps around the ship from its mast; 90 line points for the advanced sweep.
        var radar = Obj("Radar", new Vector3(0, 4, 0), parent: ship.transform);
        var radarSystem = radar.AddComponent<RadarSystem>();
        // Offset, marker and line all start at the radar's world position, with the marker nested
        // under the offset, so all three follow the radar and the ship.
        radarSystem.offset = Obj("RadarOffset", radar.transform.position, parent: radar.transform);
        radarSystem.marker = Obj("RadarMarker", radar.transform.position, parent: radarSystem.offset.transform);
        radarSystem.LineRendererObj = Obj("RadarLine", radar.transform.position, parent: radar.transform);
        radarSystem.LineRendererObj.AddComponent<LineRenderer>().positions = new Vector3[90];
        radarSystem.ShipBody = ship;
        // Serialized, so it overrides the constructor's copy of NodeSystem.Radar_Range (0 before
        // NodeSystem's first Awake).
        radarSystem.max_dist = 400;

        // About 2122 units from the start, which ShipController's rule counts as zone 7 (2122 /
        // 300 rounds to 7).
        var airSupply = Body(Obj("AirPlaneSupply", new Vector3(-1500, 40, 1500)), 20, 6, 20);
        var airPlaneSupply = airSupply.AddComponent<AirPlaneSupply>();
        airPlaneSupply.Rotors = new GameObject[5];
        for (int i = 0; i < 5; i++)
            airPlaneSupply.Rotors[i] = Obj("Rotor" + i, airSupply.transform.position + new Vector3(i * 4 - 8, 3, 0), parent: airSupply.transform);
        airPlaneSupply.ShipBody = ship;
        airPlaneSupply.DropItem = supply;
        map.AirResupply = airSupply;

        // Parked behind the ship; its rigidbody lets it pick up the items it reaches.
        var boat = Body(Obj("ItemCollectBoat", new Vector3(0, 0, -13), "boat"), 3, 2, 6);
        boat.AddComponent<Rigidbody>();
        boat.AddComponent<AudioSource>();
        var collectBoat = boat.AddComponent<ItemCollectBoat>();
        collectBoat.MainShip = ship;
        collectBoat.BoatVisual = Obj("BoatVisual", boat.transform.position, parent: boat.transform);

        // Hovers 35 above the start and, like AirPlaneSupply, drops the supply crate.
        var ufoObject = Body(Obj("UFO", new Vector3(0, 35, 0)), 20, 6, 20);
        var ufo = ufoObject.AddComponent<UFO>();
        ufo.ba = Obj("UFOBody", ufoObject.transform.position, parent: ufoObject.transform);
        ufo.ShipBody = ship;
        ufo.DropItem = supply;

        var mainBase = Body(Obj("MainBase", new Vector3(0, 0, 150)), 60, 20, 60);
        // A chained assignment hands one base object to both mission control and the map.
        missionControll.MainBase = map.MainBase = mainBase;

        var godRays = Obj("GodRays").AddComponent<GodRays>();
        godRays.GodRaySeqeunce = Texs("GodRay", 16);
        godRays.GodRayMaterial = new Material("GodRays");
        godRays.MainShip = ship;

        var caustics = Obj("WaterCaustic", new Vector3(0, 20, 0));
        caustics.AddComponent<Projector>();
        var waterCaustic = caustics.AddComponent<WaterCaustic>();
        waterCaustic.Caustics = Texs("Caustic", 16);
        waterCaustic.MainShip = ship;
        waterCaustic.Distance_Treshold = 50;

        var horizont = Obj("UnderWaterHorizont").AddComponent<UnderWaterHorizont>();
        horizont.ShipBody = ship;
        horizont.RendererObject = Obj("HorizontPlane", parent: horizont.transform);
        // A flat 2000 by 2000 plane with zero height.
        horizont.RendererObject.AddComponent<Renderer>().size = new Vector3(2000, 0, 2000);

        var sun = Obj("Sun", new Vector3(0, 200, 0));
        var sunPositioning = sun.AddComponent<SunPositioning>();
        sunPositioning.ShipBody = ship;
        sunPositioning.rotation = true;

        Obj("Plankton", new Vector3(0, -10, 0)).AddComponent<MeshParticleFixTo>().fixto = ship;

        // The sun's light keeps pointing straight down while the sun turns with the camera.
        Obj("SunLight", sun.transform.position, parent: sun.transform).AddComponent<rotationShift>();

        // These two objects get their scripts with no fields set here.
        Obj("ItemHarvester").AddComponent<ItemHarvester>();
        Obj("ImageFeechDatabase").AddComponent<AddToImageFeechDatabase>();
    }
}
