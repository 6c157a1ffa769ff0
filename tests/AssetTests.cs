// The asset database and the file and download calls of MainMenu, NodeSystem, simpeldownloader and
// MissionControll, called on the scenes' own objects; URLs are file:// or a host nobody answers.
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Threading;
using UnityEngine;
using Xunit;

public class AssetTests : GameTest
{
    /// <summary>
    /// Calls Run(1) and sleeps 2 ms on each pass, so work running on real threads, such as a WWW
    /// fetch, gets wall-clock time to finish. It stops early once the condition holds and fails the
    /// test if the condition is still false after 1000 passes.
    /// </summary>
    static void RunUntil(Func<bool> done)
    {
        for (int i = 0; i < 1000 && !done(); i++) { Run(1); Thread.Sleep(2); }
        Assert.True(done());
    }

    /// <summary>
    /// The inner coroutine yields on the one started for the routine, so the flag is set only after
    /// that routine has ended. RunUntil then pumps frames until the flag is set.
    /// </summary>
    static void Await(MonoBehaviour owner, IEnumerator routine)
    {
        bool finished = false;
        IEnumerator Then() { yield return owner.StartCoroutine(routine); finished = true; }
        owner.StartCoroutine(Then());
        RunUntil(() => finished);
    }

    string At(string name) => Path.Combine(data, name);
    string Url(string name, string text) { File.WriteAllText(At(name), text); return "file://" + At(name); }

    /// <summary>
    /// The 256 zero bytes are exactly 16 x 4 pixels x 4 RGBA channels, so the image is fully
    /// transparent black.
    /// </summary>
    string Png(string name)   // 16x4 pixels
    {
        using (var file = File.Create(At(name)))
            new StbImageWriteSharp.ImageWriter().WritePng(new byte[256], 16, 4, StbImageWriteSharp.ColorComponents.RedGreenBlueAlpha, file);
        return At(name);
    }

    [Fact]
    public void MenuDatabaseKeepsKeysAndValuesTogetherAndWritesItsFiles()
    {
        var menu = Find<MainMenu>();
        // The second ("a", "4") replaces the first value of "a" but keeps its place before "hull",
        // as the saved lines show.
        foreach (var (key, value) in new[] { ("a", "1"), ("b", "2"), ("hull", "c0001.jpg"), ("a", "4") }) menu.Set(key, value);
        menu.Remove("b");
        // A removed key ("b") and a key never set ("x") both read as an empty string.
        Assert.Equal(new[] { "4", "", "c0001.jpg", "" }, new[] { "a", "b", "hull", "x" }.Select(menu.Get));
        menu.Save("db.txt");
        // The bytes land in c0001.jpg, the value stored for "hull", not in a file called hull.
        menu.SaveDataToFile(new byte[] { 1, 2, 3 }, "hull");   // named by the value stored for the key
        menu.SaveTextToFile("hello", "note.txt");
        menu.WriteFakeassetFile();
        Assert.Equal(new[] { "a=4", "hull=c0001.jpg" }, File.ReadAllLines(At("db.txt")));
        Assert.Equal(new byte[] { 1, 2, 3 }, File.ReadAllBytes(At("c0001.jpg")));
        Assert.Equal(new[] { "hello" }, File.ReadAllLines(At("note.txt")));
        var fake = File.ReadAllLines(At("fake_asset.xml"));
        Assert.Equal(200, fake.Length);
        Assert.Equal(new[] { "c0000.jpg=c0", "c0042.jpg=c42", "c0150.jpg=c150" }, new[] { fake[0], fake[42], fake[150] });
    }

    [Fact]
    public void MenuFpsIsTheFrameRateAndItsStatisticStoresTheMeanOfFourSamplesEvery432Calls()
    {
        Run(1);
        var menu = Find<MainMenu>();
        // The loop makes 431 paired calls, one short of 432, so the stored statistic must still
        // read 40. The 432nd pair below writes the mean, 50.
        for (int i = 0; i < 431; i++) { menu.FPS(); menu.FPSStatistic(); }
        Assert.Equal(50f, menu.fps, 2);
        Assert.Equal(40f, PlayerPrefs.GetFloat("FPSStatistic"));
        menu.FPS(); menu.FPSStatistic();
        Assert.Equal(50f, PlayerPrefs.GetFloat("FPSStatistic"), 2);
    }

    [Fact]
    public void ListAllMaterialLoadsAssetsXmlAndTexturesTheMatchingMaterials_AddTextureToObjectLoadsTheNamedFile()
    {
        Png("hull.png");
        // The expected keys and values show how each line is read. "no separator" and "=Diffuse"
        // add nothing, "sky.png=a=b" splits at the first '=' into sky.png and a=b, and the second
        // hull.png line replaces the value Ship with Diffuse while keeping hull.png first.
        File.WriteAllLines(At("assets.xml"), new[] { "hull.png=Ship", "no separator", "=Diffuse", "sky.png=a=b", "hull.png=Diffuse" });
        Submarine();
        var node = Find<NodeSystem>();
        var ship = GameObject.Find("MainShip").renderer.material;
        var island = new GameObject("Island").AddComponent<Renderer>();
        island.material = new Material("Island");
        node.ListAllMaterial();
        node.Set("sea.png", "Water");
        Assert.Equal(new object[] { "hull.png", "sky.png", "sea.png" }, Enumerable.Range(0, node.keys.length).Select(i => node.keys[i]));
        Assert.Equal(new object[] { "Diffuse", "a=b", "Water" }, Enumerable.Range(0, node.values.length).Select(i => node.values[i]));
        // The texture loads asynchronously, so frames are pumped until the ship's material has
        // one.
        RunUntil(() => ship.mainTexture != null);
        Assert.Equal((16, 4), (ship.mainTexture.width, ship.mainTexture.height));
        // No database value names the material "Island", so its renderer gets no texture.
        Assert.Null(island.material.mainTexture);
        node.tex_name = "other.png";
        // tex_name points elsewhere, which shows that AddTextureToObject loads the file it is
        // given, hull.png, whose width is 16.
        Await(node, node.AddTextureToObject(island.gameObject, "hull.png"));
        Assert.Equal(16, island.material.mainTexture.width);
        // Loading a file that does not exist leaves the database empty and reports the failure in
        // Sysinfo.
        node.Load("missing.xml");
        Assert.Equal(0, node.keys.length);
        Assert.StartsWith("Database.Load failed", node.Sysinfo);
    }

    [Fact]
    public void TextureDownloadIsSavedAsJpgUnderTexName_AFailureReportsTheError()
    {
        Submarine();
        var node = Find<NodeSystem>();
        node.fechingUrl = "file://" + Png("download.png");
        node.tex_name = "MainScreen.jpg";
        Await(node, node.LoadTextureBundleFormWeb());
        var saved = File.ReadAllBytes(At("MainScreen.jpg"));
        // FF D8 is the JPEG start-of-image marker, so the downloaded PNG was re-encoded as JPEG,
        // and decoding it again still gives width 16.
        Assert.Equal(new byte[] { 0xFF, 0xD8 }, saved.Take(2));
        Assert.Equal(16, StbImageSharp.ImageResult.FromMemory(saved).Width);
        // The .example domain is reserved and never resolves, so the fetch fails and Sysinfo
        // carries the error.
        node.fechingUrl = "http://tortezo.example/android/gameassets/MainScreen.jpg";
        Await(node, node.LoadTextureBundleFormWeb());
        Assert.StartsWith("Error: ", node.Sysinfo);
    }

    [Fact]
    public void MusicFromDiskPlaysTheFile_NoFileNoClip()
    {
        Submarine();
        var missions = Find<MissionControll>();
        // mainmusic.mp3 does not exist yet, so the WWW read fails and no clip is made.
        Await(missions, missions.MusicLoadFromDisk());
        Assert.Null(missions.FinalSound);
        // Three bytes are enough, because the stub's GetAudioClip needs only a non-empty reply
        // with no error and names the clip by its URL.
        var url = Url("mainmusic.mp3", "ID3");
        Await(missions, missions.MusicLoadFromDisk());
        Assert.Equal(url, missions.FinalSound.name);
        Assert.Same(missions.FinalSound, missions.audio.played.Last());
    }

    [Fact]
    public void MenuTextIsReadAsPlainText_AReplyWithMarkupLeavesItEmpty_NoBundleReplyNoUpdate()
    {
        var menu = Find<MainMenu>();
        menu.menutext_XML = Url("menutext.xml", "Welcome, captain.");
        Await(menu, menu.ReadMenuText());
        Assert.Equal("Welcome, captain.", menu.Menu_MainText);
        // A reply that starts with markup counts as an error page, so the menu text is cleared
        // rather than showing it.
        menu.menutext_XML = Url("error.html", "<html>404</html>");
        Await(menu, menu.ReadMenuText());
        Assert.Equal("", menu.Menu_MainText);
        Await(menu, menu.BundleVertsionCheck());   // the server is unreachable
        Assert.False(menu.UpdateAvaiable);
        Assert.Equal(0, menu.LatestBundleCodeOnline);
    }

    [Fact]
    public void DownloaderShowsItsProgressThenGoes_AFailureShowsTheError()
    {
        // The scene's downloader starts fetching once its url is set and removes itself when the
        // fetch ends, so Find returns null.
        var url = Find<simpeldownloader>().url = Url("chilstep.mp3", "ID3");
        RunUntil(() => Find<simpeldownloader>() == null);
        Assert.Contains(GUI.Calls, c => c.kind == "Label" && c.content == "Info:Download Progress: 100% ..." + url);
        // The host is restarted on the same data folder. This time the new downloader's fetch
        // fails, and its label shows the error text instead of the progress.
        Host.Start(data, 7);
        var downloader = Find<simpeldownloader>();
        RunUntil(() => Find<simpeldownloader>() == null);
        Assert.NotEmpty(downloader.downloader.error);
        Assert.Contains(GUI.Calls, c => c.kind == "Label" && c.content == "Info:" + downloader.downloader.error);
    }
}
