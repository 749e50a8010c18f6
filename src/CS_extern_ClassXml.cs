/*
 * Plain data classes carry round results, reconnect state, seat state and table listings, and two
 * MonoBehaviours sit beside them. ErrorCode loads an XML table of messages in Start and then
 * answers static lookups by id. FixScreenCameraRatio fits the camera viewport to a 1280×720 design
 * by leaving bars.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Xml;




/// <summary>
/// The banker's fields sit beside separate lists for losers and winners, and the class itself does
/// not keep those lists equal in length.
/// </summary>
public class AllSuanFen
{
    public byte zhuangindex;
    public byte iswin;
    public byte paitype;
    public long zhuangcoin;
    public string ZhuangNick;
    public List<byte> LosePlayindex = new List<byte>();
    public List<long> LoseCoin = new List<long>();
    public List<byte> LosePaiType = new List<byte>();
    public List<string> LoseNick = new List<string>();
    public List<byte> WinPlayindex = new List<byte>();
    public List<long> WinCoin = new List<long>();
    public List<byte> WinPaiType = new List<byte>();
    public List<string> WinNick = new List<string>();


}

public class PlayerSuanFen
{
    public GameObject gameroot;
    public Animation ani;
    public UILabel lbNick;
    public UILabel lbFen;
    public UILabel lbPaiType;
    public UISprite Zhuang;
}

public class CountData
{
    public byte playerindex;
    public byte iszj;
    public byte iswin;
    public byte paitype;
    public int xz;
    public long wincoin;
    public long currcoin;
}

public class ReconnectData
{
    public byte siteId;
    public long curScore;
    public byte pokerType;
    public com.netease.protodll.UserState playState;
    public long bet;
    public byte playerIndex;
    public long realWin;
    public byte getBanker;
    public bool hadShowPoker;
    public List<int> pokerValue = new List<int>();
}

public class CheckOutData
{
    public byte playernum;
    public byte readytime;
    public byte qiepaiIndex;
    public string hashvalue;
    public List<CountData> sfList = new List<CountData>();
    public List<int> basePai = new List<int>();
    public List<int> qiePai = new List<int>();
}

public class CheckOutRow
{
    public Transform typeTrans;
    public UILabel nickLabel;
    public UILabel paiTypeLabel;
    public UILabel xzLabel;
    public UILabel winLabel;
    public UILabel currCoinLabel;
}

public class ShowPaiData
{
    public byte playindex;
    public Paitype paitype;
    public List<int> paiValues = new List<int>();
}

public class PlayerState
{
    public byte playerindex;
    public byte paitype;
    public byte userstate;
    public long xznum;
    public byte qzrate;
    public List<int> paivalues = new List<int>();
    public List<long> zhuvalues = new List<long>();
}

public class LookData
{
    public int deskId;
    public int deskIdForShow;
    public byte maxPlayer;
    public byte curPlayer;
    public long maxBet;
    public long minBuy;
    public int dijin;
    public int roomId;
    public byte playType;
}

public class ErrorCode : MonoBehaviour
{
    /// <summary>
    /// This field is shared and stays null until an ErrorCode component has run Start, so calling
    /// GetErrorCode before then throws NullReferenceException.
    /// </summary>
    public static XmlDocument xml;
    public ErrorCode()
    {
    }
    void Start()
    {
        // Keeps the object alive across scene loads. A second ErrorCode running Start would reload
        // the text and replace the shared document.
        DontDestroyOnLoad(this.gameObject);
        xml = new XmlDocument();
        xml.XmlResolver = null;
        XmlReaderSettings settings = new XmlReaderSettings();
        settings.IgnoreComments = true;
        // The text resource "Chinese/cfg_errorCode" must exist, since Resources.Load returns null
        // otherwise and ToString then throws.
        string body = Resources.Load("Chinese/cfg_errorCode").ToString();

        xml.LoadXml(body);
    }
    public static string GetErrorCode(int i)
    {
        // Scans the children of RECORDS and compares each Id attribute to the decimal text of i,
        // so 12 matches Id="12". Every child must be an element, because foreach casts each one to
        // XmlElement. On no match it returns "-2", unlike the byte and string overloads, which
        // return an empty string.
        XmlNodeList children = xml.SelectSingleNode("RECORDS")
            .ChildNodes;
        foreach (XmlElement xmlElement in children)
        {
            if (xmlElement.GetAttribute("Id").Equals(i + ""))
            {
                return xmlElement.GetAttribute("text");
            }
        }
        return "-2";
    }
    /// <summary>
    /// A byte argument binds here rather than to the int overload, and a miss returns string.Empty.
    /// </summary>
    public static string GetErrorCode(byte i)
    {
        XmlNodeList children = xml.SelectSingleNode("RECORDS").ChildNodes;
        foreach (XmlElement xmlElement in children)
        {
            if (xmlElement.GetAttribute("Id").Equals(i + ""))
            {
                return xmlElement.GetAttribute("text");
            }
        }
        return string.Empty;
    }
    /// <summary>
    /// The string is compared exactly, so "012" does not match Id "12".
    /// </summary>
    public static string GetErrorCode(string i)
    {
        XmlNodeList children = xml.SelectSingleNode("RECORDS").ChildNodes;
        foreach (XmlElement xmlElement in children)
        {
            if (xmlElement.GetAttribute("Id").Equals(i))
            {
                return xmlElement.GetAttribute("text");
            }
        }
        return string.Empty;
    }
}

public class FixScreenCameraRatio : MonoBehaviour
{
    private int _oldScreenWidth;
    private int _oldScreenHeight;
    private readonly float FixScreenRatioW = 1280;
    private readonly float FixScreenRatioH = 720;
    private bool IsFix = true;
    /// <summary>
    /// Scaling runs once in Start, and later changes in screen size are not reapplied here.
    /// </summary>
    void Start()
    {
        _oldScreenWidth = Screen.width;
        _oldScreenHeight = Screen.height;

        if (IsFix)
        {
            Scale();
        }
    }
    private void Scale()
    {
        // 设计宽高比例
        float designRatio = FixScreenRatioW / FixScreenRatioH;
        // 实际宽高比
        float screenRatio = (float)Screen.width / Screen.height;
        // 计算比率关系
        float ratio = screenRatio / designRatio;

        // 获取相机
        Camera camera = GetComponent<Camera>();

        // On a 1024×768 screen the ratio is 1.333 / 1.778 = 0.75, giving a full-width view 0.75
        // high at y 0.125. On a 2400×1080 screen the ratio is 1.25, giving width 0.8 at x 0.1.
        if (ratio < 1.0f)
        {
            // 适配高度
            Rect rect = camera.rect;
            rect.width = 1.0f;
            rect.height = ratio;

            rect.x = 0;
            rect.y = 0.5f - rect.height * 0.5f;

            camera.rect = rect;
        }
        else
        {
            // 适配宽度
            float ratewidth = 1.0f / ratio;

            Rect rect = camera.rect;
            rect.width = ratewidth;
            rect.height = 1.0f;

            rect.x = 0.5f - rect.width * 0.5f;
            rect.y = 0;

            camera.rect = rect;
        }
    }
}
