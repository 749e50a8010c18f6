// Stand-in for the game's server, bound to 127.0.0.1 only. Over HTTP it answers the requests the
// game's scripts make (table options, table creation, match history, replay) from a JSON data
// file; a TCP port prints each message line it receives. It is not the real server: it keeps
// its data in memory and checks no signature.
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json.Nodes;
using System.Web;

public class GameServer
{
    readonly JsonObject data;
    readonly HttpListener http = new HttpListener();
    readonly TcpListener tcp;
    readonly Random random = new Random();

    public int HttpPort { get; }
    public int TcpPort => ((IPEndPoint)tcp.LocalEndpoint).Port;

    /// <summary>Each request's path and form, and each line the TCP port received.</summary>
    public readonly List<string> Requests = new List<string>();
    public readonly List<string> Messages = new List<string>();

    /// <summary>Ports of 0 take free ones.</summary>
    public GameServer(string json, int httpPort = 0, int tcpPort = 0)
    {
        data = JsonNode.Parse(json).AsObject();
        if (httpPort == 0)
        {
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            httpPort = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
        }
        HttpPort = httpPort;
        http.Prefixes.Add("http://127.0.0.1:" + httpPort + "/");
        tcp = new TcpListener(IPAddress.Loopback, tcpPort);
    }

    public void Start()
    {
        http.Start();
        tcp.Start();
        Task.Run(ServeHttp);
        Task.Run(ServeTcp);
    }

    public void Stop()
    {
        http.Stop();
        tcp.Stop();
    }

    async Task ServeHttp()
    {
        while (http.IsListening)
        {
            HttpListenerContext context;
            try
            {
                context = await http.GetContextAsync();
            }
            catch (Exception)
            {
                return;
            }
            string answer;
            lock (data)
                answer = Answer(context.Request).ToJsonString();
            byte[] body = Encoding.UTF8.GetBytes(answer);
            context.Response.ContentType = "application/json; charset=utf-8";
            context.Response.OutputStream.Write(body);
            context.Response.Close();
        }
    }

    JsonNode Answer(HttpListenerRequest request)
    {
        var query = request.QueryString;
        var form = HttpUtility.ParseQueryString(new StreamReader(request.InputStream).ReadToEnd());
        Requests.Add(request.Url.AbsolutePath + " " + HttpUtility.UrlDecode(form.ToString()));
        Console.WriteLine(request.HttpMethod + " " + Requests[Requests.Count - 1]);
        switch (request.Url.AbsolutePath)
        {
            case "/api/games/getConfigs":
                return new JsonObject { ["result"] = 200, ["record"] = data["config"].DeepClone() };
            case "/api/games/createTable":
                return CreateTable(form["username"], form["arguments"]);
            case "/Poker/Niuniu/getYDNCombatDetail":
                return Found(data["tables"][query["offlinekey"]]);
            case "/Poker/Niuniu/getYDNRoundDetail":
                return Found(data["rounds"][query["round"]]);
            case "/Poker/Game/getGamePlayData":
                return new JsonObject { ["result"] = data["rounds"][form["round"]] != null ? 200 : 404 };
            default:
                return new JsonObject { ["result"] = 404 };
        }
    }

    static JsonNode Found(JsonNode records)
    {
        return records == null ? new JsonObject { ["result"] = 404 } : new JsonObject { ["result"] = 200, ["data"] = records.DeepClone() };
    }

    /// <summary>The sixth '#' field of the arguments is the diamond cost.</summary>
    JsonNode CreateTable(string username, string arguments)
    {
        Console.WriteLine("createTable username=" + username + " arguments=" + arguments);
        int cost = int.Parse(arguments.Split('#')[5]);
        int diamonds = (int?)data["diamonds"][username] ?? 0;
        if (diamonds < cost)
            return new JsonObject { ["result"] = "90001" };
        data["diamonds"][username] = diamonds - cost;
        string key;
        do
            key = random.Next(100000, 1000000).ToString();
        while (data["tables"][key] != null);
        data["tables"][key] = new JsonArray();
        Console.WriteLine("createTable key=" + key);
        return new JsonObject { ["result"] = 200, ["record"] = key };
    }

    async Task ServeTcp()
    {
        while (true)
        {
            TcpClient client;
            try
            {
                client = await tcp.AcceptTcpClientAsync();
            }
            catch (Exception)
            {
                return;
            }
            _ = Task.Run(async () =>
            {
                using (client)
                using (var reader = new StreamReader(client.GetStream()))
                {
                    string line;
                    while ((line = await reader.ReadLineAsync()) != null)
                    {
                        Console.WriteLine("message: " + line);
                        lock (Messages)
                            Messages.Add(line);
                    }
                }
            });
        }
    }
}
