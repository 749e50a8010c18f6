/*
 * Runs a room-creation dialog. Start looks up every toggle, label and button under the dialog's
 * transform once, sends every option click to ToggleOnClick, and then hides the dialog. Show
 * either fetches the game-type config from the server through LoadDeskConfigIE, or builds the
 * options from the '#'-joined strings GameSDK already holds; SetDefaultDeskConfig splits those
 * strings into per-option lists, reveals the matching toggles and simulates clicks to select the
 * defaults. ToggleOnClick keeps one selected index per radio group, and CreatVIPDesk reads those
 * indices against the lists to post the creation request. Both requests run as coroutines under a
 * 15-second wait indicator, and Hide stops them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using UnityEngine;

public class UICreateDesk2 : MonoBehaviour
{
    /// <summary>
    /// Assigned in the constructor, so other code reaches the most recently constructed dialog
    /// through this field.
    /// </summary>
    public static UICreateDesk2 Self;
    private GameObject btnOk;
    private GameObject btnClose;
    private GameObject btnTips;
    private GameObject objTipsContent;
    private GameObject objBaseScore;

    /// <summary>
    /// Selected position within each radio group. difenIndex, jushuIndex, paytypeIndex and
    /// rateIndex index into lsDifen, lsJushu, lsPayType and lsRateTypeArray. bankerIndex and
    /// baseScoreIndex are sent as the raw toggle positions.
    /// </summary>
    private int difenIndex;
    private int jushuIndex;
    private int paytypeIndex;
    private int rateIndex;
    private int bankerIndex;
    private int baseScoreIndex;

    /// <summary>
    /// The array lengths fix how many options each group can hold. Start fills every slot from
    /// children whose names end in the slot number. SetDefaultDeskConfig indexes these arrays with
    /// counts and values taken from the server strings, so no server list may be longer than its
    /// array.
    /// </summary>
    private UIToggle[] togDifen = new UIToggle[3];
    private UIToggle[] togJushu = new UIToggle[3];
    private UIToggle[] togPayType = new UIToggle[2];
    private UIToggle[] togBankerBaseScore = new UIToggle[4];
    private UIToggle[] togBankerRule = new UIToggle[5];
    private UIToggle[] togRateType = new UIToggle[2];
    private UIToggle[] togSpecialPatternType = new UIToggle[3];
    private UIToggle[] togLaizi = new UIToggle[2];
    private UIToggle togBanEnterWhileStart = new UIToggle();

    private UILabel[] lbJushu = new UILabel[3];
    private UILabel[] lbYuanbao = new UILabel[2];
    private UILabel[] lbRate = new UILabel[2];
    private UILabel lbIp;
    private UILabel[] lbBankerBaseScore = new UILabel[4];
    private UILabel lbBankerTypeDescription;

    private UIGrid gdBankerRule;

    /// <summary>
    /// Filled once by SetDefaultDeskConfig, one entry per '#'-separated field. lsYuanbao and
    /// lsAAYuanbao are read at jushuIndex, so each needs at least as many entries as lsJushu.
    /// </summary>
    private List<string> lsDifen = new List<string>();
    private List<string> lsJushu = new List<string>();
    private List<string> lsYuanbao = new List<string>();
    private List<string> lsAAYuanbao = new List<string>();

    private List<string> lsBankerBaseScore = new List<string>();
    private List<string> lsRateTypeArray = new List<string>();
    private List<string> lsIpLimit = new List<string>();
    private List<string> lsPayType = new List<string>();

    private LoadWaitMsg _UILoadWait;

    /// <summary>
    /// Label colours for the chosen option and for the others; every group recolours its labels
    /// with these on each click.
    /// </summary>
    private Color32 selectedColor = new Color32(0xFF, 0x6D, 0x15, 0xFF);
    private Color32 normalColor = new Color32(0x7D, 0x2F, 0x00, 0xFF);
    /// <summary>
    /// Guards Start, so a second call does not look up the widgets or bind the handlers again.
    /// </summary>
    private bool isInit = false;

    /// <summary>
    /// Runs when the component is created, so Self points at this instance before Start.
    /// </summary>
    private UICreateDesk2()
    {
        Self = this;
    }
    /// <summary>
    /// Every child path used below must exist under this transform, because each lookup is followed
    /// directly by gameObject or GetComponent.
    /// </summary>
    public void Start()
    {
        if (!isInit)
        {
            isInit = true;
            btnOk = transform.FindChild("BtnCreat").gameObject;
            btnClose = transform.FindChild("BtnClose").gameObject;
            btnTips = transform.FindChild("BtnTips").gameObject;
            lbBankerTypeDescription = transform.FindChild("LabelDescription").GetComponent<UILabel>();
            objTipsContent = transform.FindChild("BtnTips/AAPay").gameObject;
			// The tips content starts hidden; TipsOnClick shows and hides it.
			objTipsContent.SetActive (false);
            objBaseScore = transform.FindChild("BankerOriginScore").gameObject;

            _UILoadWait= transform.Find("LoadWait").GetComponent<LoadWaitMsg>();
            // The wait indicator must be initialised before Hide runs at the end of Start, because
            // Hide calls HideUI on it.
            _UILoadWait.Init();

            // The pay type, rate and wildcard groups each have two options, so one loop fills all
            // three groups, along with the pay type price labels.
            for (int i = 0; i < 2; i++)
            {
                togPayType[i] = transform.FindChild("PayType/paytype" + i).GetComponent<UIToggle>();
                togRateType[i] = transform.FindChild("RateRule/rate" + i).GetComponent<UIToggle>();
                togLaizi[i] = transform.FindChild("Laizi/type" + i).GetComponent<UIToggle>();

                lbYuanbao[i] = transform.FindChild("PayType/paytype" + i + "/yuanbao").GetComponent<UILabel>();

                // All option clicks share ToggleOnClick, which finds the clicked group by
                // comparing the GameObject against every stored toggle.
                UIEventListener.Get(togRateType[i].gameObject).onClick = ToggleOnClick;
                UIEventListener.Get(togPayType[i].gameObject).onClick = ToggleOnClick;
                UIEventListener.Get(togLaizi[i].gameObject).onClick = ToggleOnClick;
            }

            // The special pattern and round groups have three options each; each round toggle also
            // keeps its label for the round count text.
            for (int i = 0; i < 3; i++)
            {
                togSpecialPatternType[i] = transform.FindChild("SpecialPatternType/type" + i).GetComponent<UIToggle>();
                togJushu[i] = transform.FindChild("Jushu/jushu" + i).GetComponent<UIToggle>();
                lbJushu[i] = transform.FindChild("Jushu/jushu" + i + "/Label").GetComponent<UILabel>();

                UIEventListener.Get(togJushu[i].gameObject).onClick = ToggleOnClick;
                UIEventListener.Get(togSpecialPatternType[i].gameObject).onClick = ToggleOnClick;
            }

            for (int i = 0; i < 4; i++)
            {
                // The four banker base score toggles live under BankerOriginScore, the panel that
                // SetBaseScore shows and hides.
                togBankerBaseScore[i] = transform.FindChild("BankerOriginScore/difen" + i).GetComponent<UIToggle>();
                lbBankerBaseScore[i] = togBankerBaseScore[i].transform.FindChild("Label").GetComponent<UILabel>();
                UIEventListener.Get(togBankerBaseScore[i].gameObject).onClick = ToggleOnClick;
            }

            for (int i = 0; i < togDifen.Length; i++)
            {
                togDifen[i] = transform.Find("Difen/difen" + i).GetComponent<UIToggle>();
                UIEventListener.Get(togDifen[i].gameObject).onClick = ToggleOnClick;
            }

            for (int i = 0; i < togBankerRule.Length; i++)
            {
                gdBankerRule = transform.FindChild("Left/BankerRule").GetComponent<UIGrid>();
                togBankerRule[i] = gdBankerRule.transform.FindChild("rule" + i).GetComponent<UIToggle>();
                UIEventListener.Get(togBankerRule[i].gameObject).onClick = ToggleOnClick;
            }

            togBanEnterWhileStart = transform.Find("BanEnterWhileStart").GetComponent<UIToggle>();
            UIEventListener.Get(togBanEnterWhileStart.gameObject).onClick = ToggleOnClick;

            // Only the create, close and tips buttons get their own handlers.
            UIEventListener.Get(btnOk).onClick = CreatDeskOnClick;
            UIEventListener.Get(btnClose).onClick = CloseOnClick;
            UIEventListener.Get(btnTips).onClick=TipsOnClick;

            // Hiding at the end leaves the dialog closed until Show is called.
            Hide();
        }
    }

    public void Show()
    {
        // The object is activated first because LoadDeskConfig starts a coroutine, and Unity can
        // only start coroutines on an active object.
        gameObject.SetActive(true);
        // Config is fetched only while lsDefault is empty; a dialog that has not filled its lists
        // yet fills them from the cached values.
        if (string.IsNullOrEmpty(GameSDK.lsDefault))//判断是否进游戏赋值结果,没赋值，重新请求
        {
            LoadDeskConfig();
        }
        else if (lsDifen.Count == 0)
        {
            // lsDifen stands for all the lists: once it is filled, later Show calls skip the
            // rebuild, so values are not appended twice and earlier selections remain.
            SetDefaultDeskConfig();
        }
    }

    public void Hide()
    {
        // Stopping the coroutines drops any pending request, so its reply is not handled after the
        // dialog closes.
        StopAllCoroutines();
        _UILoadWait.HideUI();
        gameObject.SetActive(false);
    }

    //创建房间
    void CreatDeskOnClick(GameObject go)
    {   
        SoundHelper.Self.PlayOneShot("btnclick", SoundType.uiSound);
        // If no reply comes within 15 seconds, the request is dropped, the network error is shown
        // and the wait indicator is removed.
        _UILoadWait.ShowWaitingMsg("", 15f, () =>
        {
            StopAllCoroutines();
            UIMsgBox.ShowMsgBox("[7D2F00FF]" + "网络连接异常，无法创建房间。请检查网络连接" + "[-]");

            _UILoadWait.HideUI();
        });
        // On failure the coroutine removes the wait indicator itself; on success it leaves the
        // indicator up while the join message is sent.
        StartCoroutine(CreatVIPDesk());
    }

    //关闭创建房间
    void CloseOnClick(GameObject go)
    {
        SoundHelper.Self.PlayOneShot("btnclick", SoundType.uiSound);
        Hide();
    }

    private void TipsOnClick(GameObject go)
    {
        // Each press flips the tips content between shown and hidden.
        objTipsContent.SetActive(!objTipsContent.activeSelf);
    }

    #region 单按钮逻辑处理
    //改变按钮状态
    void ToggleOnClick(GameObject go)
    {
        //局数切换
        for (int i = 0; i < togJushu.Length; i++)
        {
            // The groups are scanned in turn; the clicked object matches at most one stored
            // toggle, so only that group changes. Each radio group clears every toggle and label
            // first and then sets the clicked one, so exactly one option stays on.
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
                // The price labels follow the round count. Label 0 shows the total from lsYuanbao
                // and label 1 the per-person price from lsAAYuanbao, both at jushuIndex. For
                // example, jushuIndex 1 with lsYuanbao ["2","3"] shows 3 as the total. Both lists
                // must already be filled when this runs.
                for (int j = 0; j < lbYuanbao.Length; j++)
                {
                    lbYuanbao[j].text = string.Format(j == 0? "({0}个钻石)": "(每人{0}个钻石)", j == 0 ? lsYuanbao[jushuIndex] : lsAAYuanbao[jushuIndex]);
                }
            }
        }

        //付费切换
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
                // The toggle position is also the lsPayType index used when the table is created.
                // The server's pay type list is therefore expected in toggle order: "1#2" maps
                // toggle 0 to "1".
                paytypeIndex = i;
            }
        }

        //底分切换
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

        //上庄底分切换
        for (int i = 0; i < togBankerBaseScore.Length; i++)
        {
            if (go == togBankerBaseScore[i].gameObject)
            {
                for (int j = 0; j < togBankerBaseScore.Length; j++)
                {
                    togBankerBaseScore[j].value = false;
                    Utility.FindChild(togBankerBaseScore[j], "Label").GetComponent<UILabel>().color = normalColor;
                }
                togBankerBaseScore[i].value = true;
                Utility.FindChild(togBankerBaseScore[i], "Label").GetComponent<UILabel>().color = selectedColor;
                // Position 0 is the option labelled as none in SetDefaultDeskConfig; the position
                // itself is what gets sent.
                baseScoreIndex = i;
            }
        }

        //倍率切换
        for (int i = 0; i < togRateType.Length; i++)
        {
            if (go == togRateType[i].gameObject)
            {
                for (int j = 0; j < togRateType.Length; j++)
                {
                    togRateType[j].value = false;
                    // The rate option's visible text sits one level deeper, at Label/Label, unlike
                    // the other groups.
                    Utility.FindChild(togRateType[j], "Label/Label").GetComponent<UILabel>().color = normalColor;
                }
                togRateType[i].value = true;
                Utility.FindChild(togRateType[i], "Label/Label").GetComponent<UILabel>().color = selectedColor;
                rateIndex = i;
            }
        }

        //坐庄切换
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

                // Every rule clears the description. Only rule 2 shows the banker base score
                // panel; the other rules hide it.
                switch (i)
                {
                    case 0:
                        lbBankerTypeDescription.text = string.Empty;
                        SetBaseScore(false);
                        break;
                    case 1:
                        lbBankerTypeDescription.text = string.Empty;
                        SetBaseScore(false);
                        break;
                    case 2:
                        lbBankerTypeDescription.text = string.Empty;
                        SetBaseScore(true);
                        break;
                    case 3:
                        lbBankerTypeDescription.text = string.Empty;
                        SetBaseScore(false);
                        break;
                    case 4:
                        lbBankerTypeDescription.text = string.Empty;
                        SetBaseScore(false);
                        break;
                }
            }
        }
        //癞子
        for (int i = 0; i < togLaizi.Length; i++)
        {
            if (go == togLaizi[i].gameObject)
            {
                // The wildcard, special pattern and ban-entry toggles are independent checkboxes,
                // so only the clicked label is recoloured to match the toggle's current value.
                Utility.FindChild(togLaizi[i], "Label").GetComponent<UILabel>().color = togLaizi[i].value ? selectedColor : normalColor;
            }
        }

        //特殊牌型
        for (int i = 0; i < togSpecialPatternType.Length; i++)
        {
            if (go == togSpecialPatternType[i].gameObject)
            {
                Utility.FindChild(togSpecialPatternType[i], "Label").GetComponent<UILabel>().color = togSpecialPatternType[i].value ? selectedColor : normalColor;
            }
        }
        //开始后禁止加入
        if (go == togBanEnterWhileStart.gameObject)
        {
            Utility.FindChild(togBanEnterWhileStart, "Label").GetComponent<UILabel>().color = togBanEnterWhileStart.value ? selectedColor : normalColor;
        }

     }
    #endregion
    //post参数创建vip房间
    IEnumerator CreatVIPDesk()
    {
        WWWForm form = new WWWForm();
        // gameid and username identify the requester; groupid, tableName and bnear are always sent
        // as "0".
        form.AddField("gameid",GameConfig.GameId);
        form.AddField("username", GameSDK.GetUid(MessageLogic.MyGameInfo.userid));
        form.AddField("groupid", "0");
        form.AddField("tableName", "0");
        form.AddField("bnear", "0");
        Debug.Log("牛牛类型#选庄类型#倍率类型#底分#局数#钻石#支付类型#ip限制#上庄底分#特殊牌型#癞子#开始后禁止加入");
        // Fields are joined with '#' in this order: play type, banker (the chosen rule's toggle
        // index, which is its type), rate, base score, rounds, diamonds, pay type, a fixed "0" for
        // the ip limit, banker base score, special patterns, wildcards and ban-entry-after-start.
        // For example, 6, 2, "1", "1", "10", "3", "1" with nothing else chosen gives
        // "6#2#1#1#10#3#1#0#0#0#0#0".
        string args = GameSDK.playType + "#" + bankerIndex + "#" + lsRateTypeArray[rateIndex] + "#"
                      + lsDifen[difenIndex] + "#" + lsJushu[jushuIndex] + "#"
                      + (paytypeIndex == 0 ? lsYuanbao[jushuIndex] : lsAAYuanbao[jushuIndex]) + "#"
                      + lsPayType[paytypeIndex] + "#" + "0" + "#"
                      + baseScoreIndex + "#" + GetSpecialPatternSetting() + "#" + GetLaiziSetting() + "#"
                      + (togBanEnterWhileStart.value ? 1 : 0);

        Debug.Log("发送创建房间数据:" + args);
        form.AddField("arguments", args);

        WWW www = new WWW(GameConfig.URL_CreatDesk, form);

        // Suspends until the server answers or the transfer fails; the 15-second timeout can stop
        // the coroutine before then.
        yield return www;

        if (!string.IsNullOrEmpty(www.error))
        {
            // A transport error removes the wait indicator and shows a network message, but leaves
            // the dialog open.
            _UILoadWait.HideUI();
            Debug.LogError("CreatVIPDesk Error :" + www.text);
            UIMsgBox.ShowMsgBox("[7D2F00FF]" + "网络连接异常，无法创建房间。请检查网络连接" + "[-]");
            yield break;
        }
        else
        {
            Debug.Log("CreatVIPDesk result=" + www.text);
            // The body must be JSON with a result field. A "200" result carries the new table key
            // in record, which is passed on through MessageLogic.SendMsg_2_106.
            JsonData jsdArray = JsonMapper.ToObject(www.text);
            string result = jsdArray["result"].ToString();
            if (result.Equals("200"))
            {
                string key = jsdArray["record"].ToString();
                MessageLogic.SendMsg_2_106(key);
                // The chosen rate string is parsed as an int here, so rate values must be numeric.
                UIPatternTip.Self.SetRate(int.Parse(lsRateTypeArray[rateIndex]));
            }
            else
            {
                _UILoadWait.HideUI();
                // Three listed result codes each show their own message and close the dialog; the
                // insufficient-diamonds message opens the shop from its callback. Any other code
                // shows a generic failure and keeps the dialog open for another try.
                if (result.Equals("90003"))
                {
                    UIMsgBox.ShowMsgBox("[7D2F00FF]" + "您创建的牌桌数量已达上限。" + "[-]");
                    Hide();
                }
                else if(result.Equals("90004"))
                {
                    UIMsgBox.ShowMsgBox("[7D2F00FF]" + "服务器即将进行维护，请您稍事休息。" + "[-]");
                    Hide();
                }
                else if(result.Equals("90001"))
                {
                    UIMsgBox.ShowMsgBox("[7D2F00FF]" + "您当前钻石不足，无法创建房间。" + "[-]", () =>
                    {
                        UIShop.Self.Show();
                    });
                    Hide();
                }
                else
                {
                    UIMsgBox.ShowMsgBox("[7D2F00FF]" + "创建牌桌失败。" + "[-]");
                }
            }
        }
    }

    #region【服务器拉取房间参数】
    #region 拉房间配置
    private void LoadDeskConfig()
    {
        // Uses the same 15-second guard as creation; on timeout the message box is given Hide as
        // its callback.
        _UILoadWait.ShowWaitingMsg("", 15f, () =>
        {
            StopAllCoroutines();
            _UILoadWait.HideUI();
            UIMsgBox.ShowMsgBox("[7D2F00FF]" + "读取配置失败" + "[-]", Hide);
        });
        StartCoroutine(LoadDeskConfigIE());
    }

    //拉取玩法参数
    IEnumerator LoadDeskConfigIE()
    {
        WWWForm form = new WWWForm();
        Debug.Log("GameId:" + GameConfig.GameId);
        form.AddField("gameid", GameConfig.GameId);

        WWW www = new WWW(GameConfig.URL_InitDeskConfig, form);
        Debug.Log(GameConfig.URL_InitDeskConfig);
        yield return www;
        // The indicator is removed as soon as the reply arrives, before parsing, so it is gone
        // whatever the outcome.
        _UILoadWait.HideUI();
        Debug.Log("LoadDeskConfig:" + www.text);
        // Only an error or an empty body counts as a failed load; a non-200 result or an empty
        // record list leaves the dialog open with no defaults set.
        if (string.IsNullOrEmpty(www.error) && !string.IsNullOrEmpty(www.text))
        {
            // type      房间类型
            // args1     底分
            // args2     局数
            // args3     钻石数量(局数对应钻石)
            // args4     坐庄类型
            // args5     倍率类型
            // args6     缺省参数
            // args7     支付类型
            // args8     钻石数量(Aa制)

            JsonData jsdArray = JsonMapper.ToObject(www.text);
            string result = jsdArray["result"].ToString();
            if (result.Equals("200"))
            {
                JsonData jsdList = jsdArray["record"];

                if (jsdList != null && jsdList.IsArray && jsdList.Count > 0)
                {
                    // Every record is scanned; a later type-6 record overwrites the values of an
                    // earlier one.
                    for (int i = 0; i < jsdList.Count; i++)
                    {
                        JsonData jsd = jsdList[i];
                        //获取类型
                        string playType = jsd["type"].ToString();
                        // Only type 6 fills the option strings and is the type sent on creation.
                        if (int.Parse(playType) == 6)
                        {
                            GameSDK.playType = playType;
                            GameSDK.lsDifen = jsd["args1"].ToString();
                            GameSDK.lsJushu = jsd["args2"].ToString();
                            GameSDK.lsYuanbao = jsd["args3"].ToString();
                            GameSDK.lsBankerType = jsd["args4"].ToString();
                            GameSDK.lsRateType = jsd["args5"].ToString();
                            GameSDK.lsDefault = jsd["args6"].ToString();
                            GameSDK.lsPayType = jsd["args7"].ToString();
                            GameSDK.lsAAYuanbao = jsd["args8"].ToString();
                            // The banker base score string is cleared, so SetDefaultDeskConfig
                            // splits "" into one empty field, stops at once and adds no base
                            // scores.
                            GameSDK.lsBaseScore = string.Empty;
                        }
                        else
                        {
                            Debug.LogError("请求创建配置出错 type:" + playType);

                        }
                    }
                    // Builds the lists from whatever GameSDK holds after the scan.
                    SetDefaultDeskConfig();
                }
            }
        }
        else
        {
            //加载房间配置信息失败
            Debug.LogError("请求创建配置出错 :" + www.error);
            // The dialog is closed before the failure message is shown.
            Hide();
            UIMsgBox.ShowMsgBox("[7D2F00FF]" + "读取房间配置失败" + "[-]");
        }
    }
    #endregion

    //设置默认创建参数
    private void SetDefaultDeskConfig()
    {
        //设置底分
        string[] lsDiFen = GameSDK.lsDifen.Split('#');
        // This loop appends to the lists, so it must run only while they are empty, which Show
        // checks. "1#2#5" adds three entries and reveals togDifen 0 to 2.
        for (int i = 0; i < lsDiFen.Length; i++)
        {
            lsDifen.Add(lsDiFen[i]);
            togDifen[i].gameObject.SetActive(true);
        }

        //设置局数
        string[] lsJuShu = GameSDK.lsJushu.Split('#');
        for (int i = 0; i < lsJuShu.Length; i++)
        {
            lsJushu.Add(lsJuShu[i]);
            togJushu[i].gameObject.SetActive(true);
        }

        //设置钻石
        string[] lsYuanBao = GameSDK.lsYuanbao.Split('#');
        for (int i = 0; i < lsYuanBao.Length; i++)
        {
            lsYuanbao.Add(lsYuanBao[i]);
        }

        //设置支付类型
        string[] payType = GameSDK.lsPayType.Split('#');
        for (int i = 0; i < payType.Length; i++)
        {
            lsPayType.Add(payType[i]);
            // Pay type values are 1-based toggle numbers: "1#2" reveals togPayType[0] and
            // togPayType[1].
            var index = int.Parse(payType[i]);
            togPayType[index - 1].gameObject.SetActive(true);
        }

        //设置AA支付钻石
        string[] AAyuanbao = GameSDK.lsAAYuanbao.Split('#');
        for (int i = 0; i < AAyuanbao.Length; i++)
        {
            lsAAYuanbao.Add(AAyuanbao[i]);
        }

        //设置坐庄底分
        string[] lsBasePrice = GameSDK.lsBaseScore.Split('#');
        // An empty first field ends the loop. Otherwise a leading "0" is added for the none
        // option: "3#5" gives ["0","3","5"].
        for (int i = 0; i < lsBasePrice.Length; i++)
        {
            if (lsBasePrice[i] == string.Empty)
            {
                break;
            }
            if (i == 0)
            {
                lsBankerBaseScore.Add("0");
            }
            lsBankerBaseScore.Add(lsBasePrice[i]);
        }

        //设置倍率
        string[] lsRate = GameSDK.lsRateType.Split('#');
        for (int i = 0; i < lsRate.Length; i++)
        {
            lsRateTypeArray.Add(lsRate[i]);
            togRateType[i].gameObject.SetActive(true);
        }

        //设置坐庄规则
        string[] lsBankerType = GameSDK.lsBankerType.Split('#');
        for (int i = 0; i < lsBankerType.Length; i++)
        {
            // Banker type values are toggle positions: "0#2" reveals rule 0 and rule 2 only.
            togBankerRule[int.Parse(lsBankerType[i])].gameObject.SetActive(true);
        }

        // Reposition runs after activation, so the grid lays out only the visible rules.
        gdBankerRule.Reposition();

        //设置特殊牌型
        for (int i = 0; i < togSpecialPatternType.Length; i++)
        {
            togSpecialPatternType[i].gameObject.SetActive(true);
        }


        //设置癞子
        for (int i = 0; i < togLaizi.Length; i++)
        {
            togLaizi[i].gameObject.SetActive(true);
        }

        // Default fields used here: 1 is the base score value, 2 the round count value, 4 the
        // banker toggle position, 5 the rate position, and the optional field 6 the 1-based pay
        // type. Fewer than six fields leave the option labels unset and nothing selected.
        string[] defaultArgs = GameSDK.lsDefault.Split('#');

        if (defaultArgs.Length > 5)
        {
            //设置默认底分
            string defaultDiFen = defaultArgs[1];
            // GetIndexByList returns 0 when no entry matches, so an unknown default falls back to
            // the first option.
            difenIndex = GetIndexByList(defaultDiFen, lsDifen);
            // The simulated click goes through ToggleOnClick, so the colours and the stored index
            // match a real click.
            ToggleOnClick(togDifen[difenIndex].gameObject);
            //设置默认局数
            string defaultJuShu = defaultArgs[2];
            jushuIndex = GetIndexByList(defaultJuShu, lsJushu);

            for (int i = 0; i < lsDifen.Count; i++)
            {
				// Each base score label shows the value and its double: "1" becomes "1/2". Values
				// must parse as ints.
				Utility.FindChild(togDifen[i],"Label").GetComponent<UILabel>().text = lsDifen[i]+"/"+int.Parse(lsDifen[i])*2;
            }
            
			// Every round toggle is cleared first. Only slots with a value get text, and only the
			// default slot is clicked, which also sets the price labels.
			for (int i = 0; i < lbJushu.Length; i++)
            {
                    togJushu[i].value = false;
					if (i < lsJushu.Count) {
						lbJushu[i].text = string.Format ("{0}局", lsJushu [i]);
						if (jushuIndex == i) {
							ToggleOnClick (togJushu [i].gameObject);
						}
					}
            }
			// Writes both price labels for the default round count, from the same lists
			// ToggleOnClick reads.
			for (int i = 0; i < lbYuanbao.Length; i++)
            {
                lbYuanbao[i].text = string.Format(i == 0? "({0}个钻石)": "(每人{0}个钻石)", i == 0 ? lsYuanbao[jushuIndex] : lsAAYuanbao[jushuIndex]);
            }

            //设置坐庄底分
            for (int i = 0; i < lsBankerBaseScore.Count; i++)
            {
                if (i == 0)
                {
                    lbBankerBaseScore[i].text = "无";
                    togBankerBaseScore[i].gameObject.SetActive(true);
                }
                lbBankerBaseScore[i + 1].text = lsBankerBaseScore[i];
                togBankerBaseScore[i + 1].gameObject.SetActive(true);
            }


            //设置默认坐庄模式
            string defaultBankerType = defaultArgs[4];
            // The default banker value is used directly as a toggle position, so it must name one
            // of the rules revealed above.
            bankerIndex = int.Parse(defaultBankerType);
            ToggleOnClick(togBankerRule[bankerIndex].gameObject);

            //设置默认倍率
            string defaultRate = defaultArgs[5];
            // The default rate is a position in the list, not a rate value: "1" selects the second
            // rate.
            rateIndex = int.Parse(defaultRate);
            ToggleOnClick(togRateType[rateIndex].gameObject);

            //设置默认支付类型
            string defaultPayType = defaultArgs.Length > 6 ? defaultArgs[6] : "1";
            // The pay type default is 1-based, like the pay type list: "2" selects toggle 1.
            // Without field 6 it falls back to "1", so toggle 0.
            paytypeIndex = int.Parse(defaultPayType) - 1;
            ToggleOnClick(togPayType[paytypeIndex].gameObject);
        }
    }
    #endregion

    /// <summary>
    /// Searches the list in order by string equality and returns the first matching position. With
    /// no match it returns 0, the same result as a match on the first entry.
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
    /// Packs the three toggles into bits, first toggle highest, shifting between toggles; on, off,
    /// on gives 1, 2, 2, 4, 5, so the result is 5.
    /// </summary>
    private int GetSpecialPatternSetting()
    {
        // Starts at zero so all toggles off gives 0.
        int value = 0;
        for (int i = 0; i < togSpecialPatternType.Length; i++)
        {
            value += togSpecialPatternType[i].value ? 1 : 0;
            if (i < togSpecialPatternType.Length - 1)
            {
                value <<= 1;
            }
        }
        return value;
    }

    /// <summary>
    /// Same packing for the two toggles; both on gives 1, 2, 3, so the result is 3.
    /// </summary>
    int GetLaiziSetting()
    {
        // The first toggle ends up in bit 1 and the second in bit 0.
        int value = 0;
        for (int i = 0; i < togLaizi.Length; i++)
        {
            value += togLaizi[i].value ? 1 : 0;
            if (i < togLaizi.Length - 1)
            {
                value <<= 1;
            }
        }
        return value;
    }

    /// <summary>
    /// Only the banker rule switch in ToggleOnClick calls this; it shows the banker base score
    /// panel when true and hides it otherwise.
    /// </summary>
    void SetBaseScore(bool isShow)
    {
        if (isShow)
        {
            objBaseScore.SetActive(true);
        }
        else
        {
            objBaseScore.SetActive(false);
        }
    }
}
