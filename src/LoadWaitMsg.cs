/*
 * The countdown runs in Update, and onTimeout doubles as the armed flag: while it is null, no time
 * is counted.
 */
using UnityEngine;

public delegate void ExeFunction();

/// <summary>
/// 等待提示：显示时开始计时，时间到了隐藏并回调 onTimeout；HideUI 隐藏并取消计时。
/// </summary>
public class LoadWaitMsg : MonoBehaviour
{
    private UILabel lbMsg;
    private float leftTime;
    private ExeFunction onTimeout;
    private bool isInit;

    public void Init()
    {
        if (!isInit)
        {
            isInit = true;
            // Init is lazy, so a show works even before Awake or Start has run. It needs a child
            // named Label.
            lbMsg = transform.Find("Label").GetComponent<UILabel>();
        }
    }

    public void ShowWaitingMsg(string msg, float time, ExeFunction onTimeout)
    {
        Init();
        lbMsg.text = msg;
        // A time of zero or less times out on the first Update after showing.
        leftTime = time;
        this.onTimeout = onTimeout;
        gameObject.SetActive(true);
    }

    public void HideUI()
    {
        onTimeout = null;
        gameObject.SetActive(false);
    }

    void Update()
    {
        if (onTimeout != null)
        {
            leftTime -= Time.deltaTime;
            if (leftTime <= 0)
            {
                // The callback is saved before HideUI clears it. Hiding comes first so that the
                // callback can show the panel again with a new wait.
                ExeFunction callback = onTimeout;
                HideUI();
                callback();
            }
        }
    }
}
