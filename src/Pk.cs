/*
 * Each setter redraws the sprite at once, so the value and the facing may be set in either order.
 * Value 12 shows Poker12, and TurnRound true shows PokerBack whatever the value.
 */
using UnityEngine;

/// <summary>
/// 一张牌：牌值和是否背面朝上决定 UISprite 显示的图片
/// </summary>
public class Pk : MonoBehaviour
{
    private int realVal;
    private bool turnRound;

    public int RealVal
    {
        get { return realVal; }
        set
        {
            realVal = value;
            SetSprite();
        }
    }

    /// <summary>
    /// true 显示牌背
    /// </summary>
    public bool TurnRound
    {
        get { return turnRound; }
        set
        {
            turnRound = value;
            SetSprite();
        }
    }

    void SetSprite()
    {
        GetComponent<UISprite>().spriteName = turnRound ? "PokerBack" : "Poker" + realVal;
    }
}
