// Online jobs against the game server stand-in, started here on a free port and reached through
// http_proxy as a user would point the game at it.
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;
using Xunit;

public class OnlineTests : GameTest
{
    /// <summary>
    /// The server process is started in the constructor and killed in Dispose. Because it is per
    /// test instance, its files and the prefs it drives belong to one test.
    /// </summary>
    readonly Process server;
    readonly string www;

    public OnlineTests()
    {
        // The shipped www tree is copied into this test's data folder, so whatever the server
        // writes lands in the folder the Lines helper reads.
        www = Path.Combine(data, "www");
        var shipped = Path.Combine(Repo, "stubs", "GameServer", "www");
        foreach (var file in Directory.GetFiles(shipped, "*", SearchOption.AllDirectories))
        {
            var copy = Path.Combine(www, Path.GetRelativePath(shipped, file));
            Directory.CreateDirectory(Path.GetDirectoryName(copy));
            File.Copy(file, copy);
        }
        // Binding to port 0 lets the OS pick a free port. The listener is stopped so the server
        // can bind that port itself.
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        int port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        server = Process.Start(new ProcessStartInfo("dotnet", $"{Path.Combine(AppContext.BaseDirectory, "GameServer.dll")} {port} {www}") { RedirectStandardOutput = true });
        // Reading one output line waits until the server has printed something before the game is
        // pointed at it.
        server.StandardOutput.ReadLine();
        Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:" + port);
        // The game is restarted after http_proxy is set, so its start-up requests go through the
        // server.
        Host.Start(data, 7);
    }

    public override void Dispose()
    {
        // The first test may have killed the server already, so Kill runs only on a live process.
        if (!server.HasExited) server.Kill();
        base.Dispose();
    }

    static string Repo => Path.GetFullPath(Path.Combine(AppContext.BaseDirectory, "../../../.."));

    static void RunUntil(Func<bool> done)
    {
        // The loop makes up to 3000 single frames with a 2 ms sleep each, which gives the server
        // time to answer between frames. The final assert fails the test if the condition never
        // came true.
        for (int i = 0; i < 3000 && !done(); i++) { Run(1); Thread.Sleep(2); }
        Assert.True(done());
    }

    /// <summary>
    /// A missing folder yields an empty string rather than an exception, so conditions can poll
    /// before the server has written anything.
    /// </summary>
    string Lines(string folder) => string.Join("\n", Directory.Exists(Path.Combine(www, "android/gameassets", folder))
        ? Directory.GetFiles(Path.Combine(www, "android/gameassets", folder)).Select(File.ReadAllText) : new string[0]);

    [Fact]
    public void FirstStartStoresTheSettings_AServerDownClearsTheFlag()
    {
        RunUntil(() => PlayerPrefs.GetInt("177") == 1);
        // Pref 177 is the flag set to 1 once the settings arrived.
        Assert.Equal(new[] { "0", "1", "1" }, new[] { "settings_0", "settings_1", "settings_2" }.Select(PlayerPrefs.GetString));

        server.Kill();
        server.WaitForExit();
        // With the server dead, a restart must clear flag 177 back to 0.
        Host.Start(data, 7);
        RunUntil(() => PlayerPrefs.GetInt("177") == 0);
    }

    [Fact]
    public void RegistrationDeviceReportAndLevelStatisticsArriveAsLines()
    {
        RunUntil(() => PlayerPrefs.GetInt("177") == 1 && Lines("users") != "" && Lines("unique") != "");
        var id = PlayerPrefs.GetString("user_ID");
        Assert.StartsWith(id + " [", Lines("users"));
        Assert.Contains("core]", Lines("unique"));

        Engine.LoadLevel("Submarine");
        // The level's statistics line is found by the user id followed by "_".
        RunUntil(() => Lines("stat").Contains(id + "_"));
    }

    [Fact]
    public void LevelShowsTheOnlineMessageAtItsTime()
    {
        RunUntil(() => PlayerPrefs.GetInt("177") == 1);
        Engine.LoadLevel("Submarine");
        RunUntil(() => NodeSystem.InfoBox_Header == "Online message");
        // The message appears when the level timer reads 00:10, and its text is drawn on the next
        // frame.
        Assert.Equal("00:10", NodeSystem.TimerText);
        Run(1);
        Assert.Contains(GUI.Calls, c => c.kind == "Label" && c.content == "Ten seconds into the level.");
    }
}
