/*
 * Loads the records panel with one table of three rounds and checks the round list and its
 * expanding rows: order, signed and coloured scores, totals, a round's seats, replay, and failures
 * or a hide mid-close. Data builds the server's JSON and Load hands it to UIDetails with a totals
 * record.
 */
using UnityEngine;
using Xunit;

public class DetailsTests
{
    const string Grid = "UIRecords/UIDetails/ScrollView/Grid/";

    // Table T1: three rounds, the local player 1001 third of four players in the server's order.
    static string Data()
    {
        // Players always come in the server's order 2001, 2002, 1001, 2004, with one balance each
        // in that order.
        string Players(params int[] scores) => string.Join(",", new[] { "2001", "2002", "1001", "2004" }.Select((uid, i) => "{\"uid\":\"" + uid + "\",\"nick\":\"n" + uid + "\",\"balance\":\"" + scores[i] + "\"}"));
        string Round(int sort, params int[] scores) => "{\"sort\":" + sort + ",\"senum\":\"R" + sort + "\",\"dtime\":\"2026-12-01\",\"players\":[" + Players(scores) + "]}";
        string Seat(string uid, string cards, string type, string bet) => "{\"uid\":\"" + uid + "\",\"nick\":\"n" + uid + "\",\"cards\":\"" + cards + "\",\"cardtype\":\"" + type + "\",\"site\":\"0\",\"xiazcoin\":\"" + bet + "\",\"defen\":\"0\"}";
        return "{\"tables\":{\"T1\":[" + Round(1, 4, -2, -3, 1) + "," + Round(2, -1, 0, 5, -4) + "," + Round(3, 2, 2, 0, -4) + "]},"
            + "\"rounds\":{\"R3\":[" + Seat("2001", "1|2|3|4|5", "7", "0") + "," + Seat("2002", "6|7|8|9|10", "0", "20") + "," + Seat("1001", "11|12|13|14|15", "10", "5") + "]}}";
    }

    static TestScene Load(string table)
    {
        TestScene scene = new TestScene(Data(), "UIRecords");
        // Totals come in another order; the panel matches them by uid, so 1001 shows 2, 2001 5,
        // 2002 0 and 2004 -7.
        CombateItemData totals = new CombateItemData
        {
            uids = new[] { "2004", "1001", "2001", "2002", null, null },
            scores = new[] { "-7", "2", "5", "0", null, null },
        };
        UIDetails details = TestScene.Get<UIDetails>("UIRecords/UIDetails");
        details.Init();
        details.LoadDetail(table, totals);
        Host.RunWhileBusy();
        return scene;
    }

    static string[] Scores(int row) => Enumerable.Range(0, 6).Select(i => TestScene.Text(Grid + row + "/Score" + i)).ToArray();

    static float Y(int row) => Scene.Find(Grid + row).localPosition.y;

    [Fact]
    public void ListShowsRoundsNewestFirstWithTheLocalPlayerFirst()
    {
        using TestScene scene = Load("T1");
        Assert.Equal(new[] { "n1001", "n2001", "n2002", "n2004", null, null }, Enumerable.Range(0, 6).Select(i => TestScene.Text("UIRecords/UIDetails/Top/player" + i)));
        Assert.Equal(new[] { "第3局(R3)", "第2局(R2)", "第1局(R1)" }, Enumerable.Range(0, 3).Select(r => TestScene.Text(Grid + r + "/Jushu")));
        // Row 0 is round 3, whose balances 2, 2, 0, -4 are reordered with 1001 first: 0, +2, +2,
        // -4; gains get a plus, zero none, unused seats an empty string.
        Assert.Equal(new[] { "0", "+2", "+2", "-4", "", "" }, Scores(0));
        Assert.Equal(new[] { "+5", "-1", "0", "-4", "", "" }, Scores(1));
        Assert.Equal(new[] { "-3", "+4", "-2", "+1", "", "" }, Scores(2));
        // The local player's score is red when positive (+5 in round 2) and green when negative
        // (-3 in round 1).
        Assert.Equal((Color)new Color32(218, 28, 28, 255), TestScene.Get<UILabel>(Grid + "1/Score0").color);
        Assert.Equal((Color)new Color32(15, 112, 13, 255), TestScene.Get<UILabel>(Grid + "2/Score0").color);
        Assert.Equal(new[] { "2", "5", "0", "-7", "", "" }, Enumerable.Range(0, 6).Select(i => TestScene.Text("UIRecords/UIDetails/Total/player" + i)));
        Assert.False(TestScene.Active("UIRecords/LoadWait"));
    }

    [Fact]
    public void RowOpensOnItsRoundAndClosesAgain()
    {
        using TestScene scene = Load("T1");
        Scene.Click(Grid + "0/BtnDetail");
        // Opening row 0 grows its background from 70 to 190, so the rows below move down by 120:
        // row 1 to -190, row 2 to -260.
        Assert.Equal(190, TestScene.Get<UISprite>(Grid + "0/Bg").height);
        Assert.Equal(new[] { 0f, -190f, -260f }, new[] { 0, 1, 2 }.Select(Y));
        string seat = Grid + "0/Detail/Player";
        Assert.True(TestScene.Active(seat + "0"));
        // Seat 0 is the local player: cards 11 to 15 become Poker11 to Poker15 and card type 10
        // becomes Pattern10.
        Assert.Equal(new[] { "Poker11", "Poker12", "Poker13", "Poker14", "Poker15" }, Enumerable.Range(0, 5).Select(k => TestScene.Get<UISprite>(seat + "0/Pokers/Poker" + k).spriteName));
        Assert.Equal("Pattern10", TestScene.Get<UISprite>(seat + "0/PatternType/pattern").spriteName);
        Assert.Equal("5", TestScene.Text(seat + "0/Bet/Label"));
        Assert.False(TestScene.Active(seat + "0/Banker"));
        // Seat 1 is 2001, whose bet is 0; it shows the banker mark and no bet.
        Assert.True(TestScene.Active(seat + "1/Banker"));
        Assert.False(TestScene.Active(seat + "1/Bet"));
        Assert.Equal("Pattern7", TestScene.Get<UISprite>(seat + "1/PatternType/pattern").spriteName);
        Assert.Equal("Poker6", TestScene.Get<UISprite>(seat + "2/Pokers/Poker0").spriteName);
        Assert.False(TestScene.Active(seat + "3"));

        Scene.Click(Grid + "0/BtnDetail");
        Assert.False(TestScene.Active(Grid + "0/Detail"));
        Assert.Equal(70, TestScene.Get<UISprite>(Grid + "0/Bg").height);
        Assert.Equal(new[] { 0f, -70f, -140f }, new[] { 0, 1, 2 }.Select(Y));
    }

    [Fact]
    public void ReplayAsksTheServerForTheRound()
    {
        using TestScene scene = Load("T1");
        Scene.Click(Grid + "1/Replay");
        Assert.Equal("/Poker/Game/getGamePlayData round=R2", scene.Server.Requests.Last());
        Assert.False(TestScene.Active("UIRecords/LoadWait"));
    }

    [Fact]
    public void UnknownTableAndFailedRoundRequest()
    {
        using (Load("T9"))
        {
            Assert.Equal(0, Scene.Find("UIRecords/UIDetails/ScrollView/Grid").GetChildCount());
            Assert.False(TestScene.Active("UIRecords/LoadWait"));
        }
        using TestScene scene = Load("T1");
        // The server stops after the list loads, so only the opened row's seat request fails; the
        // row still opens and shows its load-failure mark.
        scene.Server.Stop();
        Scene.Click(Grid + "0/BtnDetail");
        Assert.True(Scene.Find(Grid + "0/Detail/LoadFail").gameObject.activeSelf);
        Assert.True(TestScene.Active(Grid + "0/Detail"));
    }

    [Fact]
    public void HidingDuringACloseLeavesTheRowsInPlaceAndClickable()
    {
        using TestScene scene = Load("T1");
        Scene.Click(Grid + "0/BtnDetail");
        // A bare OnClick and a single frame leave the row still closing when the hide and reload
        // below run.
        Scene.Find(Grid + "0/BtnDetail").gameObject.SendMessage("OnClick");
        Host.Frame();
        UIDetails details = TestScene.Get<UIDetails>("UIRecords/UIDetails");
        details.Hide();
        details.LoadDetail("T1", new CombateItemData());
        Host.RunWhileBusy();
        Assert.Equal(new[] { 0f, -70f, -140f }, new[] { 0, 1, 2 }.Select(Y));
        Scene.Click(Grid + "0/BtnDetail");
        Assert.Equal(190, TestScene.Get<UISprite>(Grid + "0/Bg").height);
        Assert.Equal(new[] { 0f, -190f, -260f }, new[] { 0, 1, 2 }.Select(Y));
    }
}
