/// <summary>
/// 一桌的玩家与总成绩：uid、昵称、总分各 6 个
/// </summary>
public class CombateItemData
{
    /// <summary>
    /// The same index in all three arrays is one player, and unfilled slots stay null.
    /// </summary>
    public string[] uids = new string[6];
    public string[] names = new string[6];
    public string[] scores = new string[6];
}

public delegate void ClickReplay(string juhao);

public delegate void ClickRoundDetail(string juhao, int index);

public enum Paitype
{
}
