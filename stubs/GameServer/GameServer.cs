// A plain stand-in for the studio's game server, run on 127.0.0.1 for the game and its tests.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Threading;
using System.Web;

namespace GameServer
{
    public class Server
    {
        // Other games offered by listadv: id and store link.
        static readonly (string Id, string Link)[] Catalogue =
        {
            ("22", "market://details?id=com.example.game22"),
            ("31", "market://details?id=com.example.game31"),
            ("32", ""),
            ("33", "market://details?id=com.example.game33"),
        };

        // Answers are JSON read by the game, never HTML: keep non-ASCII and '+' as they are.
        static readonly JsonSerializerOptions JsonOptions = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

        readonly int adsMode;
        readonly int adsRate;
        readonly object gate = new object();
        readonly Dictionary<string, (string Name, int Best)> rows = new Dictionary<string, (string Name, int Best)>();
        readonly Dictionary<string, int> views = new Dictionary<string, int>();
        HttpListener listener;
        Thread loop;

        public Server(int adsMode, int adsRate)
        {
            this.adsMode = adsMode;
            this.adsRate = adsRate;
        }

        public string Url { get; private set; }

        public void Start()
        {
            for (int attempt = 1; listener == null; attempt++)
            {
                TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                int port = ((IPEndPoint)probe.LocalEndpoint).Port;
                probe.Stop();
                HttpListener candidate = new HttpListener();
                candidate.Prefixes.Add("http://127.0.0.1:" + port + "/");
                try
                {
                    candidate.Start();
                    Url = "http://127.0.0.1:" + port;
                    listener = candidate;
                }
                catch (HttpListenerException) when (attempt < 5)
                {
                    candidate.Close(); // port taken meanwhile: try another
                }
            }
            loop = new Thread(Accept) { IsBackground = true };
            loop.Start();
        }

        public void Stop()
        {
            if (listener != null)
            {
                listener.Close();
                loop.Join();
                listener = null;
            }
        }

        public int Views(string gameId)
        {
            lock (gate)
            {
                return views.GetValueOrDefault(gameId ?? "");
            }
        }

        void Accept()
        {
            HttpListener own = listener;
            while (true)
            {
                HttpListenerContext context;
                try
                {
                    context = own.GetContext();
                }
                catch (Exception)
                {
                    return; // closed by Stop
                }
                ThreadPool.QueueUserWorkItem(_ =>
                {
                    try
                    {
                        Serve(context);
                    }
                    catch (Exception)
                    {
                        context.Response.Abort(); // the client went away, or the call failed
                    }
                });
            }
        }

        void Serve(HttpListenerContext context)
        {
            HttpListenerRequest request = context.Request;
            string raw = request.RawUrl ?? "";
            int mark = raw.IndexOf('?');
            string path = mark < 0 ? raw : raw.Substring(0, mark);
            HttpListenerResponse response = context.Response;
            byte[] body;
            response.ContentType = "application/json";
            if (request.HttpMethod == "GET" && path.StartsWith("/images/", StringComparison.Ordinal) && path.EndsWith(".png", StringComparison.Ordinal))
            {
                bool banner = path.StartsWith("/images/banner", StringComparison.Ordinal);
                body = (banner ? new UnityEngine.Texture2D(400, 200) : new UnityEngine.Texture2D(80, 80)).EncodeToPNG();
                response.ContentType = "image/png";
            }
            else
            {
                string form = mark < 0 ? "" : raw.Substring(mark + 1);
                if (request.HttpMethod == "POST")
                {
                    using StreamReader reader = new StreamReader(request.InputStream, Encoding.UTF8);
                    form = reader.ReadToEnd();
                }
                string text = Answer(request.HttpMethod, path, HttpUtility.ParseQueryString(form, Encoding.UTF8));
                response.StatusCode = text == null ? 404 : 200;
                body = Encoding.UTF8.GetBytes(text ?? Done(false));
            }
            response.ContentLength64 = body.Length;
            response.OutputStream.Write(body, 0, body.Length);
            response.Close();
        }

        // The JSON answer to one call, or null when there is no such call.
        string Answer(string method, string path, NameValueCollection args)
        {
            string call = method + " " + path;
            string device = args["deviceid"];
            switch (call)
            {
                case "GET /api/services/mediation":
                    return Json(new { @return = true, mode = adsMode });
                case "GET /api/services/mediaion":
                    return Json(new { @return = true, rate = adsRate });
                case "POST /api/services/listadv":
                    // Without a usable limit: all of them.
                    bool limited = int.TryParse(args["limit"], NumberStyles.Integer, CultureInfo.InvariantCulture, out int limit) && limit >= 0;
                    var games = Catalogue.Where(game => game.Id != args["modeid"]).Take(limited ? limit : Catalogue.Length).Select(game => new
                    {
                        id = game.Id,
                        iconadv = Url + "/images/icon" + game.Id + ".png",
                        imageadv = Url + "/images/banner" + game.Id + ".png",
                        linkandroid = game.Link
                    });
                    return Json(new { @return = true, data = games.ToList() });
            }
            lock (gate)
            {
                (string Name, int Best) mine = default;
                bool known = device != null && rows.TryGetValue(device, out mine);
                switch (call)
                {
                    case "POST /api/services/logadv":
                        string viewed = args["modeid"];
                        if (string.IsNullOrEmpty(viewed))
                        {
                            return Done(false);
                        }
                        views[viewed] = views.GetValueOrDefault(viewed) + 1;
                        return Done(true);
                    case "GET /api/services/userscore":
                        string scoreText = args["score"] ?? "";
                        string hash = Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(scoreText))).ToLowerInvariant();
                        if (device == null || args["hash"] != hash
                            || !int.TryParse(scoreText, NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out int score))
                        {
                            return Done(false);
                        }
                        rows[device] = (args["name"] ?? "", known ? Math.Max(mine.Best, score) : score);
                        return Done(true);
                    case "GET /api/services/topscore":
                        // Long names travel as Base64 of "player_" + name; the client drops the prefix after decoding.
                        var data = rows.OrderByDescending(row => row.Value.Best).ThenBy(row => row.Key, StringComparer.Ordinal).Select(row => new
                        {
                            name = row.Value.Name.Length < 15 ? row.Value.Name : Convert.ToBase64String(Encoding.UTF8.GetBytes("player_" + row.Value.Name)),
                            score = row.Value.Best,
                            me = row.Key == device
                        });
                        // The client drops the first and the second-to-last character before parsing.
                        return "[" + Json(new { @return = true, data = data.ToList() }) + "]\n";
                    case "GET /api/services/getrank":
                        return known ? Json(new { @return = true, rank = 1 + rows.Values.Count(row => row.Best > mine.Best) }) : Done(false);
                    case "GET /api/services/changename":
                        if (!known || args["name"] == null)
                        {
                            return Done(false);
                        }
                        rows[device] = (args["name"], mine.Best);
                        return Done(true);
                }
            }
            return null;
        }

        static string Done(bool ok)
        {
            return Json(new { @return = ok });
        }

        static string Json(object value)
        {
            return JsonSerializer.Serialize(value, JsonOptions);
        }
    }
}
