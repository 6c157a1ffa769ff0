// The start: loads "MainMenu" and does the host's part, one typed command a line:
// run N, click X Y, key NAME, gui, find TAG, move NAME X Y Z, prefs, quit.
using System;
using System.Linq;
using System.Text.Json;
using UnityEngine;

public static class Host
{
    /// <summary>Fixed frame step and screen; the data folder comes from GAME_DATA or the default.</summary>
    public static void Start(string dataFolder = null, int seed = 1)
    {
        if (dataFolder != null) Application.persistentDataPath = dataFolder;
        Engine.QuitRequested = false;
        Time.deltaTime = 0.02f;
        Screen.width = 1280;
        Screen.height = 720;
        Engine.Seed(seed);
        Engine.SceneBuilder = Scenes.Build;
        Engine.LoadLevel("MainMenu");
    }

    public static void Run(int frames)
    {
        for (int i = 0; i < frames && !Engine.QuitRequested; i++) Engine.Step();
    }

    /// <summary>Carries out one command and returns what it shows.</summary>
    public static string Command(string line)
    {
        var w = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0) return "";
        switch (w[0])
        {
            case "run": Run(int.Parse(w[1])); return $"scene {Engine.LoadedLevel}, {Time.timeSinceLevelLoad:F2} s";
            case "click": Engine.Click(float.Parse(w[1]), float.Parse(w[2])); return "";
            case "key": Engine.PressKey(Enum.Parse<KeyCode>(w[1])); return "";
            case "gui": return string.Join("\n", GUI.Calls);
            case "find":
                return string.Join("\n", GameObject.FindGameObjectsWithTag(w[1]).Select(g => $"{g.name} {g.transform.position}"));
            case "move":
                var go = GameObject.Find(w[1]);
                if (go == null) return "no object " + w[1];
                go.transform.position = new Vector3(float.Parse(w[2]), float.Parse(w[3]), float.Parse(w[4]));
                return "";
            case "prefs":
                return string.Join("\n", PlayerPrefs.All.OrderBy(p => p.Key)
                    .Select(p => $"{p.Key} = {(p.Value.ValueKind == JsonValueKind.Object ? p.Value.EnumerateObject().First().Value : p.Value)}"));
            case "quit": Engine.QuitRequested = true; return "";
            default: return "commands: run N, click X Y, key NAME, gui, find TAG, move NAME X Y Z, prefs, quit";
        }
    }

    public static void Main()
    {
        Start(seed: (int)DateTime.Now.Ticks);
        Console.WriteLine("Scene MainMenu loaded; data in " + Application.persistentDataPath);
        string line;
        while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
        {
            var shown = Command(line);
            if (shown != "") Console.WriteLine(shown);
        }
    }
}
