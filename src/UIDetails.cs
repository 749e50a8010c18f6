/*
 * Drives a six-seat match history panel: LoadDetail shows the panel and requests a signed list of
 * rounds, and DetailsIE and ShowDetails fill a pooled list of UIDetailsItem rows, the header names
 * and the total scores. Any row can expand to show its round breakdown. RequestRoundDetail
 * collapses the open row, animates the chosen row's background taller while pushing lower rows
 * down, and fetches the round in IeRoundDetail. iCurIndex records the expanded row, and isLerping
 * blocks clicks while a height animation runs. Init must run first, because the other methods use
 * the labels, prefab and wait dialog it looks up.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using UnityEngine;

public class UIDetails : MonoBehaviour
{
    /// <summary>
    /// Template row under this panel; each pooled row is a clone of it.
    /// </summary>
    GameObject itemPrefab;

    Transform gridTran;

    UIScrollView scrollView;

    private LoadWaitMsg _UILoadWait;

    /// <summary>
    /// Header name labels; seat 0 holds the local player whenever that player appears in the data.
    /// </summary>
    UILabel[] nameLabel = new UILabel[6];

    /// <summary>
    /// Row pool reused across loads; it only grows, and unused rows are hidden by their Init.
    /// </summary>
    private List<UIDetailsItem> lsDetailsItems = new List<UIDetailsItem>();
    /// <summary>
    /// True while an open or close animation runs; RequestRoundDetail ignores clicks while it is
    /// set.
    /// </summary>
    private bool isLerping;

    // Total的战绩数值
    private UILabel[] lbTotalScore = new UILabel[6];

    /// <summary>
    /// Uids of the header columns, taken from the first displayed round; SetDetailTotal matches
    /// totals against them.
    /// </summary>
    private string[] sUids = new string[6];

    private Color cWin = new Color32(218, 28, 28, 255);
    private Color cLose = new Color32(15, 112, 13, 255);	
    private Color cNormal = new Color32(150, 96, 63, 255);	

    private Color cMyName = new Color32(195, 32, 0, 255);	
    private Color cOthersName = new Color32(191, 72, 1, 255);	

    private float fCloseDetailTime = 0.2f;
    private float fOpenDetailTime = 0.3f;
    // 关闭的高度
    private int iCloseDetailHeight = 70;
    // 打开的高度
    private int iOpenDetailHeight = 190;

    /// <summary>
    /// -1 when no row is expanded.
    /// </summary>
    private int iCurIndex = -1;

    private bool isInit;
 
    /// <summary>
    /// Lookups run once, guarded by isInit, but Clear runs on every call so a reopened panel starts
    /// empty.
    /// </summary>
    public void Init()
    {
        if (!isInit)
        {
            isInit = true;
            // The wait dialog is looked up on the parent, not under this panel.
            _UILoadWait = transform.parent.FindChild("LoadWait").GetComponent<LoadWaitMsg>();
            itemPrefab = transform.Find("Item").gameObject;
            scrollView = transform.Find("ScrollView").GetComponent<UIScrollView>();

            gridTran = transform.Find("ScrollView/Grid");

            for (int i = 0; i < nameLabel.Length; i++)
            {
                nameLabel[i] = transform.FindChild("Top/player" + i).GetComponent<UILabel>();
            }

            for (int i = 0; i < lbTotalScore.Length; i++)
            {
                lbTotalScore[i] = transform.FindChild("Total/player" + i).GetComponent<UILabel>();
            }
        }

        Clear();
    }

    private void InitDetailItems(int num)
    {
        // New rows stack below the existing ones at 70-unit spacing; with 3 rows present, adding 2
        // places them at y = -210 and y = -280.
        int oldNum = lsDetailsItems.Count;

        for (int i = 0; i < num; i++)
        {
            GameObject go = Instantiate(itemPrefab) as GameObject;
            go.transform.parent = gridTran;
            go.transform.localPosition = new Vector3(0, -iCloseDetailHeight * (oldNum + i), 0);
            go.transform.localScale = Vector3.one;
            UIDetailsItem item = go.GetComponent<UIDetailsItem>();
            item.Init();
            // Setting Index also toggles the alternating row background.
            item.Index = oldNum + i;
            item.onclickReplay = RequestReplay;
            item.onClickRoundDetail = RequestRoundDetail;
            lsDetailsItems.Add(item);
        }
    }

    /// <summary>
    /// Hide
    /// </summary>
    public bool Hide()
    {

        // Returns whether the panel was visible before the call; an already hidden panel is left
        // untouched.
        bool isShow = gameObject.activeSelf;

        if (isShow)
        {
            // Stops pending requests and animations so a late reply cannot fill a panel that is
            // already hidden, and clears the flag that a stopped animation would have cleared.
            StopAllCoroutines();
            isLerping = false;
            _UILoadWait.HideUI();
            Clear();
            gameObject.SetActive(false);
        }
        return isShow;
    }

    /// <summary>
    /// 请求战绩详情
    /// </summary>
    /// <param name="tablekey"></param>
    /// <param name="data"></param>
    public void LoadDetail(string tablekey, CombateItemData data)
    {
        // The panel is activated before StartCoroutine, because Unity cannot start a coroutine on
        // an inactive object.
        transform.gameObject.SetActive(true);
        Clear();

        // The wait message closes itself after 15 seconds through this callback; DetailsIE also
        // hides it once the reply arrives.
        _UILoadWait.ShowWaitingMsg("加载数据中...", 15f, new ExeFunction(() =>
        {
            _UILoadWait.HideUI();
        }));

        StartCoroutine(DetailsIE(tablekey, data));
    }

    /// <summary>
    /// 请求战绩详情
    /// </summary>
    /// <param name="tablekey"></param>
    /// <returns></returns>
    IEnumerator DetailsIE(string tablekey, CombateItemData totalData)
    {
        // The request is signed with the MD5 of the table key, the GameSDK timestamp and
        // GameConfig.Md5Key, concatenated in that order.
        int timestamp = (int)GameSDK.GetTimeByDateTime(System.DateTime.Now);
        string key = tablekey + timestamp + GameConfig.Md5Key;
        string sign = GameSDK.Md5(key);
        string url = string.Format(GameConfig.URL_GetCombatDetails + "?offlinekey={0}&timestamp={1}&sign={2}", tablekey, timestamp, sign);
        // EscapeUriString percent-encodes characters that a URI does not allow.
        WWW www = new WWW(Uri.EscapeUriString(url));
        yield return www;
        _UILoadWait.HideUI();

        Debug.Log("DetailsIE url=" + url);
        Debug.Log("DetailsIE result=" + www.text);
        // A network error, an empty body, a result other than 200 or an empty data array leaves
        // the panel empty, with only the wait message hidden.
        if (string.IsNullOrEmpty(www.error))
        {
            string data = www.text;
            if (!string.IsNullOrEmpty(data))
            {
                JsonData jsdArray = JsonMapper.ToObject(data);

                JsonData resultCode = jsdArray["result"];

                if (resultCode != null&&int.Parse(resultCode.ToString()) == 200)
                {
                    JsonData recordArray = jsdArray["data"];
                    if (recordArray.IsArray && recordArray.Count > 0)
                    {
                        List<DetailsItemData> DetailsData = new List<DetailsItemData>();
                        for (int i = 0; i < recordArray.Count; i++)
                        {
                            DetailsItemData d = new DetailsItemData();
                            JsonData recordData = recordArray[i];
                            string round = (string)recordData["senum"];
                            int roundid = (int)recordData["sort"];
                            string date = (string)recordData["dtime"];

                            JsonData playerData = recordData["players"];
                            // Seat 0 is kept for the local player, and others shift up one seat
                            // until that player is found. For players A, Me, B: A (j=0) goes to
                            // seat 1, Me to seat 0, B (j=2) to seat 2.
                            bool isSettedMe = false;
                            for (int j = 0; j < playerData.Count; j++)
                            {
                                string uid = (string)playerData[j]["uid"];
                                string name = (string)playerData[j]["nick"];
                                string score = (string)playerData[j]["balance"];
                                int index = isSettedMe ? j : j + 1;
                                if (uid.Equals(Desk.Me.Uid.ToString()))
                                {
                                    d.uids[0] = uid;
                                    d.names[0] = name;
                                    d.scores[0] = score;
                                    isSettedMe = true;
                                }
                                else
                                {
                                    d.uids[index] = uid;
                                    d.names[index] = name;
                                    d.scores[index] = score;
                                }
                            }
                            d.juhao = round;
                            // The round count shown on the row comes from the server's "sort"
                            // field.
                            d.jushu = roundid.ToString();

                            // Inserting at the front reverses the server order, so the last record
                            // received is shown first and supplies the header names in
                            // ShowDetails.
                            DetailsData.Insert(0, d);
                        }
                        ShowDetails(DetailsData, totalData);
                    }
                }
            }
        }
    }

    IEnumerator IeRoundDetail(string roundId, int indexItem)
    {
        // Shows the spinner and clears any earlier failure mark while the request is in flight.
        lsDetailsItems[indexItem].objLoadFail.SetActive(false);
        lsDetailsItems[indexItem].objLoading.SetActive(true);

        // Signed the same way as DetailsIE, but with the round id in place of the table key.
        int timestamp = (int)GameSDK.GetTimeByDateTime(System.DateTime.Now);
        string key = roundId + timestamp + GameConfig.Md5Key;
        string sign = GameSDK.Md5(key);
        string url = string.Format(GameConfig.URL_GetRoundDetails + "?round={0}&timestamp={1}&sign={2}", roundId, timestamp, sign);

        Debug.Log("RoundDetails url=" + url);
        WWW www = new WWW(Uri.EscapeUriString(url));
        yield return www;
        Debug.Log("RoundDetails result=" + www.text);
        lsDetailsItems[indexItem].objLoading.SetActive(false);

        if (string.IsNullOrEmpty(www.error))
        {
            string data = www.text;
            if (!string.IsNullOrEmpty(data))
            {
                JsonData jsdArray = JsonMapper.ToObject(data);

                JsonData resultCode = jsdArray["result"];

                if (resultCode != null && int.Parse(resultCode.ToString()) == 200)
                {
                    JsonData recordArray = jsdArray["data"];
                    if (recordArray.IsArray && recordArray.Count > 0)
                    {
                        RoundDetailsItemData detail = new RoundDetailsItemData();
                        bool isSettedMe = false;
                        for (int i = 0; i < recordArray.Count; i++)
                        {
                            JsonData recordData = recordArray[i];

                            string uid = (string)recordData["uid"];
                            string nick = (string)recordData["nick"];
                            string poker = (string)recordData["cards"];
                            string pattern = (string)recordData["cardtype"];
                            string siteId = (string)recordData["site"];
                            string bet = (string)recordData["xiazcoin"];
                            // A bet of "0" is read as the banker's seat.
                            bool isBanker = bet == "0";
                            string endScore = (string)recordData["defen"];
                            Debug.Log("IeRoundDetail" + i + " uid:" + uid + " nick:" + nick + " poker:" + poker + " pattern:" + pattern + " siteId:" + siteId + " bet:" + bet + " isBanker:" + isBanker + " endScore:" + endScore);

                            // Same seat rule as DetailsIE: the local player takes seat 0, and
                            // others shift up one seat until that player is found.
                            int index = isSettedMe ? i : i + 1;
                            if (uid.Equals(Desk.Me.Uid.ToString()))
                            {
                                detail.names[0] = nick;
                                detail.pokers[0] = poker;
                                detail.patterns[0] = byte.Parse(pattern);
                                detail.isBanker[0] = isBanker;
                                detail.bets[0] = bet;
                                isSettedMe = true;
                            }
                            else
                            {
                                detail.names[index] = nick;
                                detail.pokers[index] = poker;
                                detail.patterns[index] = byte.Parse(pattern);
                                detail.isBanker[index] = isBanker;
                                detail.bets[index] = bet;
                            }
                        }
                        // The breakdown is filled while the row may still be animating open;
                        // SetDetail(true) reveals it when the open animation ends.
                        lsDetailsItems[indexItem].SetRoundDetail(detail);
                    }
                    else
                    {
                        // Each failure branch shows the row's failure mark instead of the
                        // breakdown.
                        lsDetailsItems[indexItem].objLoadFail.SetActive(true);
                    }
                }
                else
                {
                    lsDetailsItems[indexItem].objLoadFail.SetActive(true);
                }
            }
            else
            {
                lsDetailsItems[indexItem].objLoadFail.SetActive(true);
            }
        }
        else
        {
            Debug.LogError(www.error);
            lsDetailsItems[indexItem].objLoadFail.SetActive(true);
        }
    }

    private void ShowDetails(List<DetailsItemData> data, CombateItemData totalData)
    {
        int num = data.Count;

        // data is never empty here, because DetailsIE only calls ShowDetails when Count > 0; the
        // header takes its names and uids from this first row alone.
        DetailsItemData dd = data[0];
        for (int i = 0; i < dd.names.Length; i++)
        {
            nameLabel[i].text = dd.names[i];
            sUids[i] = dd.uids[i];

            // 自己的名字是红色
            if (sUids[i] == Desk.Me.Uid.ToString())
            {
                nameLabel[i].color = cMyName;
            }
            // 其他玩家的名字是橙色
            else
            {
                nameLabel[i].color = cOthersName;
            }
        }

        // Grows the pool to fit; rows beyond num are reset by Init below, which hides them.
        if (num > lsDetailsItems.Count)
        {
            InitDetailItems(num - lsDetailsItems.Count);
        }

        for (int i = 0; i < lsDetailsItems.Count; i++)
        {
            if (i < num)
            {
                lsDetailsItems[i].SetDetailItem(data[i]);
            }
            else
            {
                lsDetailsItems[i].Init();
            }
        }
        SetDetailTotal(totalData);
        // Scrolls back to the top after the rows change.
        scrollView.ResetPosition();
    }

    public void SetDetailTotal(CombateItemData data)
    {
        // Totals are matched to header columns by uid, not position, so each score lands under the
        // same player whatever order the total record uses.
        string[] scores = data.scores;
        string[] names = data.names;
        string[] uids = data.uids;

        for (int i = 0; i < scores.Length; i++)
        {
            lbTotalScore[i].text = string.Empty;
            for (int j = 0; j < uids.Length; j++)
            {
                if (uids[j] == sUids[i])
                {
                    // The empty checks stop two vacant seats from matching each other through
                    // their empty uids.
                    if (!Utility.IsNullOrEmpty(uids[j]) && !Utility.IsNullOrEmpty(sUids[i]) && scores[j] != string.Empty)
                    {
                        lbTotalScore[i].text = scores[j];
                        if (i == 0)
                        {
                            // Seat 0 shows red for zero or more and green for a loss; for example,
                            // "-30" is shown in cLose.
                            lbTotalScore[i].color = long.Parse(scores[j]) >= 0 ? cWin : cLose;
                        }
                        else
                        {
                            lbTotalScore[i].color = cNormal;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// 清空
    /// </summary>
    private void Clear()
    {
        // Order matters: QuickCloseText reads the open row's current background height to move the
        // rows below it back up. The item.Init calls further down reset that height to 70, so
        // running them first would make the offset zero and leave those rows shifted.
        if (iCurIndex != -1)
        {
            lsDetailsItems[iCurIndex].SetArrow(false);
            QuickCloseText(lsDetailsItems[iCurIndex].spBg, iCloseDetailHeight);
        }

        for (int i = 0; i < nameLabel.Length; i++)
        {
            nameLabel[i].text = string.Empty;
            lbTotalScore[i].text = string.Empty;
        }
        for (int i = 0; i < lsDetailsItems.Count; i++)
        {
            lsDetailsItems[i].Init();
        }

        for (int i = 0; i < sUids.Length; i++)
        {
            sUids[i] = string.Empty;
        }
        // Set only after the loop above, because QuickCloseText needs the old index.
        iCurIndex = -1;
    }

    private void RequestReplay(string juhao)
    {
        // The replay request is posted with the round id as the "round" form field and shares the
        // 15-second wait message.
        _UILoadWait.ShowWaitingMsg("加载数据中...", 15f, new ExeFunction(() =>
        {
            _UILoadWait.HideUI();
        }));
        WWWForm form = new WWWForm();
        form.AddField("round", juhao);
        StartCoroutine(ReplayIE(GameConfig.URL_GetReplay, form));
    }

    /// <summary>
    /// 请求回播
    /// </summary>
    /// <param name="url"></param>
    /// <param name="form"></param>
    /// <returns></returns>
    private IEnumerator ReplayIE(string url, WWWForm form)
    {
        WWW www = new WWW(url, form);
        yield return www;

        _UILoadWait.HideUI();
        Debug.Log("ReplayIE url=" + url);
        Debug.Log("ReplayIE result=" + www.text);

        // Only the result code is read from the reply, and it is logged.
        if (string.IsNullOrEmpty(www.error) && !string.IsNullOrEmpty(www.text))
        {
            JsonData jsdArray = JsonMapper.ToObject(www.text);
            string result = jsdArray["result"].ToString();
            Debug.LogError("result=" + result);
            if (result.Equals("200"))
            {
            }
        }
    }

    private void RequestRoundDetail(string juhao, int index)
    {
        // Clicks that arrive during a height animation are dropped, not queued.
        if (isLerping)
        {
            return;
        }
        Debug.Log("RequestRoundDetail juhao:" + juhao + " index:" + index + " iCurIndex:" + iCurIndex);

        // A click on the expanded row collapses it.
        if (iCurIndex == index)
        {
            lsDetailsItems[index].SetArrow(false);
            lsDetailsItems[index].SetDetail(false);
            // The row stays current until it has closed, so a Clear during the animation still
            // moves the rows below it back.
            StartCoroutine(LerpCloseText(lsDetailsItems[index].spBg, iCloseDetailHeight, fCloseDetailTime, () => { iCurIndex = -1; }));
        }
        else
        {
            // Runs at once, or after the previous row has finished collapsing, so two animations
            // never move the rows at the same time and the open animation starts from settled
            // positions.
            System.Action action = () =>
            {
                lsDetailsItems[index].SetArrow(true);
                iCurIndex = index;
                // The fetch and the open animation run together; the breakdown section is revealed
                // only when the animation finishes.
                StartCoroutine(IeRoundDetail(juhao, index));
                StartCoroutine(LerpOpenText(lsDetailsItems[index].spBg, iOpenDetailHeight, fOpenDetailTime, ()=>
                {
                    lsDetailsItems[index].SetDetail(true);
                }));
            };
            if (iCurIndex != -1)
            {
                lsDetailsItems[iCurIndex].SetArrow(false);
                lsDetailsItems[iCurIndex].SetDetail(false);
                StartCoroutine(LerpCloseText(lsDetailsItems[iCurIndex].spBg, iCloseDetailHeight, fCloseDetailTime, action));
            }
            else
            {
                action.Invoke();
            }
        }
    }


    IEnumerator LerpOpenText(UISprite spTextBg, float height, float totalTime, System.Action callback)
    {
        isLerping = true;

        // height becomes the amount to grow. Going from 70 to 190 gives 120, and since 120 ≥ 70
        // the animation runs; a row already 190 tall gives 0 < 190, so the callback runs at once.
        height -= spTextBg.height;
        if (height < spTextBg.height)
        {
            Debug.Log("目标高度比初始高度短 height:" + height + " spTextBg.height:" + spTextBg.height);
            if (callback != null)
            {
                callback();
            }
            yield break;
        }
        int originH = spTextBg.height;
        float curTime = .0f;

        // A snapshot of starting positions, so each frame offsets from the start instead of adding
        // up.
        Vector2[] originPos = new Vector2[lsDetailsItems.Count];

        for (int i = 0; i < lsDetailsItems.Count; i++)
        {
            originPos[i] = lsDetailsItems[i].transform.localPosition;
        }

        while (curTime < totalTime)
        {
            curTime += Time.deltaTime;
            float rate = curTime / totalTime;
            // rate can pass 1 on the last frame, hence the cap. With 0.3 s total, at 0.15 s h =
            // 60, so the background is 130 tall and lower rows sit 60 below their start.
            int h = (int)(height * rate);
            if (h > height)
            {
                h = (int)height;
            }
            spTextBg.height = h + originH;
            
            for (int i = 0; i < lsDetailsItems.Count; i++)
            {
                // Rows are laid out downward, so a lower y than this row's means the row sits
                // beneath it; only those rows move.
                if (lsDetailsItems[i].transform.localPosition.y < spTextBg.transform.parent.localPosition.y)
                {
                    lsDetailsItems[i].transform.localPosition = originPos[i] - new Vector2(0, h);
                }
            }
            yield return null;
        }

        isLerping = false;
        if (callback != null)
        {
            callback();
        }
    }

    IEnumerator LerpCloseText(UISprite spTextBg, int _height, float totalTime, System.Action callback)
    {
        isLerping = true;

        Debug.Log("LerpCloseText 隐藏");
        float height = spTextBg.height;
        float curTime = .0f;

        Vector2[] originPos = new Vector2[lsDetailsItems.Count];

        for (int i = 0; i < lsDetailsItems.Count; i++)
        {
            originPos[i] = lsDetailsItems[i].transform.localPosition;
        }

        while (curTime < totalTime)
        {
            curTime += Time.deltaTime;
            float rate = curTime / totalTime;
            // h shrinks from the extra height to 0 and is then raised by the target. For 190 → 70
            // over 0.2 s, at 0.1 s h = 60 + 70 = 130 and lower rows are raised by 60; at the end h
            // = 70 and they are raised by 120.
            int h = (int)((height - _height) * (1 - rate));
            if (h < 0)
            {
                h = 0;
            }
            h += _height;

            spTextBg.height = h;

            for (int i = 0; i < lsDetailsItems.Count; i++)
            {
                if (lsDetailsItems[i].transform.localPosition.y < spTextBg.transform.parent.localPosition.y)
                {
                    lsDetailsItems[i].transform.localPosition = originPos[i] + new Vector2(0, height - h);
                }
            }
            yield return null;
        }

        isLerping = false;
        if (callback != null)
        {
            callback();
        }
    }

    /// <summary>
    /// Instant form of LerpCloseText: it only moves the rows below back up and leaves the
    /// background height for the caller to reset.
    /// </summary>
    void QuickCloseText(UISprite spTextBg, int _height)
    {
        for (int i = 0; i < lsDetailsItems.Count; i++)
        {
            if (lsDetailsItems[i].transform.localPosition.y < spTextBg.transform.parent.localPosition.y)
            {
                lsDetailsItems[i].transform.localPosition = lsDetailsItems[i].transform.localPosition + new Vector3(0, spTextBg.height - _height);
            }
        }
    }
}
