// Base of the tests: each test starts the example's host in a data folder of its own, with Random
// seeded; the engine has one running scene, so tests run one at a time.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest : IDisposable
{
    protected readonly string data = Path.Combine(Path.GetTempPath(), "submarine-tests", Guid.NewGuid().ToString("N"));

    protected GameTest()
    {
        // The game's hosts answer through this proxy; nothing listens there unless a test starts the server.
        Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:9");
        Engine.Errors.Clear();
        // Statics outlive a level, as in Unity: flags another test may have left set.
        (ShipController.depht_controll_bybutton, NodeSystem.TraderWindowIsOn, NodeSystem.Tech_TorpedoDamageBoost, NodeSystem.Tech_DropItemMagnet,
            NodeSystem.Tech_ShieldActive, NodeSystem.Tech_TorpedoHack, NodeSystem.CarrierUnderAtack) = (false, false, false, false, false, false, false);
        Host.Start(data, 7);
    }

    protected static GameObject Ship => GameObject.FindGameObjectsWithTag("MainShip")[0];

    protected static T[] All<T>() => UnityEngine.Object.FindObjectsOfType(typeof(T)).Cast<T>().ToArray();

    public virtual void Dispose()
    {
        Assert.Empty(Engine.Errors);
        Directory.Delete(data, true);
    }

    protected static void Run(int frames) => Host.Run(frames);

    protected static T Find<T>() where T : UnityEngine.Object => (T)UnityEngine.Object.FindObjectsOfType(typeof(T)).FirstOrDefault();

    /// <summary>Clicks a point (top-left origin) and runs the frame that reads it.</summary>
    protected static void Click(float x, float y) { Engine.Click(x, y); Run(1); }

    /// <summary>Loads "Submarine" after the menu's first run has created the profile.</summary>
    protected static void Submarine(int density = 3, int difficulty = 3)
    {
        Run(1);
        PlayerPrefs.SetInt("level_density", density);
        PlayerPrefs.SetInt("level_difficulty", difficulty);
        Engine.LoadLevel("Submarine");
    }
}
