// The start as a user takes it: typed commands through the example's host and scene code.
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class ExampleTests : GameTest
{
    /// <summary>
    /// Sends the lines to Host.Command in order and drops the replies, so the "run" entries between
    /// clicks decide which frames read each click.
    /// </summary>
    static void Type(params string[] lines)
    {
        foreach (var line in lines) Host.Command(line);
    }

    [Fact]
    public void FromTheLoadingScreenIntoAChosenLevelAndThroughTheUpgradeScreenAndBack()
    {
        // The 250 frames wait out the loading screen; each of the four clicks is then given two
        // frames, and the path ends in "Submarine" with density and difficulty both stored as 4.
        Type("run 250", "click 1000 165", "run 2", "click 132 356", "run 2", "click 452 356", "run 2", "click 1000 472", "run 2");
        Assert.Equal("Submarine", Engine.LoadedLevel);
        Assert.Equal(4, PlayerPrefs.GetInt("level_density"));
        Assert.Equal(4, PlayerPrefs.GetInt("level_difficulty"));
        Type("run 3000");
        Assert.Contains("MainShip (0.0, 0.0, 0.0)", Host.Command("find MainShip"));

        Host.Start(data, 7);
        Type("run 250", "click 1000 273", "run 100", "click 1126 119", "run 1", "click 128 684", "run 2");
        Assert.Equal("MainMenu", Engine.LoadedLevel);
        Assert.Contains("upgradepoint = 4", Host.Command("prefs"));
    }

    [Fact]
    public void EachStartSeedsAfresh_ASecondNewProfileGetsAnotherID()
    {
        // Points persistentDataPath at the folder, feeds Host.Main one frame and "quit" on
        // standard input, and returns the user_ID the new profile stored.
        string NewProfile(string folder)
        {
            Application.persistentDataPath = folder;
            Console.SetIn(new StringReader("run 1\nquit"));
            Host.Main();
            return PlayerPrefs.GetString("user_ID");
        }
        Assert.NotEqual(NewProfile(data), NewProfile(Path.Combine(data, "second")));
    }
}
