/*
 * A single panel reached through Self, whose Show only activates its object.
 */
using UnityEngine;

/// <summary>
/// 商城
/// </summary>
public class UIShop : MonoBehaviour
{
    public static UIShop Self;

    private UIShop()
    {
        Self = this;
    }

    public void Show()
    {
        gameObject.SetActive(true);
    }
}
