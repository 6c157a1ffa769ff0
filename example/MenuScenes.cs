// The scenes "MainMenu" and "ShipUpgrade", built as the editor would have them.
using UnityEngine;

public static partial class Scenes
{
    static void BuildMainMenu()
    {
        // The rig carries the camera; mainMenuCamRotate moves and turns the rig and aims the camera.
        var rig = Obj("CameraRig", new Vector3(13.58f, 6.53f, -9.33f));
        var cam = Obj("Main Camera", rig.transform.position, "MainCamera", rig.transform);
        AddCamera(cam);

        var ship = Body(Obj("ShipModel"), 8, 6, 40);

        var rotate = rig.AddComponent<mainMenuCamRotate>();
        rotate.CameraT = cam;
        rotate.TargetObject = ship;

        var menu = Obj("MainMenu");
        menu.AddComponent<AudioSource>();
        var m = menu.AddComponent<MainMenu>();
        m.GUIcustomSkin = Skin("MenuSkin");
        m.loadingScreen = Tex("loadingScreen");
        m.mainmenuscreen = Tex("mainmenuscreen");
        m.VideoMemoryWarning = Tex("VideoMemoryWarning");
        m.SkirmishBackground = Tex("SkirmishBackground");
        m.SkirmishBackground_Warning = Tex("SkirmishBackground_Warning");
        m.SkirmishSetup_Start_ = Tex("SkirmishSetup_Start");
        m.SkirmishSetup_Back_ = Tex("SkirmishSetup_Back");
        m.MENU_UPDATE_AVAIABLE = Tex("MENU_UPDATE_AVAIABLE");
        m.LevelButton = Texs("LevelButton", 11);   // indexed by density and difficulty, 0..10
        m.MENU_BT = Texs("MENU_BT", 8);            // 0..3 page buttons, 5 Back, 6 Start, 7 upgrade badge
        m.ButtonSound = Clip("ButtonSound");

        Obj("Downloader").AddComponent<simpeldownloader>();
    }

    static void BuildShipUpgrade()
    {
        var cam = Obj("Main Camera", default, "MainCamera");
        AddCamera(cam);

        // One anchor per page, each looking at that page's ship model.
        var anchors = new GameObject[6];
        for (int i = 0; i < 6; i++)
        {
            anchors[i] = Obj("CamPos" + i, new Vector3(i * 60 + 15, 6, -20));
            anchors[i].transform.LookAt(new Vector3(i * 60, 2, 0));
        }
        cam.transform.position = anchors[0].transform.position;
        cam.transform.rotation = anchors[0].transform.rotation;

        // Only the first page's ship is shown at the start; the next-page button swaps them.
        var ships = new GameObject[6];
        for (int i = 0; i < 6; i++)
        {
            ships[i] = Body(Obj("ShipModel" + i, new Vector3(i * 60, 0, 0)), 8, 6, 40);
            ships[i].SetActive(i == 0);
        }

        var go = Obj("Upgrade");
        go.AddComponent<AudioSource>();
        var u = go.AddComponent<Upgrade>();
        u.MainCamera = cam;
        u.CamPos = anchors;
        u.GUIShipGameObjects = ships;
        u.GUIcustomSkin = Skin("UpgradeSkin");
        u.ClickSound = Clip("ClickSound");
        u.ForGroundTexture = Tex("ForGroundTexture");
        u.backGround = Tex("backGround");
        u.indicatorposition = Texs("indicatorposition", 6);  // one per page
        u.Indicator_ICONS = Texs("Indicator_ICONS", 6);
        u.UPGRADE_ICONS = Texs("UPGRADE_ICONS", 11);         // indexed by level, 0..10
        u.GUIICONS = Texs("GUIICONS", 6);
    }
}
