/*
 * One shared static GameInfo holds the logged-in user's id, which Desk.Me reads back on every
 * access. Each join request opens its own TCP connection for a single text line.
 */
using System;
using System.Net.Sockets;
using System.Text;
using UnityEngine;

/// <summary>
/// 与游戏服务器的消息：当前登录用户，以及按房间号加入牌桌的消息（2 106）。
/// </summary>
public class MessageLogic
{
    public class GameInfo
    {
        public int userid;
    }

    public static GameInfo MyGameInfo = new GameInfo();

    /// <summary>
    /// 按房间号加入牌桌：向登录服务器发送一行文本 "2 106 key"
    /// </summary>
    public static void SendMsg_2_106(string key)
    {
        try
        {
            // Only the first login address and port are used. A missing list entry or a failed
            // connection is caught below and only logged.
            using (TcpClient client = new TcpClient(GameConfig.LoginIPs[0], GameConfig.LoginIPPorts[0]))
            {
                // The newline ends the message line, and the connection closes right after the
                // write without reading any reply.
                byte[] line = Encoding.UTF8.GetBytes("2 106 " + key + "\n");
                client.GetStream().Write(line, 0, line.Length);
            }
        }
        catch (Exception e)
        {
            Debug.LogError("SendMsg_2_106 :" + e.Message);
        }
    }
}

public class Desk
{
    public static Desk Me = new Desk();

    /// <summary>
    /// 自己的 id，即当前登录用户
    /// </summary>
    public int Uid => MessageLogic.MyGameInfo.userid;
}
