// Scenery effects (the menu's camera rig; in the "Submarine" level the sea, sun and sky effects that
// follow the ship, structures' fixed height, the craft's visuals) and the recording cursor.
using System.Linq;
using UnityEngine;
using Xunit;

public class SceneryTests : GameTest
{
    /// <summary>
    /// Flat keeps x and z and replaces y, so positions can be compared with a height set by the
    /// scenery rather than by the ship.
    /// </summary>
    static Vector3 Flat(Vector3 p, float y) => new Vector3(p.x, y, p.z);
    static void MoveShipBeside(Component c, float dz) => Ship.transform.position = Flat(c.transform.position + new Vector3(0, 0, dz), 0);

    [Fact]
    public void EffectsFollowTheShipAndAnimate_StructuresSitAtTheirHeight_CraftShowTheirVisualsNearby()
    {
        Run(1);
        var (rig, eye) = (Find<mainMenuCamRotate>(), Find<mainMenuCamRotate>().CameraT.transform);
        var start = rig.transform.position;
        // While loading, the rig keeps its start x and z. A dot product above 0.999 means the
        // camera looks almost exactly at a point 3 units above its target.
        Run(150);                                   // still loading: x and z held, the camera on the ship
        Assert.Equal(Flat(start, 0), Flat(rig.transform.position, 0));
        Assert.True(Vector3.Dot(eye.forward, (rig.TargetObject.transform.position + Vector3.up * 3 - eye.position).normalized) > 0.999f);
        Run(100);                                   // loaded: drifting to the end point
        // After loading, the rig's x must be closer to 13.58 than it was at the start.
        Assert.True(Mathf.Abs(rig.transform.position.x - 13.58f) < Mathf.Abs(start.x - 13.58f));

        Submarine(0, 0);
        var (heli, caustic, horizon) = (Find<Apache>(), Find<WaterCaustic>(), Find<UnderWaterHorizont>());
        MoveShipBeside(heli, 200);
        Run(2);
        var p = Ship.transform.position;
        // After two frames, each effect sits at the ship's x and z at its own height: 0, -10,
        // +200, +20 and 0. Under a ship at sea level, the caustics and horizon stay off.
        Assert.Equal(new[] { Flat(p, 0), Flat(p, -10), Flat(p, 200), Flat(p, 20), Flat(p, 0) },
            new Component[] { Find<GodRays>(), Find<MeshParticleFixTo>(), Find<SunPositioning>(), caustic, horizon }.Select(c => c.transform.position));
        Assert.False(horizon.RendererObject.renderer.enabled || caustic.proj.enabled);   // the camera is above the water
        Assert.Equal(new[] { 180f, 90f, 27f, 54f }, new[] { horizon.transform.eulerAngles.y, Find<rotationShift>().transform.eulerAngles.x,
            heli.Rotor1.transform.localEulerAngles.x, heli.Rotor2.transform.localEulerAngles.y }.Select(Mathf.Round));

        var ufo = Find<UFO>();
        MoveShipBeside(ufo, 300);
        // The frames add up as 2 + 10 = 12. Two yaw readings one frame apart must differ by 2
        // degrees.
        Run(10);                                    // frame 12: the UFO's range check was at 11
        var yaw = ufo.ba.transform.localEulerAngles.y;
        Run(1);
        Assert.True(ufo.ba.activeInHierarchy && Mathf.Round(ufo.ba.transform.localEulerAngles.y - yaw) == 2);   // shown, turning 2 a frame

        MoveShipBeside(Find<JetPlane>(), 300);
        Run(10);                                    // frame 23: the jets' range check
        // Each jet's visual is active exactly when the jet is within 2000 units of the ship.
        Assert.All(Object.FindObjectsOfType(typeof(JetPlane)).Cast<JetPlane>(),
            j => Assert.Equal(Vector3.Distance(j.transform.position, Ship.transform.position) <= 2000, j.JET.activeInHierarchy));

        var level = Find<LevelGenerator>();
        // The search finds the first structure whose fixed height differs from its stored
        // position, which excludes the last index. Only such a structure proves the height is set
        // after cloning.
        var moved = Enumerable.Range(0, LevelGenerator.Structure_Positions.Length - 1).First(i =>
            level.StructureSet01[level.Structure_ID[i]].GetComponent<StructureYOffset>().FixedYPosition != LevelGenerator.Structure_Positions[i].y);
        Ship.transform.position = Flat(LevelGenerator.Structure_Positions[moved] + new Vector3(100, 0, 0), 0);
        // The frame total is 2 + 10 + 1 + 10 + 57 = 80.
        Run(57);                                    // frame 80: cloned at 66, placed at 67
        Assert.Equal(level.Structure_Clones[moved].GetComponent<StructureYOffset>().FixedYPosition, level.Structure_Clones[moved].transform.position.y);
        Assert.Equal("GodRay12", Find<GodRays>().GodRayMaterial.mainTexture.name);   // 0.2 a frame up to 14 and back
        Assert.Equal("Caustic3", ((Texture)caustic.proj.material.properties["_ShadowTex"]).name);   // 0.8 a frame, wrapping past 15
    }

    [Fact]
    public void UnderwaterCameraShowsCausticsAndHorizon_CausticsMoveOnlyOnceFiftyAway()
    {
        Submarine(0, 0);
        var caustic = Find<WaterCaustic>();
        // One frame below the surface switches on both the caustic projector and the horizon
        // renderer.
        Ship.transform.position = new Vector3(0, -20, 0);
        Run(1);
        Assert.True(caustic.proj.enabled);
        Assert.True(Find<UnderWaterHorizont>().RendererObject.renderer.enabled);
        // (30, 30) is about 42.4 units from the caustics' start, under 50, so they stay put. (40,
        // 40) is about 56.6 away, so they jump to the ship's x and z. Their height stays at 20
        // while the ship is at -20.
        Ship.transform.position = new Vector3(30, -20, 30);
        Run(1);
        Assert.Equal(new Vector3(0, 20, 0), caustic.transform.position);
        Ship.transform.position = new Vector3(40, -20, 40);
        Run(1);
        Assert.Equal(new Vector3(40, 20, 40), caustic.transform.position);
    }

    [Fact]
    public void F12LocksAndDrawsTheRecordingCursor_F11TogglesTheSystemCursorOnItsOwn()
    {
        Submarine(0, 0);
        Screen.lockCursor = false;
        Screen.showCursor = true;
        // The click puts the mouse at the screen centre. The 32x32 cursor is then drawn at (640 -
        // 16, 360 - 16) = (624, 344).
        Engine.Click(640, 360);
        bool Cursor() => GUI.Calls.Any(c => c.kind == "DrawTexture" && c.content == "Cursor" && c.rect.ToString() == new Rect(624, 344, 32, 32).ToString());

        Engine.PressKey(KeyCode.F12);
        Run(1);
        Assert.True(Screen.lockCursor);
        Assert.True(Cursor());
        // F11 hides the system cursor without touching the lock or the drawn cursor. A second F12
        // unlocks and stops drawing, and a second F11 shows the system cursor again.
        Engine.PressKey(KeyCode.F11);
        Run(1);
        Assert.False(Screen.showCursor);
        Assert.True(Screen.lockCursor && Cursor());
        Engine.PressKey(KeyCode.F12);
        Run(1);
        Assert.False(Screen.lockCursor || Cursor());
        Engine.PressKey(KeyCode.F11);
        Run(1);
        Assert.True(Screen.showCursor);
    }
}
