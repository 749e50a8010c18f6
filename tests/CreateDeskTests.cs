/*
 * Drives the two create-table dialogs through a test scene backed by a test server: options load
 * when a dialog is shown, clicks change the choices, and pressing create must post an argument
 * string and then join the new table. Other cases cover too few diamonds, refusal codes, a failing
 * options request, options cached by an earlier dialog, banker rules with a gap and a reply that
 * comes too late.
 */
using UnityEngine;
using Xunit;

public class CreateDeskTests
{
    // A default string without the pay-type field: both dialogs fall back to paying alone.
    const string Config = "{\"type\":6,\"args1\":\"1#2#5\",\"args2\":\"10#20\",\"args3\":\"3#6\",\"args4\":\"0#1#2#3\",\"args5\":\"1#2\",\"args6\":\"6#2#10#3#0#0\",\"args7\":\"1#2\",\"args8\":\"1#2\"}";

    static string Data(int diamonds) => "{\"config\":[" + Config + "],\"diamonds\":{\"1001\":" + diamonds + "},\"tables\":{},\"rounds\":{}}";

    /// <summary>
    /// Loaded beside every dialog, since the tests read the message box, the shop and the pattern
    /// tip.
    /// </summary>
    static readonly string[] Panels = { "SoundHelper", "UIMsgBox", "UIShop", "UIPatternTip" };

    static TestScene Open(string dialog, string data, string createResult = null, int createDelay = 0)
    {
        string[] layouts = Panels.Append(dialog).ToArray();
        TestScene scene = createResult == null ? new TestScene(data, layouts) : new TestScene(Config, createResult, layouts, createDelay);
        Scene.Find(dialog).gameObject.SendMessage("Show");
        // Runs until the options request has finished, so the asserts below see filled lists.
        Host.RunWhileBusy();
        return scene;
    }

    static readonly Color Selected = new Color32(0xFF, 0x6D, 0x15, 0xFF);

    [Theory]
    [InlineData("UICreateDesk", "", "6#0#2#5#20#2#2#0")]
    [InlineData("UICreateDesk2", "SpecialPatternType/type0 SpecialPatternType/type2 Laizi/type0 Laizi/type1 BanEnterWhileStart", "6#0#2#5#20#2#2#0#0#5#3#1")]
    public void DialogLoadsTheOptionsAndCreatesAndJoinsTheChosenTable(string dialog, string extraClicks, string arguments)
    {
        using TestScene scene = Open(dialog, Data(100));
        // Base-score labels are each value of args1 1#2#5 over its double, and round counts come
        // from args2 10#20.
        Assert.Equal(new[] { "1/2", "2/4", "5/10" }, new[] { 0, 1, 2 }.Select(i => TestScene.Text(dialog + "/Difen/difen" + i + "/Label")));
        Assert.Equal(new[] { "10局", "20局" }, new[] { 0, 1 }.Select(i => TestScene.Text(dialog + "/Jushu/jushu" + i + "/Label")));
        Assert.Equal("(3个钻石)", TestScene.Text(dialog + "/PayType/paytype0/yuanbao"));
        Assert.Equal("(每人1个钻石)", TestScene.Text(dialog + "/PayType/paytype1/yuanbao"));
        foreach (string selected in new[] { "Difen/difen1", "Jushu/jushu0", "PayType/paytype0", "RateRule/rate0" })
            Assert.True(TestScene.Get<UIToggle>(dialog + "/" + selected).value, selected);
        Assert.False(TestScene.Get<UIToggle>(dialog + "/Difen/difen0").value);
        Assert.Equal(Selected, TestScene.Get<UILabel>(dialog + "/Difen/difen1/Label").color);

        // Against the default string 6#0#1#2#10#3#1#0 of the cached-options test, these clicks
        // change the third to eighth fields, with 5 and 20 for the base score and rounds; in the
        // second dialog type0 and type2 send 5 and the two Laizi clicks 3, as one bit per option
        // would give (1+4, 1+2).
        foreach (string option in ("Difen/difen2 Jushu/jushu1 PayType/paytype1 RateRule/rate1 " + extraClicks).Split(' ', StringSplitOptions.RemoveEmptyEntries))
            Scene.Click(dialog + "/" + option);
        // Picking 20 rounds moves the pay-alone price to the second value of args3, 3#6.
        Assert.Equal("(6个钻石)", TestScene.Text(dialog + "/PayType/paytype0/yuanbao"));
        Assert.False(TestScene.Get<UIToggle>(dialog + "/Difen/difen1").value);
        Scene.Click(dialog + "/BtnCreat");

        Assert.EndsWith("arguments=" + arguments, scene.Server.Requests.Last());
        SpinWait.SpinUntil(() => scene.Server.Messages.Count > 0, 5000);
        // Exactly one message reaches the server, "2 106 " and the new table's key, which the
        // combat-details address must then know.
        string key = Assert.Single(scene.Server.Messages).Substring("2 106 ".Length);
        Assert.Equal("2 106 " + key, scene.Server.Messages[0]);
        WWW created = new WWW(GameConfig.URL_GetCombatDetails + "?offlinekey=" + key);
        SpinWait.SpinUntil(() => created.isDone, 5000);
        Assert.Contains("\"result\":200", created.text);
        Assert.Equal("倍率规则:2", TestScene.Text("UIPatternTip/Label"));
    }

    [Theory]
    [InlineData("UICreateDesk")]
    [InlineData("UICreateDesk2")]
    public void TooFewDiamondsClosesTheDialogAndTheBoxOpensTheShop(string dialog)
    {
        using TestScene scene = Open(dialog, Data(2));
        Scene.Click(dialog + "/BtnCreat");
        Assert.Contains("您当前钻石不足，无法创建房间。", TestScene.Text("UIMsgBox/Label"));
        Assert.False(TestScene.Active(dialog));
        Assert.False(TestScene.Active("UIShop"));
        Scene.Click("UIMsgBox/BtnOk");
        Assert.False(TestScene.Active("UIMsgBox"));
        Assert.True(TestScene.Active("UIShop"));
        Assert.Empty(scene.Server.Messages);
    }

    [Theory]
    [InlineData("UICreateDesk", "90003", "您创建的牌桌数量已达上限。", false)]
    [InlineData("UICreateDesk", "90004", "服务器即将进行升级，请您稍事休息。", false)]
    [InlineData("UICreateDesk", "90005", "网络连接异常，无法创建房间。请检查网络连接。", true)]
    [InlineData("UICreateDesk", "500", "创建牌桌失败。", true)]
    [InlineData("UICreateDesk2", "90003", "您创建的牌桌数量已达上限。", false)]
    [InlineData("UICreateDesk2", "90004", "服务器即将进行维护，请您稍事休息。", false)]
    [InlineData("UICreateDesk2", "90005", "创建牌桌失败。", true)]
    public void OtherRefusalsShowTheirMessage(string dialog, string code, string message, bool staysOpen)
    {
        using TestScene scene = Open(dialog, null, code);
        Scene.Click(dialog + "/BtnCreat");
        // Each message is wrapped in a colour tag, and the wait indicator must be hidden whether
        // or not the dialog stays open.
        Assert.Equal("[7D2F00FF]" + message + "[-]", TestScene.Text("UIMsgBox/Label"));
        Assert.Equal(staysOpen, TestScene.Active(dialog));
        Assert.False(TestScene.Active(dialog + "/LoadWait"));
    }

    [Theory]
    [InlineData("UICreateDesk")]
    [InlineData("UICreateDesk2")]
    public void ConfigRequestFailingClosesTheDialog(string dialog)
    {
        using TestScene scene = new TestScene(Data(100), Panels.Append(dialog).ToArray());
        // Stopping the server before Show makes the options request fail; the wait indicator stays
        // up until the host runs.
        scene.Server.Stop();
        Scene.Find(dialog).gameObject.SendMessage("Show");
        Assert.True(TestScene.Active(dialog + "/LoadWait"));
        Host.RunWhileBusy();
        Assert.False(TestScene.Active(dialog));
        Assert.Equal("[7D2F00FF]读取房间配置失败[-]", TestScene.Text("UIMsgBox/Label"));
    }

    [Theory]
    [InlineData("UICreateDesk", "6#0#1#2#10#3#1#0")]
    [InlineData("UICreateDesk2", "6#0#1#2#10#3#1#0#0#0#0#0")]
    public void DialogMadeAgainAfterTheOptionsAreCachedFillsItsListsFromThem(string dialog, string arguments)
    {
        using TestScene scene = Open(dialog, Data(100));
        Scene.Load(dialog);
        // No host run follows Show, so the lists must be filled from the options the first dialog
        // cached.
        Scene.Find(dialog).gameObject.SendMessage("Show");
        Assert.Equal("5/10", TestScene.Text(dialog + "/Difen/difen2/Label"));
        Scene.Click(dialog + "/BtnCreat");
        Assert.EndsWith("arguments=" + arguments, scene.Server.Requests.Last());
    }

    [Fact]
    public void BankerRulesWithAGapSendTheChosenRule()
    {
        using TestScene scene = Open("UICreateDesk2", Data(100).Replace("0#1#2#3", "0#2"));
        Assert.False(TestScene.Active("UICreateDesk2/Left/BankerRule/rule1"));
        // With banker rules 0#2 the second toggle is hidden and the third sends 2, the rule's own
        // value rather than its position.
        Scene.Click("UICreateDesk2/Left/BankerRule/rule2");
        Scene.Click("UICreateDesk2/BtnCreat");
        Assert.EndsWith("arguments=6#2#1#2#10#3#1#0#0#0#0#0", scene.Server.Requests.Last());
    }

    [Theory]
    [InlineData("UICreateDesk")]
    [InlineData("UICreateDesk2")]
    public void ReplyAfterTheTimeoutDoesNotJoinTheTable(string dialog)
    {
        using TestScene scene = Open(dialog, null, "200", 16000);
        // The reply is 200 but comes after a delay of 16000, so the timeout message shows and the
        // empty pattern tip shows no table was joined.
        Scene.Click(dialog + "/BtnCreat");
        Assert.Equal("[7D2F00FF]网络连接异常，无法创建房间。请检查网络连接[-]", TestScene.Text("UIMsgBox/Label"));
        Assert.True(string.IsNullOrEmpty(TestScene.Text("UIPatternTip/Label")));
    }
}
