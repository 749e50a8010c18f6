/*
 * The static ShowMsgBox fills the label, stores one close callback and shows the box. The OK
 * button's listener, wired on first use, hides the box and then fires that callback.
 */
using UnityEngine;

/// <summary>
/// 消息框：显示文本，点击确定后隐藏，再回调 onClose。
/// </summary>
public class UIMsgBox : MonoBehaviour
{
    public static UIMsgBox Self;

    private UILabel lbMsg;
    private ExeFunction onClose;
    private bool isInit;

    /// <summary>
    /// Self is set when the instance is built, so ShowMsgBox needs the box to exist already.
    /// </summary>
    private UIMsgBox()
    {
        Self = this;
    }

    public static void ShowMsgBox(string msg, ExeFunction onClose = null)
    {
        Self.Init();
        Self.lbMsg.text = msg;
        Self.onClose = onClose;
        Self.gameObject.SetActive(true);
    }

    void Init()
    {
        if (!isInit)
        {
            isInit = true;
            lbMsg = transform.Find("Label").GetComponent<UILabel>();
            UIEventListener.Get(transform.Find("BtnOk").gameObject).onClick = OkOnClick;
        }
    }

    void OkOnClick(GameObject go)
    {
        gameObject.SetActive(false);
        // The callback is taken and cleared before it runs, so a callback that opens another box
        // keeps that box's own onClose.
        ExeFunction callback = onClose;
        onClose = null;
        if (callback != null)
        {
            callback();
        }
    }
}
