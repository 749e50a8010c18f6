// Plays Unity's part for the game's scripts: sets the screen, reads the game's config, points it
// at the server stand-in, loads every panel's layout, runs frames and takes commands from standard
// input, one a line:
//   open UICreateDesk|UICreateDesk2|UIFeedback   details <tablekey> <uid>:<name>:<total> ...
//   click <path>   screen   wait <seconds>   quit
// Usage: dotnet run --project example -- [host] [httpPort] [tcpPort] [--user 1001] [--screen 1280x720]
using UnityEngine;

List<string> options = args.ToList();
string Option(string name, string fallback)
{
    int at = options.IndexOf(name);
    if (at < 0)
        return fallback;
    string value = options[at + 1];
    options.RemoveRange(at, 2);
    return value;
}

string[] size = Option("--screen", "1280x720").Split('x');
Screen.width = int.Parse(size[0]);
Screen.height = int.Parse(size[1]);
int user = int.Parse(Option("--user", "1001"));

GameConfig.InitGameConfig();
Scene.PointAt(options.ElementAtOrDefault(0) ?? "127.0.0.1", int.Parse(options.ElementAtOrDefault(1) ?? "8080"), int.Parse(options.ElementAtOrDefault(2) ?? "8081"));
MessageLogic.MyGameInfo.userid = user;
Scene.Load(Scene.Layouts);

string line;
while ((line = Console.ReadLine()) != null)
{
    string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    if (words.Length == 0)
        continue;
    Console.WriteLine("> " + line);
    switch (words[0])
    {
        case "open" when words[1] == "UICreateDesk":
            UICreateDesk.Self.Show();
            break;
        case "open" when words[1] == "UICreateDesk2":
            UICreateDesk2.Self.Show();
            break;
        case "open" when words[1] == "UIFeedback":
            UIFeedback.Self.Show();
            break;
        case "details":
            CombateItemData totals = new CombateItemData();
            for (int i = 2; i < words.Length && i < 8; i++)
            {
                string[] player = words[i].Split(':');
                totals.uids[i - 2] = player[0];
                totals.names[i - 2] = player[1];
                totals.scores[i - 2] = player[2];
            }
            UIDetails details = Scene.Find("UIRecords/UIDetails").GetComponent<UIDetails>();
            details.Init();
            details.LoadDetail(words[1], totals);
            break;
        case "click":
            Transform target = Scene.Find(words[1]);
            if (target == null)
                Console.WriteLine("no object " + words[1]);
            else if (!target.gameObject.activeInHierarchy)
                Console.WriteLine("not shown: " + words[1]);
            else
                Scene.Click(words[1]);
            break;
        case "screen":
            Console.Write(Scene.Screen());
            break;
        case "wait":
            Host.Run(float.Parse(words[1]));
            break;
        case "quit":
            return;
        default:
            Console.WriteLine("unknown command: " + line);
            break;
    }
    Host.RunWhileBusy();
}
