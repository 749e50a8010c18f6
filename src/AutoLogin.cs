/*
 * Builds a guest account string from this machine's first IPv4 address plus a random offset. GetIP
 * supplies the address and ip2long turns it into a 12-digit number. AutoCreateAccount writes that
 * number in base 32 and keeps seven digits for the account and six for the nickname. It then adds
 * a random password, sex and icon index.
 */
using com.netease.protodll;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using UnityEngine;
/// <summary>
/// 自动生成帐号
/// </summary>
public class AutoLogin
{
    //当前平台
    static int platform = 0;
    //发布版本号
    static int ver = 0;

    public AutoLogin()
    {
    }
    
    static int SP = 200;
    /// <summary>
    /// 自动生成帐号
    /// </summary>
    /// <returns></returns>
    public static string AutoCreateAccount()
    {
        //-------------------------pwd begin-----------------------------
        //0 3字节转数字
        string IP = GetIP();
        // rand() % 10000 adds 0 to 9999, so one address can give up to 10000 different accounts.
        long num = ip2long(IP) + rand() % 10000;

        long inum = num;

        BetterList<char> BL_PWD = new BetterList<char>();
        //1 进行32进制转换
        while (inum > 0)
        {
            // Digits come out least significant first. For 1000 the loop yields 8, then 31, and 31
            // becomes 'V' because 31 + 7 added to '0' is 'V'.
            long rnum = inum % 32;
            inum -= rnum;
            inum /= 32;
            if (rnum > 9) rnum += 7;
            //2 准备一个 char的 list 保存下来
            BL_PWD.Add((char)('0' + rnum));
        }
        //3 反向拼接结果显示
        string str = string.Empty;

        while (BL_PWD.size > 0)
        {
            str += BL_PWD.Pop();
        }

        if (str.Length > 7)
        {
            str = str.Remove(0, str.Length - 7);
        }
        else
        {
            str = str.PadRight(7, '0');
        }

        string LowerStr = str.ToLower();

        //返回账号密码

        string account = LowerStr;
        //密码明文：与帐号无关的随机串
        string pwdmingwen = "s" + RandomNumberGenerator.GetString("0123456789abcdefghijklmnopqrstuv", 7);
        int randicon = rand() % (12) + 1;
        int randsex = rand() % (2);


        // The nickname is the first six of the seven characters, so it is always a prefix of the
        // account.
        string nickname = LowerStr.Substring(0, 6);

        // The fields are joined with '|' in this order: account, nickname, password, sex (0 or 1),
        // icon (1 to 12).
        return account + "|" + nickname + "|" + pwdmingwen + "|" +randsex + "|" + randicon;
    }
    static int rand()
    {
        // Range with int bounds excludes the upper bound, so results run from 0 to 32766.
        return UnityEngine.Random.Range(0, 32767);
    }

    /// <summary>
    /// ip转长整形
    /// </summary>
    /// <param name="ip"></param>
    /// <returns></returns>
    static long ip2long(string ip)
    {
        string ipLong = string.Empty;
        if (null != ip && ip != string.Empty)
        {
            string[] ipNums = ip.Split('.');
            for (int i = 0; i < ipNums.Length; i++)
            {
                string ipNum = ipNums[i];
                int appendZero = 3 - ipNum.Length;
                if (ipNum.Length < 3)
                {
                    for (int j = 0; j < appendZero; j++)
                    {
                        ipNum += "0";
                    }
                }
                ipLong += ipNum;
            }

            return long.Parse(ipLong);
        }
        // A null or empty address maps to this value; GetIP returns an empty address when the
        // lookup fails.
        return 255255255255;

    }
    /// <summary>
    /// 获取本机ip
    /// </summary>
    /// <returns></returns>
    static string GetIP()
    {
        string ipv4 = string.Empty;
        try
        {
            string name = Dns.GetHostName();
            IPAddress[] ipadrlist = Dns.GetHostAddresses(name);
            foreach (IPAddress ipa in ipadrlist)
            {
                if (ipa.AddressFamily == AddressFamily.InterNetwork)
                {
                    ipv4 = ipa.ToString();
                    break;
                }
            }
        }
        catch (System.Exception)
        {
        }
        return ipv4;
    }
    static long time()
    {
        return System.Convert.ToInt64((System.DateTime.UtcNow - new System.DateTime(1970, 1, 1, 0, 0, 0, 0)).TotalSeconds);

    }

}
