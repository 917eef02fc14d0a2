// Stands in for the studio's cross-promotion server that RoosterAdManager calls: its four routes on 127.0.0.1, its games read from rooster.json.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Web;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

public class RoosterServer
{
    private readonly HttpListener listener = new HttpListener();
    private readonly JArray games;

    // One entry per /addLogs/ request: its query or form fields.
    public readonly List<Dictionary<string, string>> logs = new List<Dictionary<string, string>>();

    public RoosterServer(int port)
    {
        games = (JArray)JObject.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "rooster.json")))["games"];
        listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        listener.Start();
        new Thread(Serve) { IsBackground = true }.Start();
    }

    void Serve()
    {
        while (true)
        {
            var context = listener.GetContext();
            var request = context.Request;
            var fields = new NameValueCollection(request.QueryString);
            fields.Add(HttpUtility.ParseQueryString(new StreamReader(request.InputStream).ReadToEnd()));
            var body = Encoding.UTF8.GetBytes(Answer(request.Url.AbsolutePath, fields));
            context.Response.OutputStream.Write(body, 0, body.Length);
            context.Response.Close();
        }
    }

    string Answer(string route, NameValueCollection fields)
    {
        var game = games.FirstOrDefault(g => (string)g["id"] == fields["gameId"]);
        switch (route)
        {
            case "/getGameInfo/":
                return Data(game);
            case "/getActiveGame/":
                var config = game == null ? null : game["adConfig"];
                return config == null || config.Type == JTokenType.Null ? "null" : Data(config);
            case "/getAllAds/":
                return Data(new JArray(games.Where(g => g != game)));
            case "/addLogs/":
                lock (logs)
                    logs.Add(fields.AllKeys.ToDictionary(k => k, k => fields[k]));
                return Data(true);
            default:
                return "";
        }
    }

    static string Data(JToken data)
    {
        return new JObject { ["data"] = data }.ToString(Formatting.None);
    }
}
