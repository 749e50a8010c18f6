// The host's scene: loads the panels' layouts from Resources/UI, finds objects by path from the
// scene's root, delivers clicks and prints what the screen shows.
using System.Text;
using UnityEngine;

public static class Scene
{
    public static readonly string[] Layouts = { "UIRoot", "Camera", "SoundHelper", "ErrorCode", "UIMsgBox", "UIShop", "UIPatternTip", "UICreateDesk", "UICreateDesk2", "UIRecords", "UIFeedback" };
    static readonly List<GameObject> roots = new List<GameObject>();

    /// <summary>Points the scripts' settings at the server stand-in, after GameConfig.InitGameConfig.</summary>
    public static void PointAt(string host, int httpPort, int tcpPort)
    {
        GameConfig.HTTP_TYPE = "http://";
        GameConfig.URL_HOST = host;
        GameConfig.URL_PORT = httpPort.ToString();
        GameConfig.HTTP_TYPE_PORT = ":" + httpPort;
        GameConfig.LoginIPs = new List<string> { host };
        GameConfig.LoginIPPorts = new List<int> { tcpPort };
    }

    /// <summary>Puts each layout into the scene under its own name, then runs a frame so that their Start runs.</summary>
    public static void Load(params string[] layouts)
    {
        foreach (string layout in layouts)
        {
            GameObject go = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("UI/" + layout));
            go.name = layout;
            roots.Add(go);
        }
        Host.Frame();
    }

    /// <summary>A slash path from the scene's root; a number names a child by its index.</summary>
    public static Transform Find(string path)
    {
        string[] parts = path.Split('/');
        GameObject root = roots.FindLast(r => r.name == parts[0]);
        Transform t = root == null ? null : root.transform;
        foreach (string part in parts.Skip(1))
        {
            if (t == null)
                break;
            t = t.Find(part) ?? (int.TryParse(part, out int i) && i < t.GetChildCount() ? t.GetChild(i) : null);
        }
        return t;
    }

    /// <summary>Clicks the object, then runs frames until no request is pending.</summary>
    public static void Click(string path)
    {
        Find(path).gameObject.SendMessage("OnClick");
        Host.RunWhileBusy();
    }

    public static string Screen()
    {
        StringBuilder text = new StringBuilder();
        List<GameObject> shown = roots.Where(r => r.activeSelf).ToList();
        text.AppendLine("active: " + string.Join(", ", shown.Select(r => r.name)));
        foreach (GameObject root in shown)
            Print(root.transform, root.name, text);
        return text.ToString();
    }

    static void Print(Transform t, string path, StringBuilder text)
    {
        GameObject go = t.gameObject;
        UILabel label = go.GetComponent<UILabel>();
        if (label != null && !string.IsNullOrEmpty(label.text))
            text.AppendLine(path + " label \"" + label.text + "\" " + Hex(label.color));
        UIToggle toggle = go.GetComponent<UIToggle>();
        if (toggle != null)
            text.AppendLine(path + " toggle " + (toggle.value ? "on" : "off"));
        UISprite sprite = go.GetComponent<UISprite>();
        if (sprite != null)
            text.AppendLine(path + " sprite " + sprite.spriteName + " " + sprite.width + "x" + sprite.height);
        Camera camera = go.GetComponent<Camera>();
        if (camera != null)
            text.AppendLine(path + " camera rect " + camera.rect);
        UIRoot root = go.GetComponent<UIRoot>();
        if (root != null)
            text.AppendLine(path + " manualHeight " + root.manualHeight);
        Vector3 s = t.localScale;
        if (s.x != 1 || s.y != 1 || s.z != 1)
            text.AppendLine(path + " scale " + s);
        for (int i = 0; i < t.GetChildCount(); i++)
        {
            Transform child = t.GetChild(i);
            if (child.gameObject.activeSelf)
                Print(child, path + "/" + (child.name.EndsWith("(Clone)") ? i.ToString() : child.name), text);
        }
    }

    static string Hex(Color c)
    {
        return "#" + string.Concat(new[] { c.r, c.g, c.b, c.a }.Select(v => Mathf.RoundToInt(v * 255).ToString("X2")));
    }
}
