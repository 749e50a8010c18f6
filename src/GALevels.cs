/*
 * Holds the names of tracked steps as static strings, with static hooks for starting, finishing or
 * failing a step that each take one of those names.
 */
using UnityEngine;

public class GALevels
{
    static public string shop = "shop";//商城
    static public string pay = "pay";//支付界面
    static public string payOK = "payOK";//支付成功
    static public string play = "play";//开始游戏
    static public string enterRoom = "enterRoom";//进入房间
    static public string sitDown = "sitDown";//玩家坐下
    static public string jushu10 = "jushu10";//至少游玩10局游戏
    static public void init()
    { 
           
    }

    static public void StartLevel(string level)
    {
    }
    static public void FinishLevel(string level)
    {
    }
    static public void FailLevel(string level)
    {
    }
}
