/*
 * A panel for picking table options (stake, round count, payment mode, banker rule and multiplier)
 * and asking a server to create a table with them. Show fetches the option strings once through a
 * coroutine, stores them in GameSDK static fields, and SetDefaultDeskConfig splits them into lists
 * and selects the defaults. ToggleOnClick handles every toggle click, keeping one selection per
 * group and recording its index. CreatVIPDesk then uses those indexes to read the lists and posts
 * the joined values. Start must run first, because Hide and LoadDeskConfig use the wait indicator
 * it looks up.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LitJson;

public class UICreateDesk : MonoBehaviour
{
    /// <summary>
    /// Assigned in the constructor, so other code can reach the panel through UICreateDesk.Self.
    /// </summary>
    public static UICreateDesk Self;
    private GameObject btnOk;
    private GameObject btnClose;
    private GameObject btnTips;

    /// <summary>
    /// The array sizes fix how many options each group can show; SetDefaultDeskConfig indexes
    /// togDifen by lsDifen, so more than three stake values would overrun it.
    /// </summary>
    private UIToggle[] togDifen = new UIToggle[3];
    private UIToggle[] togJushu = new UIToggle[2];
    private UIToggle[] togPayType= new UIToggle[2];
    private UIToggle[] togBankerRule= new UIToggle[4];
    private UIToggle[] togRateType = new UIToggle[2];
    private UILabel[] lbJushu = new UILabel[2];
    private UILabel[] lbYuanbao = new UILabel[2];
    private UILabel[] lbRate = new UILabel[2];

    private UILabel lbIp;
    private GameObject objTipsContent;

    private LoadWaitMsg _UILoadWait;
    /// <summary>
    /// Each index points into the matching list, for example difenIndex into lsDifen. A
    /// paytypeIndex of 0 reads diamond costs from lsYuanbao and 1 reads them from lsAAYuanbao.
    /// </summary>
    private int difenIndex;
    private int jushuIndex;
    private int paytypeIndex;
    private int rateIndex;
    private int bankerIndex;

    /// <summary>
    /// Filled by SetDefaultDeskConfig from the GameSDK strings, one entry per '#'-separated field
    /// in server order. Show calls it only while lsDifen is empty, because the lists are added to
    /// and not replaced.
    /// </summary>
    private List<string> lsDifen = new List<string>();
    private List<string> lsJushu= new List<string>();
    private List<string> lsYuanbao = new List<string>();
    private List<string> lsAAYuanbao = new List<string>();
    private List<string> lsRateTypeArray = new List<string>();
    private List<string> lsIpLimit = new List<string>();
    private List<string> lsBankerArray = new List<string>();
    private List<string> lsPayType = new List<string>();

    /// <summary>
    /// Label colours for the chosen option and for the others in the same group.
    /// </summary>
    private Color32 selectedColor = new Color32(0xff, 0x6d, 0x15, 0xFF);
    private Color32 normalColor = new Color32(0x7d, 0x2f, 0x00, 0xFF);

    private bool isIpLimit = false;
    /// <summary>
    /// Set on the first Start, so the child lookups and listener wiring run only once.
    /// </summary>
    private bool isInit = false;
    
    UICreateDesk()
    {
        Self = this;      
    }

    public void Start()
    {
        if (!isInit)
        {
            isInit = true;
            btnOk = transform.FindChild("BtnCreat").gameObject;
            btnClose = transform.FindChild("BtnClose").gameObject;
            btnTips= transform.FindChild("BtnTips").gameObject;
            // The tips content is a child of the tips button; it starts hidden and TipsOnClick
            // flips it.
            objTipsContent = transform.FindChild("BtnTips/AAPay").gameObject;
            objTipsContent.SetActive(false);
            _UILoadWait = transform.FindChild("LoadWait").GetComponent<LoadWaitMsg>();
            _UILoadWait.Init();

            // The round, payment and multiplier groups each have exactly two toggles, so a single
            // loop of two wires all three groups.
            for (int i = 0; i < 2; i++)
            {
                togJushu[i] = transform.FindChild("Jushu/jushu" + i).GetComponent<UIToggle>();
                togPayType[i] = transform.FindChild("PayType/paytype" + i).GetComponent<UIToggle>();
                togRateType[i] = transform.FindChild("RateRule/rate" + i).GetComponent<UIToggle>();
                lbJushu[i] = transform.FindChild("Jushu/jushu" + i+"/Label").GetComponent<UILabel>();
                lbYuanbao[i] = transform.FindChild("PayType/paytype" + i + "/yuanbao").GetComponent<UILabel>();

                UIEventListener.Get(togRateType[i].gameObject).onClick = ToggleOnClick;
                UIEventListener.Get(togJushu[i].gameObject).onClick = ToggleOnClick;
                UIEventListener.Get(togPayType[i].gameObject).onClick = ToggleOnClick;
            }

            for (int i = 0; i < togDifen.Length; i++)
            {
                togDifen[i] = transform.Find("Difen/difen" + i).GetComponent<UIToggle>();
                UIEventListener.Get(togDifen[i].gameObject).onClick = ToggleOnClick;
                
            }

            for (int i = 0; i < togBankerRule.Length; i++)
            {
                togBankerRule[i] = transform.FindChild("BankerRule/rule" + i).GetComponent<UIToggle>();
                UIEventListener.Get(togBankerRule[i].gameObject).onClick = ToggleOnClick;
                
            }
            UIEventListener.Get(btnOk).onClick = CreatDeskOnClick;
            UIEventListener.Get(btnClose).onClick = CloseOnClick;
            UIEventListener.Get(btnTips).onClick = TipsOnClick;
            // Start ends by hiding the panel, so it stays closed until Show; this has to follow
            // the _UILoadWait lookup because Hide uses it.
            Hide();
        }
    }

    public void Show()
    {
        gameObject.SetActive(true);
        // The configuration is fetched only while the cached default string is empty, so later
        // openings reuse the values already stored in GameSDK; a panel that has not filled its
        // lists yet fills them from those values.
        if (string.IsNullOrEmpty(GameSDK.lsDefault))
        {
            LoadDeskConfig();
        }
        else if (lsDifen.Count == 0)
        {
            SetDefaultDeskConfig();
        }
    }

    public void Hide()
    {
        // Stopping coroutines cancels a pending config or create request, so a reply that arrives
        // after closing has no effect.
        StopAllCoroutines();
        isIpLimit = false;
        _UILoadWait.HideUI();
        transform.gameObject.SetActive(false);
    }

    /// <summary>
    /// 请求房间配置
    /// </summary>
    void LoadDeskConfig()
    {
        // After 15 seconds with no reply, the callback stops the request, removes the indicator
        // and shows a failure box whose confirm action closes the panel.
        _UILoadWait.ShowWaitingMsg(string.Empty, 15, delegate ()
        {
            StopAllCoroutines();
            _UILoadWait.HideUI();
            UIMsgBox.ShowMsgBox("[7D2F00FF]读取配置失败[-]", delegate ()
            {
                Hide();
            });
        });
        StartCoroutine(LoadDeskConfigIE());
    }

    /// <summary>
    /// Posts the game id to the config URL and copies the type-6 record's fields into GameSDK, then
    /// builds the panel from them.
    /// </summary>
    IEnumerator LoadDeskConfigIE()
    {
        WWWForm form = new WWWForm();
        print("GameId:"+GameConfig.GameId);
        form.AddField("gameid", GameConfig.GameId);
        WWW www = new WWW(GameConfig.URL_InitDeskConfig, form);
        print(GameConfig.URL_InitDeskConfig);
        yield return www;

        // The indicator is removed once any reply or error arrives, before the reply is checked.
        _UILoadWait.HideUI();
        Debug.Log("LoadDeskConfig:" + www.text);
        // An error or an empty body is taken as a failed request; a body that is not "200" or has
        // no records only hides the wait indicator and shows no message.
        if (string.IsNullOrEmpty(www.error) && !string.IsNullOrEmpty(www.text))
        {
            JsonData jsd = JsonMapper.ToObject(www.text);
            string result = jsd["result"].ToString();
            if (result.Equals("200"))
            {
                JsonData jsdArray = jsd["record"];

                if (jsdArray != null)
                {
                    if (jsdArray.IsArray)
                    {
                        if (jsdArray.Count > 0)
                        {
                            for (int i = 0; i < jsdArray.Count; i++)
                            {
                                JsonData jsdList = jsdArray[i];
                                string playType = jsdList["type"].ToString();
                                // Only type 6 carries the option strings and is the type sent when
                                // creating a table; other types are just logged and leave the
                                // cached values unchanged.
                                if (int.Parse(playType) == 6)
                                {
                                    GameSDK.playType = playType;
                                    // The fields args1 to args8 map in order to stake, rounds,
                                    // diamond cost, banker rules, multipliers, defaults, payment
                                    // values and per-person diamond cost.
                                    GameSDK.lsDifen = jsdList["args1"].ToString();
                                    GameSDK.lsJushu = jsdList["args2"].ToString();
                                    GameSDK.lsYuanbao = jsdList["args3"].ToString();
                                    GameSDK.lsBankerType= jsdList["args4"].ToString();
                                    GameSDK.lsRateType= jsdList["args5"].ToString();
                                    GameSDK.lsDefault = jsdList["args6"].ToString();
                                    GameSDK.lsPayType = jsdList["args7"].ToString();
                                    GameSDK.lsAAYuanbao = jsdList["args8"].ToString();
                                
                                }
                                else
                                {
                                    Debug.LogError("请求创建配置出错 type:" + playType);
                                }
                            }
                            // Runs once after the loop, for any non-empty record array, whether or
                            // not a type-6 entry was found.
                            SetDefaultDeskConfig();
                        }
                    }
                }
            }
        }
        else
        {
            Debug.LogError("请求创建配置出错 :" + www.error);
            Hide();
            UIMsgBox.ShowMsgBox("[7D2F00FF]读取房间配置失败[-]");
        }
    }
    /// <summary>
    /// 设置房间配置
    /// </summary>
    void SetDefaultDeskConfig()
    {
        // Each string is split on '#'; for example "1#2#3" adds "1", "2" and "3" as three entries.
        string[] buf = GameSDK.lsDifen.Split(new char[] { '#' });
        for (int i = 0; i < buf.Length; i++)
        {
            lsDifen.Add(buf[i]);
        }
        string[] buf1 = GameSDK.lsJushu.Split(new char[] { '#' });
        for (int i = 0; i < buf1.Length; i++)
        {
            lsJushu.Add(buf1[i]);
        }
        string[] buf2 = GameSDK.lsYuanbao.Split(new char[] { '#' });
        for (int i = 0; i < buf2.Length; i++)
        {
            lsYuanbao.Add(buf2[i]);
            
        }
        string[] buf3 = GameSDK.lsPayType.Split(new char[] { '#' });
        for (int i = 0; i < buf3.Length; i++)
        {
            lsPayType.Add(buf3[i]);

        }
        string[] buf4 = GameSDK.lsAAYuanbao.Split(new char[] { '#' });
        for (int i = 0; i < buf4.Length; i++)
        {
            lsAAYuanbao.Add(buf4[i]);

        }
        string[] buf5 = GameSDK.lsRateType.Split(new char[] { '#' });
        for (int i = 0; i < buf5.Length; i++)
        {
            lsRateTypeArray.Add(buf5[i]);
        }
        string[] buf6 = GameSDK.lsBankerType.Split(new char[] { '#' });
        for (int i = 0; i < buf6.Length; i++)
        {
            lsBankerArray.Add(buf6[i]);
        }
       
        // The default string is '#'-separated: index 1 is the stake, 2 the round count, 3 a
        // diamond value that is not used, 4 the banker-rule index, 5 the multiplier
        // index, and the optional 6 is a one-based payment mode. Fewer than six fields leaves
        // every toggle unset.
        string[] bufArray = GameSDK.lsDefault.Split(new char[] { '#' });
        if (bufArray.Length > 5)
        {
            // The stake default is matched by value; GetIndexByList falls back to 0 when the value
            // is not in the list.
            string itype = bufArray[1];
            difenIndex = GetIndexByList(itype, lsDifen);
            ToggleOnClick(togDifen[difenIndex].gameObject);

            string jushu = bufArray[2];
            
            jushuIndex = GetIndexByList(jushu, lsJushu);
            for (int i = 0; i < lsDifen.Count; i++)
            {
                // Each stake label shows the value and its double; for example "5" becomes "5/10".
                // int.Parse throws if an entry is not numeric.
                Utility.FindChild(togDifen[i], "Label").GetComponent<UILabel>().text = lsDifen[i] + "/" + (int.Parse(lsDifen[i])*2);
                togDifen[i].gameObject.SetActive(true);
            }
            // Stake toggles beyond the number of configured values are hidden.
            for (int i = lsDifen.Count; i < togDifen.Length; i++)
            {
                togDifen[i].gameObject.SetActive(false);
            }
            // Every round toggle is cleared first. Only the default one is selected, through
            // ToggleOnClick, which also colours its label and updates the diamond labels.
            for (int i = 0; i < lbJushu.Length; i++)
            {
                togJushu[i].value = false;
                if (i<lsJushu.Count)
                {
                    lbJushu[i].text = string.Format("{0}局", lsJushu[i]);
                    if (jushuIndex ==i)
                    {
                        ToggleOnClick(togJushu[i].gameObject);
                    }
                }
            }
            //消耗钻石的地方，都显示局数对应的消耗
            for (int i = 0; i < lbYuanbao.Length; i++)
            {
                // Label 0 shows the total cost from lsYuanbao for the chosen round count, and
                // label 1 shows the per-person cost from lsAAYuanbao.
                lbYuanbao[i].text = string.Format(i == 0 ? "({0}个钻石)" : "(每人{0}个钻石)", i == 0 ? lsYuanbao[jushuIndex]:lsAAYuanbao[jushuIndex]);
            }
            string banker = bufArray[4];
            // Unlike stake and rounds, the banker and multiplier defaults are taken as toggle
            // indexes directly, not looked up by value.
            bankerIndex = int.Parse(banker);
            ToggleOnClick(togBankerRule[bankerIndex].gameObject);

            string rate = bufArray[5];
            rateIndex = int.Parse(rate);
            ToggleOnClick(togRateType[rateIndex].gameObject);
            // The payment field is one-based: "2" gives index 1, the per-person mode. When the
            // field is missing, "1" is used, which gives index 0.
            string payType = (bufArray.Length>6)?bufArray[6]:"1";
            paytypeIndex = int.Parse(payType) - 1;
            ToggleOnClick(togPayType[paytypeIndex].gameObject);
        }
    }

    /// <summary>
    /// Linear search for an exact string match. It returns 0 when nothing matches or the list is
    /// empty, so an unknown default selects the first option.
    /// </summary>
    int GetIndexByList(string str, List<string> strList)
    {
        for (int i = 0; i < strList.Count; i++)
        {
            if (str.Equals(strList[i]))
            {
                return i;
            }
        }
        return 0;
    }

    /// <summary>
    /// Handles clicks and is also called in code to set defaults. It finds the group whose toggle
    /// is go, clears that whole group, then sets and colours the one toggle and stores its index.
    /// The other groups stay unchanged, and an object in no group changes nothing.
    /// </summary>
    void ToggleOnClick(GameObject go)
    {

        for (int i = 0; i < togJushu.Length; i++)
        {
            if (go == togJushu[i].gameObject)
            {
                for (int j = 0; j < togJushu.Length; j++)
                {
                    togJushu[j].value = false;
                    Utility.FindChild(togJushu[j], "Label").GetComponent<UILabel>().color = normalColor;
                }
                togJushu[i].value = true;
                Utility.FindChild(togJushu[i], "Label").GetComponent<UILabel>().color = selectedColor;
                jushuIndex = i;

                // Diamond costs depend on the round count, so changing rounds rewrites both cost
                // labels, whichever payment mode is chosen.
                for (int j = 0; j < lbYuanbao.Length; j++) 
                    {
                        lbYuanbao[j].text = string.Format(j == 0 ? "({0}个钻石)" : "(每人{0}个钻石)", j == 0 ? lsYuanbao[jushuIndex] : lsAAYuanbao[jushuIndex]);
                    }
            }
        }
        for (int i = 0; i < togPayType.Length; i++)
        {
            if (go == togPayType[i].gameObject)
            {
                for (int j = 0; j < togPayType.Length; j++)
                {
                    togPayType[j].value = false;
                    Utility.FindChild(togPayType[j], "Label").GetComponent<UILabel>().color = normalColor;
                    Utility.FindChild(togPayType[j], "yuanbao").GetComponent<UILabel>().color = normalColor;
                }
                togPayType[i].value = true;
                Utility.FindChild(togPayType[i], "Label").GetComponent<UILabel>().color = selectedColor;
                Utility.FindChild(togPayType[i], "yuanbao").GetComponent<UILabel>().color = selectedColor;
                paytypeIndex = i;
            }
        }
        for (int i = 0; i < togDifen.Length; i++)
        {
            if (go == togDifen[i].gameObject)
            {
                for (int j = 0; j < togDifen.Length; j++)
                {
                    togDifen[j].value = false;
                    Utility.FindChild(togDifen[j], "Label").GetComponent<UILabel>().color = normalColor;
                }
                togDifen[i].value = true;
                Utility.FindChild(togDifen[i], "Label").GetComponent<UILabel>().color = selectedColor;
                difenIndex = i;
            }
        }
        for (int i = 0; i < togRateType.Length; i++)
        {
            if (go == togRateType[i].gameObject)
            {
                for (int j = 0; j < togRateType.Length; j++)
                {
                    togRateType[j].value = false;
                    // Multiplier toggles keep their text one level deeper, at "Label/Label".
                    Utility.FindChild(togRateType[j], "Label/Label").GetComponent<UILabel>().color = normalColor;
                }
                togRateType[i].value = true;
                Utility.FindChild(togRateType[i], "Label/Label").GetComponent<UILabel>().color = selectedColor;
                rateIndex = i;
            }
        }
        for (int i = 0; i < togBankerRule.Length; i++)
        {
            if (go == togBankerRule[i].gameObject)
            {
                for (int j = 0; j < togBankerRule.Length; j++)
                {
                    togBankerRule[j].value = false;
                    Utility.FindChild(togBankerRule[j], "Label").GetComponent<UILabel>().color = normalColor;
                }
                togBankerRule[i].value = true;
                Utility.FindChild(togBankerRule[i], "Label").GetComponent<UILabel>().color = selectedColor;
                bankerIndex = i;
            }
        }
    }
    
    void CreatDeskOnClick(GameObject go)
    {
        // The 15-second timeout reports a network failure and stops the request, leaving the panel
        // open for another try.
        SoundHelper.Self.PlayOneShot("btnclick", SoundType.uiSound, 0);
        // If no reply arrives within 15 seconds, the request is abandoned, so a late reply neither
        // joins nor shows the table.
        _UILoadWait.ShowWaitingMsg(string.Empty, 15, delegate ()
        {
            StopAllCoroutines();
            UIMsgBox.ShowMsgBox("[7D2F00FF]网络连接异常，无法创建房间。请检查网络连接[-]");
            _UILoadWait.HideUI();
        });
        StartCoroutine(CreatVIPDesk());
    }
    IEnumerator CreatVIPDesk()
    {
        WWWForm form = new WWWForm();
        form.AddField("gameid", GameConfig.GameId);
        form.AddField("username", GameSDK.GetUid(MessageLogic.MyGameInfo.userid));
        // groupid, tableName and bnear are always sent as "0".
        form.AddField("groupid", "0");
        form.AddField("tableName", "0");
        form.AddField("bnear", "0");

        print("牛牛类型#选庄类型#倍率类型#底分#局数#钻石#支付类型#ip限制");
        // Field order matches the header printed above, with a literal 0 at the end. The cost
        // depends on the payment mode; for example, paytypeIndex 1 with jushuIndex 0 sends
        // lsAAYuanbao[0]. The payment value is lsPayType[paytypeIndex], not the index.
        string args = GameSDK.playType + "#" + lsBankerArray[bankerIndex] + "#" + lsRateTypeArray[rateIndex] + "#" + lsDifen[difenIndex] + "#" + lsJushu[jushuIndex] + "#" +
        (paytypeIndex==0?lsYuanbao[jushuIndex]:lsAAYuanbao[jushuIndex]) + "#" + lsPayType[paytypeIndex] + "#" + 0;
        print("发送创建房间数据:" + args);
        form.AddField("arguments", args);

        WWW www = new WWW(GameConfig.URL_CreatDesk, form);
        yield return www;

        if (!string.IsNullOrEmpty(www.error))
        {
            _UILoadWait.HideUI();
            Debug.LogError("CreatVIPDesk Error :" + www.text);
            UIMsgBox.ShowMsgBox("[7D2F00FF]网络连接异常，无法创建房间。请检查网络连接[-]");
        }
        else
        {
            Debug.Log("CreatVIPDesk result=" + www.text);
            JsonData jsd = JsonMapper.ToObject(www.text);
            string result = jsd["result"].ToString();
            if (result.Equals("200"))
            {
                // On success the record is a key passed to SendMsg_2_106, and the chosen
                // multiplier is parsed as an int for UIPatternTip. The wait indicator is not
                // hidden here.
                string key = jsd["record"].ToString();
                MessageLogic.SendMsg_2_106(key);
                UIPatternTip.Self.SetRate(int.Parse(lsRateTypeArray[rateIndex]));

            }
            else
            {
                _UILoadWait.HideUI();
                // Codes 90003, 90004 and 90001 close the panel. 90005 and unknown codes leave it
                // open so the player can try again. For 90001, confirming the message opens the
                // shop.
                if (result.Equals("90003"))
                {
                    UIMsgBox.ShowMsgBox("[7D2F00FF]您创建的牌桌数量已达上限。[-]");
                    Hide();
                }
                else if (result.Equals("90004"))
                {
                    UIMsgBox.ShowMsgBox("[7D2F00FF]服务器即将进行升级，请您稍事休息。[-]");
                    Hide();
                }
                else if (result.Equals("90001"))
                {
                    UIMsgBox.ShowMsgBox("[7D2F00FF]您当前钻石不足，无法创建房间。[-]", () => UIShop.Self.Show());
                    Hide();
                }
                else if (result.Equals("90005"))
                {
                    UIMsgBox.ShowMsgBox("[7D2F00FF]网络连接异常，无法创建房间。请检查网络连接。[-]");
                }
                else
                {
                    UIMsgBox.ShowMsgBox("[7D2F00FF]创建牌桌失败。[-]");
                }
                
            }
        }
    }
    void CloseOnClick(GameObject go)
    {
        SoundHelper.Self.PlayOneShot("btnclick", SoundType.uiSound, 0);
        Hide();
    }
    
    void TipsOnClick(GameObject go)
    {
        // Each click flips the tips content between shown and hidden.
        objTipsContent.SetActive(!objTipsContent.activeSelf);
    }
}
