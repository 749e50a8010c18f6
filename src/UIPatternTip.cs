/*
 * Self is set on construction, and SetRate writes the rule text followed by the rate, such as 3,
 * into the child Label.
 */
using UnityEngine;

/// <summary>
/// 牌型提示：显示本桌的倍率规则
/// </summary>
public class UIPatternTip : MonoBehaviour
{
    public static UIPatternTip Self;

    private UIPatternTip()
    {
        Self = this;
    }

    public void SetRate(int rate)
    {
        transform.Find("Label").GetComponent<UILabel>().text = "倍率规则:" + rate;
    }
}
