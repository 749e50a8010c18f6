/*
 * Holds static game settings and builds server addresses. InitGameConfig must run first. It loads
 * the "Chinese/gameconfig" text asset into configxml, which the pass-through properties read,
 * fills the sound index table, and sets the scheme, host and port pieces. Every URL property
 * concatenates those pieces on each read. The login address lists fall back to URL_HOST and
 * LoginPort when none has been assigned.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameConfig
{
    public const float KeepLiveTime = 15.0f;
    public const int Const_OnLine = 30 * 60;
    public static string domain;
    public static int domainPort;
    public static string sdomain;
    public static int sdomainPort;
    public static bool showLog;
    public static bool ActiveApplePay;
    public static int[,] PlayerSoundIndex;
    /*
     * 应用信息：
     *  微信开放平台 -> 管理中心 -> 公众号信息
     */
    public static string WxAppId = "YOUR_WX_APP_ID";
    public static string WxAppSecret = "YOUR_WX_APP_SECRET";

    public static GameConfigXML configxml;


    public static string URL_HOST;
    public static string URL_PORT;
    public static bool isHttpUserDefalutPort;
    static List<string> loginIPs;
    static List<int> loginIPPorts;
    static List<string> loginIPBaks;
    static List<int> loginIPBackPorts;
    // 是否从服务器获取登录IP
    public static bool isLoginDomain = true;

    // MD5加密字段
    public static string Md5Key = "YOUR_MD5_KEY";
    public static bool IsChecked = true;

    public static int LoginPort = 4000;

    public static string HTTP_TYPE = "https://";
    public static string HTTP_TYPE_PORT = ":720";
    public static string HTTP_DEFAULT_PORT = "443";

    /// <summary>
    /// These properties read configxml, so they throw NullReferenceException until InitGameConfig
    /// has run; the same holds for the others down to SoundResPath.
    /// </summary>
    public static string AppVersion => configxml.AppVersion;
    public static string GameName => configxml.GameName;
    public static int GameId => configxml.GameId;
    public static int VersionId => configxml.VersionId;

    public static int GameCurrSP => configxml.GameCurrSP;
    public static string SoundResPath => configxml.Sound_url;

    public static void InitGameConfig()
    {
        Debug.Log("InitGameConfig");
        TextAsset t = HallResHelper.LoadTexgAsset("Chinese/gameconfig");
        configxml = (GameConfigXML)XMlDesSer.XmlDeserialize<GameConfigXML>(t.text);

        // Both settings are comma-separated integers, so "3,5,7" gives row 0 the values 3, 5, 7.
        // Player_Sound2 fills row 1 and needs at least as many entries, or indexing throws. Any
        // non-number makes Convert.ToInt32 throw FormatException.
        string[] sound1 = configxml.Player_Sound1.Split(',');
        string[] sound2 = configxml.Player_Sound2.Split(',');
        int length = sound1.Length;
        // The table is 2 rows by the number of Player_Sound1 entries, and extra Player_Sound2
        // entries are ignored.
        PlayerSoundIndex = new int[2, length];
        for (int i = 0; i < length; i++)
        {
            PlayerSoundIndex[0, i] = System.Convert.ToInt32(sound1[i]);
            PlayerSoundIndex[1, i] = System.Convert.ToInt32(sound2[i]);
        }

        showLog = false;

        HTTP_TYPE = "https://";
        // From here on, URLs built with HTTP_TYPE_PORT use ":443" instead of the initial ":720".
        HTTP_TYPE_PORT = ":" + HTTP_DEFAULT_PORT;
        URL_HOST = "backup-host.example";

        URL_HOST = "game-host.example";
        URL_PORT = "2489";
    }


    // 服务器地址
    public static List<string> LoginIPs
    {
		get
		{
			// Returns the assigned list only when it is non-null and non-empty. Otherwise each
			// read builds a new one-item list holding URL_HOST, so anything added to that returned
			// list is lost.
			if(null != loginIPs && loginIPs.Count > 0)
				return loginIPs;
			else
			{
				List<string> loginIPList = new List<string>();
				loginIPList.Add(URL_HOST);
				return loginIPList;
			}
		}
		set{loginIPs = value;}
	}

    // 服务器端口
    public static List<int> LoginIPPorts
    {
		// Same fallback, using LoginPort, which is 4000 unless changed.
		get
		{
			if(null != loginIPPorts && loginIPPorts.Count > 0)
				return loginIPPorts;
			else
			{
				List<int> loginIPPortList = new List<int>();
				loginIPPortList.Add(LoginPort);
				return loginIPPortList;
			}
		}
		set{loginIPPorts = value;}
	}

    // 备用服务器
    public static List<string> LoginIPBaks
    {
		// The backup list falls back to the same URL_HOST as the main list, so without assigned
		// backups both name one host.
		get
		{
			if(null != loginIPBaks && loginIPBaks.Count > 0)
				return loginIPBaks;
			else
			{
				List<string> loginIPList = new List<string>();
				loginIPList.Add(URL_HOST);
				return loginIPList;
			}
		}
		set{loginIPBaks = value;}
	}

    // 备用服务器端口
    public static List<int> LoginIPBakPorts
    {
		// Reads loginIPBackPorts, and an unset or empty list yields a fresh list holding
		// LoginPort.
		get
		{
			if(null != loginIPBackPorts && loginIPBackPorts.Count > 0)
				return loginIPBackPorts;
			else
			{
				List<int> loginIPPortList = new List<int>();
				loginIPPortList.Add(LoginPort);
				return loginIPPortList;
			}
		}
		set{loginIPBackPorts = value;}
	}

    #region -- url

    public static string REG_CHECK_MOBILE_URL
    {
        get
        {
            return HTTP_TYPE + URL_HOST + ":" + URL_PORT + "/login?gplatform={0}&productid={1}&loginname={2}&nickname={3}&password={4}&actype={5}&oddtype={6}&token={7}&cur={8}&key={9}";
        }
    }

    /// <summary>
    /// Addresses use one of three port forms: ":" + URL_PORT as here, HTTP_TYPE_PORT as in
    /// URL_WECHAT_HEAD, or none as in URL_REPLAY. Each is rebuilt on every read, so changes to the
    /// host or port show up at once.
    /// </summary>
    public static string URL_GAMBLING_DETAILS => HTTP_TYPE + URL_HOST + ":" + URL_PORT + "/getMjDetail?gplatform=044&round={0}&key={1}";
    public static string URL_REPLAY => HTTP_TYPE + URL_HOST + "/game/whzx/playback/getplayinfo.php?gameid=4&replayid={0}";
    public static string URL_REPLAY_SIGN => HTTP_TYPE + URL_HOST + "/game/whzx/playback/getremark.php?gameid=4&replayid={0}";

    public static string URL_GAMBLING_LIST => HTTP_TYPE + URL_HOST + ":" + URL_PORT + "/getMjOrder";
    public static string URL_AMOUNT_LIST => HTTP_TYPE + URL_HOST + ":" + URL_PORT + "/getCharge";
    public static string URL_Statistics => HTTP_TYPE + URL_HOST + ":" + URL_PORT + "/getUserRelation?uid={0}&win={1}&cointype={2}&page={3}&num={4}&key={5}";
    public static string URL_Report => HTTP_TYPE + URL_HOST + "/game/webtool/mj/report.html";

    public static string URL_WECHAT_LOGIN => HTTP_TYPE + URL_HOST + ":"  + URL_PORT + "/api/account/wechatlogin";
    public static string URL_WECHAT_HEAD => HTTP_TYPE + URL_HOST + HTTP_TYPE_PORT + "/qlws/images/1/{0}.jpg";
    public static string URL_GOODS_LIST => HTTP_TYPE + URL_HOST + HTTP_TYPE_PORT + "/Api/Pay/getGoodList";
    public static string URL_WECHAT_ORDER => HTTP_TYPE + URL_HOST + HTTP_TYPE_PORT + "/Api/Pay/weixinOrder";
    public static string URL_PAY_RECORD => HTTP_TYPE + URL_HOST + HTTP_TYPE_PORT + "/Api/Pay/getPayRecord";
    public static string URL_INSERT_AGENT => HTTP_TYPE + URL_HOST + HTTP_TYPE_PORT + "/Poker/Game/insertAgent";
    public static string URL_APPLY_AGENT => HTTP_TYPE + URL_HOST + HTTP_TYPE_PORT + "/Poker/Game/insertAgentApply";
    public static string URL_GET_SCROLL_MESSAGE => HTTP_TYPE + URL_HOST + HTTP_TYPE_PORT + "/Poker/Game/getScrollMsg";
    public static string URL_GET_SYSTEM_MESSAGE => HTTP_TYPE + URL_HOST + HTTP_TYPE_PORT + "/Poker/Game/getSystemMsg";
    public static string URL_FEEDBACK => HTTP_TYPE + URL_HOST + HTTP_TYPE_PORT + "/game/webtool/req/setQuestion.php";
    public static string URL_VERSION_CONFIG => HTTP_TYPE + URL_HOST  + HTTP_TYPE_PORT+ "/Poker/Game/getVersionConfig";
    public static string URL_SHARE_ICON => HTTP_TYPE + URL_HOST  + HTTP_TYPE_PORT+ "/game/images/icon_ydyn.png";
    /// <summary>
    /// This is a fixed address that does not depend on HTTP_TYPE or URL_HOST.
    /// </summary>
    public static string URL_SHARE_DOWNLOAD => "http://download-host.example/ydyn.html";
    // 俱乐部战绩
    public static string URL_GetCombatList => HTTP_TYPE + URL_HOST + HTTP_TYPE_PORT + "/Poker/Niuniu/getYDNCombatRecord";
    // 俱乐部大局统计
    public static string URL_GetCombatDetails => HTTP_TYPE + URL_HOST + HTTP_TYPE_PORT + "/Poker/Niuniu/getYDNCombatDetail";
    // 俱乐部小局详情
    public static string URL_GetRoundDetails => HTTP_TYPE + URL_HOST + HTTP_TYPE_PORT + "/Poker/Niuniu/getYDNRoundDetail";
    // 俱乐部战绩回放
    public static string URL_GetReplay => HTTP_TYPE + URL_HOST  + HTTP_TYPE_PORT+ "/Poker/Game/getGamePlayData";
    // 初始化房间配置
    public static string URL_InitDeskConfig => HTTP_TYPE + URL_HOST + ":" + URL_PORT + "/api/games/getConfigs";
    // 创建房间
    public static string URL_CreatDesk => HTTP_TYPE + URL_HOST + ":" + URL_PORT + "/api/games/createTable";
    // 房间列表
    public static string URL_GetDeskList => HTTP_TYPE + URL_HOST + ":" + URL_PORT + "/api/games/tableList";

    public static string URL_Log => HTTP_TYPE + URL_HOST + HTTP_TYPE_PORT + "/Poker/Game/errorMsg";

    #endregion
}

/// <summary>
/// This is the type InitGameConfig deserializes into. VersionId is initialised to 258, and
/// Player_Sound1 and Player_Sound2 hold the comma-separated lists read there.
/// </summary>
public class GameConfigXML
{
    public string GameName;
    public string AppVersion;

    public int GameId;

    public int VersionId = 258;
    public int GameCurrSP;
    public string Sound_url;

    public string Player_Sound1;
    public string Player_Sound2;
}
