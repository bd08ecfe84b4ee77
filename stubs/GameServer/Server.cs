// Stands in for the game's PHP server (game-server.example, api.game.example, powers-server.example,
// scores.example, time.example): one small HTTP server on 127.0.0.1 with the data in memory.
// It checks no hash (the real server's secret is not in the repository).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

namespace GameServer
{
    public class Player
    {
        public string Id;
        public string Name;          // null until addplayer2.php
        public bool HasPowers;       // the coins and power-ups row exists (addpowers.php)
        public int Coins, Green, Blue, Red, Hint1, Hint2, Hint3;
        public Dictionary<int, float> Scores = new Dictionary<int, float>(); // level -> best (shortest) length

        public int Progress => Scores.Count == 0 ? 0 : Scores.Keys.Max();
    }

    public class Server : IDisposable
    {
        public const int Levels = 45;
        /// <summary>Local time, as DateTime.Now; gettime.php answers it in UTC.</summary>
        public Func<DateTime> Clock = () => DateTime.Now;
        public Dictionary<string, Player> Players { get; } = new Dictionary<string, Player>();
        /// <summary>Path and query of every request; a POST's form body is added as query fields.</summary>
        public List<string> Requests { get; } = new List<string>();
        public string Url { get; private set; }

        TcpListener listener;

        public void Start()
        {
            listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            Url = "http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port + "/";
            Task.Run(AcceptLoop);
        }

        public void Dispose()
        {
            try { listener?.Stop(); } catch { }
        }

        async Task AcceptLoop()
        {
            while (true)
            {
                TcpClient client;
                try { client = await listener.AcceptTcpClientAsync(); }
                catch { return; }
                _ = Task.Run(() => Serve(client));
            }
        }

        void Serve(TcpClient client)
        {
            using (client)
            using (NetworkStream stream = client.GetStream())
            {
                try
                {
                    string head = ReadHead(stream);
                    string[] lines = head.Split("\r\n");
                    string[] first = lines[0].Split(' ');
                    int length = 0;
                    foreach (string l in lines.Skip(1))
                        if (l.StartsWith("Content-Length:", StringComparison.OrdinalIgnoreCase))
                            length = int.Parse(l.Substring(15).Trim());
                    byte[] body = new byte[length];
                    for (int got = 0; got < length;)
                    {
                        int n = stream.Read(body, got, length - got);
                        if (n <= 0) break;
                        got += n;
                    }
                    string target = first[1];
                    int q = target.IndexOf('?');
                    string path = q < 0 ? target : target.Substring(0, q);
                    string query = q < 0 ? "" : target.Substring(q + 1);
                    string form = Encoding.UTF8.GetString(body);
                    string all = query.Length > 0 && form.Length > 0 ? query + "&" + form : query + form;
                    lock (Requests) Requests.Add(all.Length > 0 ? path + "?" + all : path);

                    string reply;
                    int status = 200;
                    try
                    {
                        lock (Players) reply = Answer(path, Fields(all));
                        if (reply == null) { status = 404; reply = "Not Found"; }
                    }
                    catch (Exception e) { status = 500; reply = e.Message; }
                    byte[] bytes = Encoding.UTF8.GetBytes(reply);
                    string header = "HTTP/1.1 " + status + (status == 200 ? " OK" : status == 404 ? " Not Found" : " Internal Server Error") +
                        "\r\nContent-Type: text/html; charset=UTF-8\r\nContent-Length: " + bytes.Length +
                        "\r\nConnection: close\r\n\r\n";
                    stream.Write(Encoding.ASCII.GetBytes(header));
                    stream.Write(bytes);
                }
                catch (IOException) { }
            }
        }

        static string ReadHead(Stream stream)
        {
            var buf = new List<byte>();
            while (buf.Count < 4 || !(buf[^4] == '\r' && buf[^3] == '\n' && buf[^2] == '\r' && buf[^1] == '\n'))
            {
                int b = stream.ReadByte();
                if (b < 0) throw new IOException("closed");
                buf.Add((byte)b);
            }
            return Encoding.ASCII.GetString(buf.ToArray(), 0, buf.Count - 4);
        }

        static Dictionary<string, string> Fields(string s)
        {
            var d = new Dictionary<string, string>();
            foreach (string pair in s.Split('&', StringSplitOptions.RemoveEmptyEntries))
            {
                int e = pair.IndexOf('=');
                string k = WebUtility.UrlDecode(e < 0 ? pair : pair.Substring(0, e));
                d[k] = e < 0 ? "" : WebUtility.UrlDecode(pair.Substring(e + 1));
            }
            return d;
        }

        Player Get(string id, bool create)
        {
            if (id == null) return null;
            if (!Players.TryGetValue(id, out Player p) && create)
                Players[id] = p = new Player { Id = id };
            return p;
        }

        static int Int(Dictionary<string, string> f, string key) =>
            int.Parse(f.TryGetValue(key, out string v) ? v : "0", CultureInfo.InvariantCulture);

        static int Level(string s) => int.Parse(s.TrimStart('L', 'l'), CultureInfo.InvariantCulture);

        static string F(float x) => x.ToString(CultureInfo.InvariantCulture);

        string Row(Player p)
        {
            var fields = new List<string> { p.Id, p.Name, p.Progress.ToString(CultureInfo.InvariantCulture) };
            for (int level = 1; level <= Levels; level++)
                fields.Add(p.Scores.TryGetValue(level, out float s) ? F(s) : "0");
            return string.Join(":", fields);
        }

        string Answer(string path, Dictionary<string, string> f)
        {
            f.TryGetValue("id", out string id);
            f.TryGetValue("playerID", out string playerID);
            Player p;
            switch (path)
            {
                case "/gettime.php":
                    return Clock().ToUniversalTime().ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
                case "/addplayer2.php":
                    p = Get(id, true);
                    if (p != null && f.TryGetValue("name", out string name)) p.Name = name;
                    return "";
                case "/addpowers.php":
                    p = Get(id, true);
                    if (p != null) p.HasPowers = true; // a new row starts at zero coins and power-ups; an existing row is kept
                    return "";
                case "/getpowers.php":
                    p = Get(playerID, false);
                    if (p == null || !p.HasPowers) return "";
                    return string.Join(":", p.Id, p.Coins, p.Green, p.Blue, p.Red, p.Hint1, p.Hint2, p.Hint3);
                case "/editpowers.php":
                    p = Get(id, false);
                    if (p != null && p.HasPowers)
                    {
                        p.Coins = Int(f, "coins"); p.Green = Int(f, "gglove"); p.Blue = Int(f, "bglove"); p.Red = Int(f, "rglove");
                        p.Hint1 = Int(f, "hone"); p.Hint2 = Int(f, "htwo"); p.Hint3 = Int(f, "hthree");
                    }
                    return "";
                case "/addscore.php":
                    p = Get(playerID, true);
                    if (p == null || !f.ContainsKey("levelnumber") || !f.ContainsKey("score")) return "";
                    int lv = Level(f["levelnumber"]);
                    float score = float.Parse(f["score"].Replace(',', '.'), CultureInfo.InvariantCulture);
                    if (score > 0 && (!p.Scores.TryGetValue(lv, out float old) || old <= 0 || score < old))
                        p.Scores[lv] = score;
                    return "OK";
                case "/gettopthree2.php":
                    int level = Level(f["levelnumber"]);
                    int count = f.ContainsKey("numberof") ? Int(f, "numberof") : 3;
                    return string.Join(";", Players.Values
                        .Where(x => x.Scores.ContainsKey(level))
                        .OrderBy(x => x.Scores[level])
                        .Take(count)
                        .Select(x => x.Id + ":" + x.Name + ":" + F(x.Scores[level])));
                case "/getplayerscores.php":
                    p = Get(playerID, false);
                    return p == null || p.Name == null ? "" : Row(p);
                case "/getfriendscores.php":
                    f.TryGetValue("ids", out string ids);
                    return string.Join(";", (ids ?? "").Split(':', StringSplitOptions.RemoveEmptyEntries)
                        .Select(i => Get(i, false)).Where(x => x != null && x.Name != null).Select(Row));
            }
            return null;
        }
    }
}
