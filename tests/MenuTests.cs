// The main menu (start-up, main page, skirmish setup) and the ship upgrade screen, driven by clicks
// at 1280x720 as a player would.
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Every helper below clicks a fixed point of the 1280x720 screen, so a change to the menu or
/// upgrade layout must be matched here before any assertion about behaviour means anything.
/// </summary>
public class MenuTests : GameTest
{
    /// <summary>
    /// These helpers read only the GUI calls recorded for the latest frame, so each check follows a
    /// Run or a Click. They match whole texture names or label texts, not prefixes.
    /// </summary>
    static bool Drawn(string texture) => GUI.Calls.Any(c => c.kind == "DrawTexture" && c.content == texture);
    static bool Shown(string text) => GUI.Calls.Any(c => c.kind == "Label" && c.content == text);
    /// <summary>
    /// Slots 0 to 49 hold the per-stat upgrade levels that the upgrade screen writes. Slot 1 is the
    /// first "+" row and slot 2 the second, as the expected values in the upgrade tests show.
    /// </summary>
    static int Pref(int slot) => PlayerPrefs.GetInt(slot.ToString());

    // Upgrade screen: the first two "+" rows, save, refund, next page.
    static void Plus(int row = 0) => Click(1126, 119 + 108 * row);
    /// <summary>
    /// Rows are 108 px apart, so Plus(1) clicks (1126, 227). Save and refund are checked straight
    /// after the click with no Run. NextPage runs 100 frames so the camera has eased in before the
    /// test asserts.
    /// </summary>
    static void SaveUpgrades() => Click(128, 684);
    static void Refund() => Click(384, 684);
    static void NextPage() { Click(1150, 684); Run(100); }

    /// <summary>Main page, then button 2 to the upgrade screen with its "+" buttons slid in.</summary>
    static void OpenUpgrade() { Run(250); Click(1000, 273); Run(100); }

    [Fact]
    public void StartUpShowsTheLoadingScreenForFourSecondsAndCreatesTheProfile()
    {
        // One frame is enough for start-up to create the whole profile. The id pattern is the day
        // of the year followed by five digits from 0 to 8, for example "45" then "30817" on day
        // 45.
        Run(1);
        Assert.True(Drawn("loadingScreen"));
        Assert.Matches("^" + DateTime.Now.DayOfYear + "[0-8]{5}$", PlayerPrefs.GetString("user_ID"));
        Assert.Equal(5000f, PlayerPrefs.GetFloat("cash"));
        Assert.Equal(5, PlayerPrefs.GetInt("upgradepoint"));
        Assert.Equal(5, PlayerPrefs.GetInt("total_upgrade_points"));
        Assert.Equal(5, PlayerPrefs.GetInt("MoveSensivity"));
        Assert.Equal(1, PlayerPrefs.GetInt("sound"));
        Assert.All(Enumerable.Range(0, 50), i => Assert.True(PlayerPrefs.HasKey(i.ToString()) && Pref(i) == 0));

        // Frames are 0.02 s apart: 1 + 193 = 194 frames is 3.88 s, and 10 more frames is 4.08 s.
        // The two checks bracket the four-second loading screen from both sides.
        Run(193);   // 3.88 s
        Assert.True(Drawn("loadingScreen"));
        Run(10);    // 4.08 s
        Assert.False(Drawn("loadingScreen"));
        Assert.True(Drawn("MENU_BT0"));
        Assert.False(Drawn("VideoMemoryWarning"));   // this machine reports far more than 50 MB
    }

    [Fact]
    public void ASecondStartKeepsTheProfile_SoundOffSilencesTheButtons_LowMemoryShowsTheWarning()
    {
        Run(1);
        var id = PlayerPrefs.GetString("user_ID");
        PlayerPrefs.SetFloat("cash", 1234);
        PlayerPrefs.SetInt("sound", 0);
        // Host.Start restarts the game on the same data folder, so the prefs saved above persist.
        // The test then shows that the second start does not overwrite the id or the cash.
        Host.Start(data, 7);
        Find<MainMenu>().EnoughVideoMemory = false;   // as Awake finds on a device reporting 50 MB or less
        // 250 frames is 5 s, which is past the loading screen.
        Run(250);
        Assert.True(Drawn("VideoMemoryWarning"));
        // The first main-page button sits at y=165 and the others follow every 108 px: 273, 381
        // and 489. This first one opens the skirmish page. With sound set to 0, the click plays
        // nothing.
        Click(1000, 165);
        Assert.Equal(id, PlayerPrefs.GetString("user_ID"));
        Assert.Equal(1234f, PlayerPrefs.GetFloat("cash"));
        Assert.True(Drawn("SkirmishBackground"));
        Assert.Empty(Find<MainMenu>().audio.played);
    }

    [Fact]
    public void MainPageShowsFourButtonsWithTheBadgeAndButtonTwoLoadsTheUpgradeScreen()
    {
        Run(250);
        Assert.Equal(4, GUI.Calls.Count(c => c.kind == "Button"));
        // The second texture is the badge variant, drawn while upgrade points remain. The next
        // test shows MENU_BT1 in its place once the points reach 0.
        Assert.Equal(new[] { "MENU_BT0", "MENU_BT7", "MENU_BT2", "MENU_BT3" },
            GUI.Calls.Where(c => c.kind == "DrawTexture" && c.content.StartsWith("MENU_BT")).Select(c => c.content));
        Click(1000, 273);
        Assert.Equal("ShipUpgrade", Engine.LoadedLevel);
    }

    [Fact]
    public void ButtonThreeHasNoPage_TheBadgeGoesWithThePoints_ButtonFourQuits()
    {
        Run(250);
        Click(1000, 381);
        // Button three leaves only the plain background: no buttons, no MENU_BT textures and no
        // skirmish textures on the next frame.
        Run(1);
        Assert.True(Drawn("mainmenuscreen"));
        Assert.DoesNotContain(GUI.Calls, c => c.kind == "Button" || c.content.StartsWith("MENU_BT") || c.content.StartsWith("Skirmish"));

        PlayerPrefs.SetInt("upgradepoint", 0);
        Host.Start(data, 7);
        Run(250);
        Assert.True(Drawn("MENU_BT1"));
        Assert.False(Drawn("MENU_BT7"));
        Click(1000, 489);
        Assert.True(Engine.QuitRequested);
    }

    [Fact]
    public void SkirmishStartSavesDensityAndDifficultyAndLoadsTheLevel_BackReturnsToTheMainPage()
    {
        Run(250);
        Click(1000, 165);
        Assert.True(Drawn("SkirmishBackground"));
        // The back button is at (1000, 615). One frame later the main page is drawn again.
        Click(1000, 615);
        Run(1);
        Assert.True(Drawn("MENU_BT0"));
        Assert.False(Drawn("SkirmishBackground"));

        Click(1000, 165);
        // Density and difficulty both start at 3. Two clicks at x=132 raise density to 5 and one
        // click at x=452 raises difficulty to 4. The start button at (1000, 472) then stores both
        // values and loads the level.
        Click(132, 356);
        Click(132, 356);
        Click(452, 356);
        Click(1000, 472);
        Assert.Equal(5, PlayerPrefs.GetInt("level_density"));
        Assert.Equal(4, PlayerPrefs.GetInt("level_difficulty"));
        Assert.Equal("Submarine", Engine.LoadedLevel);
    }

    [Fact]
    public void DensityAndDifficultyWrapAfterTenAndWarnAboveSix()
    {
        Run(250);
        Click(1000, 165);
        for (int i = 0; i < 3; i++) Click(132, 356);   // density 3 -> 6
        Run(1);
        Assert.False(Drawn("SkirmishBackground_Warning"));
        Click(132, 356);                                 // 7
        Run(1);
        Assert.True(Drawn("SkirmishBackground_Warning"));
        // Density goes 8, 9, 10, then wraps to 0.
        for (int i = 0; i < 4; i++) Click(132, 356);   // 7 -> 10 -> 0
        for (int i = 0; i < 4; i++) Click(452, 356);   // difficulty 3 -> 7
        Run(1);
        Assert.True(Drawn("SkirmishBackground_Warning"));
        for (int i = 0; i < 4; i++) Click(452, 356);   // 7 -> 10 -> 0
        Run(1);
        Assert.False(Drawn("SkirmishBackground_Warning"));
        // With both values back at 0, the only two non-empty buttons both carry LevelButton0.
        Assert.Equal(new[] { "LevelButton0", "LevelButton0" }, GUI.Calls.Where(c => c.kind == "Button" && c.content != "").Select(c => c.content));
    }

    [Fact]
    public void UpgradeBuysALevelWithAPointShowsTheStatAndSavesBackToTheMenu()
    {
        OpenUpgrade();
        Assert.True(Shown("船升级"));
        // "5" is the five points start-up gives. After one "+" it reads "4", and the first row's
        // icon moves to level 1.
        Assert.True(Shown("5"));
        Plus();
        Run(2);
        Assert.True(Shown("4"));
        Assert.True(Drawn("UPGRADE_ICONS1"));
        // The stat label is matched only on its first two lines.
        Assert.Contains(GUI.Calls, c => c.kind == "Label" && c.content.StartsWith("3000\n3500\n"));
        // Saving is what writes level 1 into slot 1 and the remaining 4 points, and it returns to
        // MainMenu.
        SaveUpgrades();
        Assert.Equal("MainMenu", Engine.LoadedLevel);
        Assert.Equal(1, Pref(1));
        Assert.Equal(4, PlayerPrefs.GetInt("upgradepoint"));
    }

    [Fact]
    public void APlusBuysOnlyUpToLevelTenAndOnlyWithAPoint()
    {
        // The first frame runs before the 11 points are set, because start-up writes 5 points into
        // a new profile.
        Run(1);
        PlayerPrefs.SetInt("upgradepoint", 11);
        OpenUpgrade();
        // Ten clicks buy levels 1 to 10. The eleventh spends nothing because the row's "+" button
        // is gone at level 10, which leaves 1 point. On row two, the first click spends that point
        // and the second has none to spend, giving {10, 1, 0} and 0 points.
        for (int i = 0; i < 11; i++) Plus();
        Run(1);
        Assert.True(Drawn("UPGRADE_ICONS10"));
        Assert.DoesNotContain(GUI.Calls, c => c.kind == "Button" && c.content == "+" && c.rect.Contains(new Vector2(1126, 119)));
        Assert.True(Shown("1"));
        Plus(1);
        Plus(1);
        SaveUpgrades();
        Assert.Equal(new[] { 10, 1, 0 }, new[] { Pref(1), Pref(2), Pref(3) });
        Assert.Equal(0, PlayerPrefs.GetInt("upgradepoint"));
    }

    [Fact]
    public void RefundPutsSavedAndUnsavedLevelsBackIntoThePool()
    {
        Run(1);
        // A saved level in slot 26 is counted in the refund even though this visit never bought
        // it.
        PlayerPrefs.SetInt("26", 2);   // health regeneration, bought on an earlier visit
        OpenUpgrade();
        Plus();
        Plus();
        Plus(1);
        // The trace is 5 points minus 3 unsaved buys leaves 2. Refunding the 3 unsaved levels and
        // the 2 saved ones gives 7. The refund also stores the points and zeroes every slot with
        // no save click.
        Refund();
        Run(1);
        Assert.True(Shown("7"));   // 5 spent and 2 saved earlier
        Assert.Equal(7, PlayerPrefs.GetInt("upgradepoint"));
        Assert.All(Enumerable.Range(0, 50), i => Assert.Equal(0, Pref(i)));
    }

    [Fact]
    public void WithoutStoredLevelsTheUpgradeScreenStoresThemAtZero_ReopenedItRefundsNothing()
    {
        // With no profile yet, the upgrade screen itself creates all 50 slots at zero.
        Engine.LoadLevel("ShipUpgrade");    // before the menu has made a profile
        Run(1);
        Assert.All(Enumerable.Range(0, 50), i => Assert.True(PlayerPrefs.HasKey(i.ToString()) && Pref(i) == 0));
        Engine.LoadLevel("ShipUpgrade");
        // After 100 frames the buttons have slid in. No profile ever stored upgradepoint, so it
        // reads 0, and refunding fifty zero levels leaves it at 0.
        Run(100);
        Refund();
        Assert.Equal(0, PlayerPrefs.GetInt("upgradepoint"));
    }

    [Fact]
    public void NextPageShowsThatPagesShipAndStatsEasesTheCameraAndWrapsAfterSix()
    {
        OpenUpgrade();
        // Sorting the models by name lines their order up with the pages, so index 1 is page two's
        // ship.
        var all = Engine.Objects.Where(g => g.name.StartsWith("ShipModel")).OrderBy(g => g.name).ToArray();
        var cam = Camera.main.transform;
        // The camera's target for page two is read before paging. After the 100 frames it must be
        // within 3 units of it.
        var anchor = GameObject.Find("CamPos1").transform.position;
        NextPage();
        Assert.True(Shown("舰船移动"));
        Assert.Equal(new[] { false, true, false, false, false, false }, all.Select(s => s.activeInHierarchy));
        Assert.True(Vector3.Distance(cam.position, anchor) < 60 * 0.05f);
        Plus();
        Run(2);
        Assert.Contains(GUI.Calls, c => c.kind == "Label" && c.content.StartsWith("37\n"));   // engine 35 + 2.5, truncated
        // Page two plus five more pages is page seven, which wraps to page one. So there are six
        // pages, and the first page's label and ship come back.
        for (int i = 0; i < 5; i++) NextPage();
        Assert.True(Shown("船升级"));
        Assert.Equal(new[] { true, false, false, false, false, false }, all.Select(s => s.activeInHierarchy));
    }
}
