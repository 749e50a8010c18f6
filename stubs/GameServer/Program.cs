// The game server stand-in's command line: [httpPort] [tcpPort] [dataFile]; by default 8080, 8081
// and data.json beside the program.
GameServer server = new GameServer(
    File.ReadAllText(args.Length > 2 ? args[2] : Path.Combine(AppContext.BaseDirectory, "data.json")),
    args.Length > 0 ? int.Parse(args[0]) : 8080,
    args.Length > 1 ? int.Parse(args[1]) : 8081);
server.Start();
Console.WriteLine("game server stand-in: http://127.0.0.1:" + server.HttpPort + "/ and message port " + server.TcpPort);
Thread.Sleep(Timeout.Infinite);
