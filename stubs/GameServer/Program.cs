// Stand-in for the game's web server: a tiny HTTP/1.1 server (also usable as an http_proxy) serving www/.
using System.Net;
using System.Net.Sockets;
using System.Text;

static class GameServer
{
    static string root;
    static readonly object writeLock = new object();

    static async Task Main(string[] args)
    {
        int port = 0;
        if (args.Length < 1 || !int.TryParse(args[0], out port))
        {
            Console.Error.WriteLine("usage: GameServer PORT [ROOT]");
            Environment.ExitCode = 2;
            return;
        }
        root = Path.GetFullPath(args.Length > 1 ? args[1] : FindDefaultRoot());
        var listener = new TcpListener(IPAddress.Loopback, port);
        listener.Start();
        Console.WriteLine($"GameServer listening on 127.0.0.1:{port} (root {root})");
        Console.Out.Flush();
        while (true)
        {
            TcpClient client = await listener.AcceptTcpClientAsync();
            _ = Task.Run(() => Handle(client));
        }
    }

    // The www folder next to GameServer.csproj, found by walking up from the build output.
    static string FindDefaultRoot()
    {
        for (var dir = new DirectoryInfo(AppContext.BaseDirectory); dir != null; dir = dir.Parent)
            if (File.Exists(Path.Combine(dir.FullName, "GameServer.csproj")))
                return Path.Combine(dir.FullName, "www");
        return Path.Combine(AppContext.BaseDirectory, "www");
    }

    static async Task Handle(TcpClient client)
    {
        using (client)
        {
            try
            {
                NetworkStream stream = client.GetStream();
                var reader = new StreamReader(stream, Encoding.ASCII);
                string requestLine = await reader.ReadLineAsync();
                if (string.IsNullOrEmpty(requestLine)) return;
                string line;
                while (!string.IsNullOrEmpty(line = await reader.ReadLineAsync())) { } // headers ignored
                string[] parts = requestLine.Split(' ');
                if (parts.Length < 2) { await Reply(stream, 400, "text/plain", Encoding.ASCII.GetBytes("bad request"), false); return; }
                var (status, type, body) = Respond(parts[1]);
                await Reply(stream, status, type, body, parts[0] == "HEAD");
            }
            catch (Exception e) { Console.Error.WriteLine("GameServer: " + e.Message); }
        }
    }

    static (int, string, byte[]) Respond(string target)
    {
        // Absolute form (proxy request): drop "scheme://host"; the host is ignored.
        int scheme = target.IndexOf("://", StringComparison.Ordinal);
        if (scheme >= 0)
        {
            int slash = target.IndexOf('/', scheme + 3);
            target = slash >= 0 ? target.Substring(slash) : "/";
        }
        int q = target.IndexOf('?');
        string query = q >= 0 ? target.Substring(q + 1) : "";
        string path = Uri.UnescapeDataString(q >= 0 ? target.Substring(0, q) : target);
        if (path.Split('/').Contains("..")) return Text(400, "bad path");
        string full = Path.GetFullPath(Path.Combine(root, path.TrimStart('/')));
        if (path.EndsWith("/write.php")) return Write(Path.GetDirectoryName(full), query);
        if (!File.Exists(full)) return Text(404, "not found");
        return (200, ContentType(full), File.ReadAllBytes(full));
    }

    // write.php?&s1=FILE&s2=LINE appends LINE and "\n" to FILE in the write.php folder.
    static (int, string, byte[]) Write(string folder, string query)
    {
        string file = null, text = null;
        foreach (string pair in query.Split('&', StringSplitOptions.RemoveEmptyEntries))
        {
            int eq = pair.IndexOf('=');
            if (eq < 0) continue;
            string value = Uri.UnescapeDataString(pair.Substring(eq + 1).Replace('+', ' '));
            if (pair.StartsWith("s1=")) file = value;
            else if (pair.StartsWith("s2=")) text = value;
        }
        if (string.IsNullOrEmpty(file) || file.Contains('/') || file.Contains('\\') || file.Contains("..") || text == null)
            return Text(400, "bad request");
        lock (writeLock)
        {
            Directory.CreateDirectory(folder);
            File.AppendAllText(Path.Combine(folder, file), text + "\n");
        }
        return Text(200, "ok");
    }

    static (int, string, byte[]) Text(int status, string body) =>
        (status, "text/plain", Encoding.UTF8.GetBytes(body));

    static string ContentType(string file) => Path.GetExtension(file).ToLowerInvariant() switch
    {
        ".xml" => "text/xml",
        ".jpg" or ".jpeg" => "image/jpeg",
        ".png" => "image/png",
        ".mp3" => "audio/mpeg",
        _ => "application/octet-stream",
    };

    static async Task Reply(Stream stream, int status, string type, byte[] body, bool headOnly)
    {
        string reason = status switch { 200 => "OK", 400 => "Bad Request", 404 => "Not Found", _ => "Error" };
        string head = $"HTTP/1.1 {status} {reason}\r\nContent-Type: {type}\r\nContent-Length: {body.Length}\r\nConnection: close\r\n\r\n";
        await stream.WriteAsync(Encoding.ASCII.GetBytes(head));
        if (!headOnly) await stream.WriteAsync(body);
        await stream.FlushAsync();
    }
}
