/*
 * Plain data holders for a six-seat history view: one record per round with each seat's uid, name
 * and score, and one per-round breakdown with each seat's cards, hand type, bet and banker flag.
 */
using UnityEngine;

public class DetailsItemData
{
    public string juhao;
    public string jushu;
    public string[] uids = new string[6];
    public string[] names = new string[6];
    public string[] scores = new string[6];

    public DetailsItemData()
    {
        for (int i = 0; i < names.Length; i++)
        {
            // The text "null" marks a seat with no player; UIDetailsItem.SetDetailItem skips such
            // seats instead of parsing them.
            scores[i] = "null";
        }
    }
}

public class RoundDetailsItemData
{
    public string[] names = new string[6];
    public string[] pokers = new string[6];
    public byte[] patterns = new byte[6];
    public string[] bets = new string[6];
    public bool[] isBanker = new bool[6];

    public RoundDetailsItemData()
    {
        for (int i = 0; i < names.Length; i++)
        {
            // An empty name marks a vacant seat, which UIDetailsItem.SetRoundDetail hides.
            names[i] = string.Empty;
        }
    }
}
