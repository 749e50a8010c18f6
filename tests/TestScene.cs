using System.Net;
using System.Text;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Sets the game up as the example does: config read, settings pointed at a server started in
/// process on free ports, the local user 1001 logged in, the options cache empty.
/// </summary>
public sealed class TestScene : IDisposable
{
    public readonly GameServer Server;
    readonly HttpListener responder;

    public TestScene(string serverData, params string[] layouts)
    {
        GameConfig.InitGameConfig();
        foreach (var field in typeof(GameSDK).GetFields())
            field.SetValue(null, null);
        MessageLogic.MyGameInfo.userid = 1001;
        Server = new GameServer(serverData);
        Server.Start();
        Scene.PointAt("127.0.0.1", Server.HttpPort, Server.TcpPort);
        Scene.Load(layouts);
    }

    /// <summary>A responder of the test's own on the server's address: createTable answers the given code and a table key, after the given delay.</summary>
    public TestScene(string config, string createResult, string[] layouts, int createDelay = 0) : this("{}", layouts)
    {
        Server.Stop();
        responder = new HttpListener();
        responder.Prefixes.Add("http://127.0.0.1:" + Server.HttpPort + "/");
        responder.Start();
        Task.Run(async () =>
        {
            while (responder.IsListening)
            {
                var context = await responder.GetContextAsync();
                bool configs = context.Request.Url.AbsolutePath.EndsWith("getConfigs");
                string body = configs ? "{\"result\":200,\"record\":[" + config + "]}" : "{\"result\":\"" + createResult + "\",\"record\":\"100003\"}";
                if (!configs)
                    await Task.Delay(createDelay);
                context.Response.OutputStream.Write(Encoding.UTF8.GetBytes(body));
                context.Response.Close();
            }
        });
    }

    public static T Get<T>(string path) where T : class => Scene.Find(path).GetComponent<T>();

    public static string Text(string path) => Get<UILabel>(path).text;

    public static bool Active(string path) => Scene.Find(path).gameObject.activeInHierarchy;

    public void Dispose()
    {
        Server.Stop();
        responder?.Close();
    }
}
