/*
 * One row of the match history: it shows the round label and six seat scores, and holds an
 * expandable Detail section with six seats of cards, hand type and a bet or banker badge.
 * UIDetails clones the row, calls Init, fills it through SetDetailItem and SetRoundDetail, and
 * drives expansion through SetArrow, SetDetail and spBg's height. The replay and detail buttons
 * forward clicks through the two delegates with the row's round id and index.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LitJson;

public class UIDetailsItem : MonoBehaviour
{
    private int index;

    private bool visible;

    public ClickReplay onclickReplay;
    public ClickRoundDetail onClickRoundDetail;

    UILabel numLabel;
    public UISprite spBg;
    public GameObject objLoadFail;
    public GameObject objLoading;
    
    // 背景
    private GameObject objBg;
    // 详情
    private GameObject objDetail;

    private GameObject btnDetail;

    private string juhao;

    private bool isInit;

    private Color cWin = new Color32(218, 28, 28, 255);
    private Color cLose = new Color32(15, 112, 13, 255);
    private Color cNormal = new Color32(150, 96, 63, 255);

    private List<RoundDetailsItem> lsRoundDetailsItem = new List<RoundDetailsItem>();

    private UILabel[] scoresLabel = new UILabel[6];

    /// <summary>
    /// Collapsed background height, restored by Clear; it equals UIDetails' closed height.
    /// </summary>
    private int iOriginDetailHeight = 70;

    public int Index
    {
        get { return index; }
        set
        {
            index = value;
            // The background is active only on odd indices, giving alternate rows a backdrop.
            objBg.SetActive(!(index % 2 == 0));
        }
    }

    public bool Visible
    {
        get { return visible; }
        set
        {
            visible = value;
            gameObject.SetActive(visible);
        }
    }

    public void Init()
    {
        // Lookups and the six seat views are built once; Clear runs on every call.
        if (!isInit)
        {
            isInit = true;
            objBg = transform.Find("Bg").gameObject;

            spBg = objBg.GetComponent<UISprite>();

            objLoadFail = transform.Find("Detail/LoadFail").gameObject;
            objLoadFail.SetActive(false);
            objLoading = transform.Find("Detail/Loading").gameObject;
            objLoading.SetActive(false);
            objDetail = transform.Find("Detail").gameObject;

            btnDetail = transform.Find("BtnDetail").gameObject;

            numLabel = transform.Find("Jushu").GetComponent<UILabel>();

            GameObject replayGo = transform.FindChild("Replay").gameObject;         

            for (int i = 0; i < scoresLabel.Length; i++)
            {
                scoresLabel[i] = transform.FindChild("Score" + i).GetComponent<UILabel>();
            }
            UIEventListener.Get(replayGo).onClick = OnClickReplay;
            UIEventListener.Get(btnDetail).onClick = OnClickRoundDetail;
            for (int i = 0; i < 6; i++)
            {
                // One view per seat, matching the Detail/Player0..Player5 nodes.
                lsRoundDetailsItem.Add(new RoundDetailsItem(transform, i));
            }
        }
        Clear();
    }

    void Clear()
    {
        numLabel.text = string.Empty;
        for (int i = 0; i < scoresLabel.Length; i++)
        {
            scoresLabel[i].text = string.Empty;
        }
        // A cleared row is hidden until SetDetailItem shows it again.
        Visible = false;

        spBg.height = iOriginDetailHeight;

        SetDetail(false);
    }

    public void SetDetailItem(DetailsItemData data)
    {
        Visible = true;
        juhao = data.juhao;
        // Shows the round count and then the round id in brackets.
        numLabel.text = string.Format("第{0}局({1})", data.jushu, data.juhao);
        for (int i = 0; i < data.names.Length; i++)
        {
            if (data.scores[i] != "null")
            {
                // Positive scores get a "+" prefix; zero and negative values are shown as sent, so
                // "25" becomes "+25".
                scoresLabel[i].text = (long.Parse(data.scores[i]) > 0 ? "+" : string.Empty) + data.scores[i];
            }
         

            if (i == 0)
            {
                if (data.scores[i] != "null")
                {
                    // Unlike the total in UIDetails, a score of exactly zero is shown in the loss
                    // color here.
                    scoresLabel[i].color = long.Parse(data.scores[i]) > 0 ? cWin : cLose;
                }
            }
            else
            {
                scoresLabel[i].color = cNormal;
            }

        }
    }

    private void OnClickReplay(GameObject go)
    {
        Debug.Log("OnClickReplay");
        if (onclickReplay != null)
        {
            onclickReplay(juhao);
        }
    }

    private void OnClickRoundDetail(GameObject go)
    {
        if (onClickRoundDetail != null)
        {
            onClickRoundDetail(juhao, index);
        }
    }

    public void SetArrow(bool isShow)
    {
        // The arrow is turned 180 degrees while the row is expanded.
        int num = isShow ? 180 : 0;
        btnDetail.transform.localEulerAngles = new Vector3(0,0,num);
    }

    public void SetDetail(bool isShow)
    {
        objDetail.SetActive(isShow);
    }

    public void SetRoundDetail(RoundDetailsItemData data)
    {
        for (int i = 0; i < data.names.Length; i++)
        {
            if (data.names[i] == string.Empty)
            {
                lsRoundDetailsItem[i].objPlayer.SetActive(false);
            }
            else
            {
                // Cards arrive as '|'-separated integers, and the first five fill the seat's five
                // card views face up.
                string[] pks = data.pokers[i].Split('|');
                for (int j = 0; j < 5; j++)
                {
                    lsRoundDetailsItem[i].pokers[j].RealVal = int.Parse(pks[j]);
                    lsRoundDetailsItem[i].pokers[j].TurnRound = false;
                }
                // The hand type selects a sprite by name, such as "Pattern3".
                lsRoundDetailsItem[i].spPattern.spriteName = "Pattern" + data.patterns[i];
                if (data.isBanker[i])
                {
                    lsRoundDetailsItem[i].objBanker.SetActive(true);
                    lsRoundDetailsItem[i].objBet.SetActive(false);
                }
                else
                {
                    lsRoundDetailsItem[i].objBanker.SetActive(false);
                    lsRoundDetailsItem[i].objBet.SetActive(true);
                    lsRoundDetailsItem[i].lbBet.text = data.bets[i];
                    // The bet badge widens with its text: a label 40 units wide gives a badge 112
                    // wide.
                    lsRoundDetailsItem[i].objBet.GetComponent<UISprite>().width = 72 + lsRoundDetailsItem[i].lbBet.width;
                }

                lsRoundDetailsItem[i].objPlayer.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Cached references to one seat's widgets inside the Detail section; the seat starts hidden
    /// until SetRoundDetail fills it.
    /// </summary>
    public class RoundDetailsItem
    {
        public GameObject objPlayer;
        public GameObject objBanker;
        public GameObject objBet;
        public UILabel lbBet;
        public UISprite spPattern;
        public List<Pk> pokers = new List<Pk>();

        public RoundDetailsItem(Transform transform, int iPlayerIndex)
        {
            Transform _t = transform.Find("Detail/Player" + iPlayerIndex);
            objPlayer = _t.gameObject;

            for (int i = 0; i < 5; i++)
            {
                pokers.Add(_t.Find("Pokers/Poker" + i).GetComponent<Pk>());
            }
            objBanker = _t.Find("Banker").gameObject;
            objBet = _t.Find("Bet").gameObject;
            lbBet = _t.Find("Bet/Label").GetComponent<UILabel>();
            spPattern = _t.Find("PatternType/pattern").GetComponent<UISprite>();
            objPlayer.SetActive(false);
        }
    }
}
