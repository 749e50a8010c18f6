/*
 * Public static fields hold option strings that any caller may read or overwrite. The helpers keep
 * no state and depend only on their arguments.
 */
using System;
using System.Security.Cryptography;
using System.Text;

/// <summary>
/// 房间配置缓存与通用工具：getConfigs 返回的选项串（以 '#' 分隔），以及用户名、时间戳和 MD5 签名。
/// </summary>
public class GameSDK
{
    public static string playType;
    public static string lsDifen;
    public static string lsJushu;
    public static string lsYuanbao;
    public static string lsBankerType;
    public static string lsRateType;
    public static string lsDefault;
    public static string lsPayType;
    public static string lsAAYuanbao;
    /// <summary>
    /// Only this option starts as an empty string; the others stay null until something sets them.
    /// </summary>
    public static string lsBaseScore = string.Empty;

    /// <summary>
    /// 用户 id 作为服务器的用户名
    /// </summary>
    public static string GetUid(int userid)
    {
        return userid.ToString();
    }

    /// <summary>
    /// Unix 时间戳（秒）
    /// </summary>
    public static long GetTimeByDateTime(DateTime time)
    {
        // The time's kind decides the conversion: Local and Unspecified are both read as local
        // time. A UTC time one day after the epoch gives 86400, and fractions of a second are
        // truncated.
        return (long)(time.ToUniversalTime() - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalSeconds;
    }

    /// <summary>
    /// 32 位小写十六进制 MD5
    /// </summary>
    public static string Md5(string text)
    {
        return Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(text))).ToLowerInvariant();
    }
}
