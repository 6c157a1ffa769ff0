// Stand-in for Unity's engine (UnityEngine): PlayerPrefs kept in a file, Application, SystemInfo
// and WWW over .NET's HttpClient (honouring http_proxy) and file://.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Text.Json;
using System.Threading.Tasks;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static Dictionary<string, JsonElement> prefs;
        static string loadedFrom;
        static string File => Path.Combine(Application.persistentDataPath, "playerprefs.json");

        static Dictionary<string, JsonElement> Prefs()
        {
            if (loadedFrom != File)
            {
                loadedFrom = File;
                prefs = System.IO.File.Exists(File)
                    ? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(System.IO.File.ReadAllText(File))
                    : new Dictionary<string, JsonElement>();
            }
            return prefs;
        }

        static void Set(string key, object value)
        {
            Prefs()[key] = JsonSerializer.SerializeToElement(value);
            Directory.CreateDirectory(Application.persistentDataPath);
            System.IO.File.WriteAllText(File, JsonSerializer.Serialize(prefs));
        }

        static JsonElement? Get(string key, JsonValueKind kind) =>
            Prefs().TryGetValue(key, out var e) && (e.ValueKind == kind) ? e : null;

        public static bool HasKey(string key) => Prefs().ContainsKey(key);
        public static void SetInt(string key, int value) => Set(key, new { i = value });
        public static void SetFloat(string key, float value) => Set(key, new { f = value });
        public static void SetString(string key, string value) => Set(key, value);
        public static int GetInt(string key) => Get(key, JsonValueKind.Object) is JsonElement e && e.TryGetProperty("i", out var v) ? v.GetInt32() : 0;
        public static float GetFloat(string key) => Get(key, JsonValueKind.Object) is JsonElement e && e.TryGetProperty("f", out var v) ? v.GetSingle() : 0;
        public static string GetString(string key) => Get(key, JsonValueKind.String)?.GetString() ?? "";
        /// <summary>For the host: every key with its value.</summary>
        public static IEnumerable<KeyValuePair<string, JsonElement>> All => Prefs();
    }

    public enum SystemLanguage { English }

    public static class Application
    {
        static string dataFolder;
        public static int targetFrameRate;
        /// <summary>
        /// Always English in this stub, unlike Unity, which reports the operating system's
        /// language.
        /// </summary>
        public static SystemLanguage systemLanguage => SystemLanguage.English;
        /// <summary>Set by the host (each test its own folder); both paths lie there.</summary>
        public static string persistentDataPath
        {
            get => dataFolder ??= Environment.GetEnvironmentVariable("GAME_DATA") ?? Path.Combine(Path.GetTempPath(), "submarine-data");
            set { dataFolder = value; Directory.CreateDirectory(value); }
        }
        /// <summary>
        /// The same folder as persistentDataPath in this stub, unlike Unity, where the two paths
        /// differ.
        /// </summary>
        public static string dataPath => persistentDataPath;
        public static void LoadLevel(string name) => Engine.RequestLevel(name);
        public static void Quit() => Engine.QuitRequested = true;
    }

    public static class SystemInfo
    {
        public static int systemMemorySize => (int)(GC.GetGCMemoryInfo().TotalAvailableMemoryBytes / (1024 * 1024));
        public static int processorCount => Environment.ProcessorCount;
        public static string processorType => System.Runtime.InteropServices.RuntimeInformation.ProcessArchitecture.ToString();
        public static string deviceModel => Environment.MachineName;
        /// <summary>
        /// Fixed values in this stub, unlike Unity, which reports the real graphics device.
        /// </summary>
        public static int graphicsMemorySize => 0;
        public static string graphicsDeviceName => "none";
        public static string graphicsDeviceVendor => "none";
        public static int graphicsShaderLevel => 0;
        public static int maxTextureSize => 4096;
    }

    public class WWW
    {
        readonly string url;
        readonly Task<byte[]> request;
        string failure;

        public WWW(string url)
        {
            this.url = url;
            request = Fetch();
        }

        async Task<byte[]> Fetch()
        {
            try
            {
                if (url.StartsWith("file://")) return await System.IO.File.ReadAllBytesAsync(url.Substring(7));
                var proxy = Environment.GetEnvironmentVariable("http_proxy");
                using var client = new HttpClient(new HttpClientHandler { UseProxy = proxy != null, Proxy = proxy == null ? null : new WebProxy(proxy) })
                    { Timeout = TimeSpan.FromSeconds(10) };
                using var response = await client.GetAsync(url);
                if (!response.IsSuccessStatusCode) failure = (int)response.StatusCode + " " + response.ReasonPhrase;
                return await response.Content.ReadAsByteArrayAsync();
            }
            catch (Exception e) { failure = e.Message; return new byte[0]; }
        }

        public bool isDone => request.IsCompleted;
        /// <summary>
        /// Jumps straight from 0 to 1 on completion, unlike Unity, which reports the fraction
        /// downloaded so far.
        /// </summary>
        public float progress => isDone ? 1 : 0;
        public string error => isDone ? failure : null;
        public byte[] bytes => isDone ? request.Result : new byte[0];
        public int bytesDownloaded => bytes.Length;
        public string text => System.Text.Encoding.UTF8.GetString(bytes);

        public Texture2D texture
        {
            get
            {
                try
                {
                    var image = StbImageSharp.ImageResult.FromMemory(bytes, StbImageSharp.ColorComponents.RedGreenBlueAlpha);
                    return new Texture2D(image.Width, image.Height) { name = url, rgba = image.Data };
                }
                catch (Exception) { return new Texture2D(8, 8) { name = url }; }
            }
        }

        /// <summary>
        /// Both flags are ignored in this stub, unlike Unity, which uses them to choose 3D playback
        /// and streaming.
        /// </summary>
        public AudioClip GetAudioClip(bool threeD, bool stream) => error == null && bytes.Length > 0 ? new AudioClip(url) : null;

        public static string EscapeURL(string s) => WebUtility.UrlEncode(s);
    }
}
