/*
 * Feedback panel whose only wired control is a close button: Start hooks the button and hides the
 * panel, Show and Hide toggle it, and closing plays a click sound.
 */
using UnityEngine;

public class UIFeedback : MonoBehaviour
{
    public static UIFeedback Self;

    private GameObject closeGo;

    private bool isInit;

    private UIFeedback()
    {
        // Self points at the most recently constructed instance, giving other code static access
        // to the panel.
        Self = this;
    }

    public void Start()
    {
        if (!isInit)
        {
            isInit = true;
            closeGo = transform.Find("BtnClose").gameObject;

            UIEventListener.Get(closeGo).onClick = OnClick;
            Hide();
        }
    }

    public void Show()
    {
        transform.gameObject.SetActive(true);
    }

    public void Hide()
    {
        // Stops any coroutines still running on this panel before it is deactivated.
        StopAllCoroutines();
        transform.gameObject.SetActive(false);
    }

    private void OnInputContactChanged()
    {
    }

    private void OnInputQuestionChanged()
    {
    }

    private void OnClick(GameObject go)
    {
        if (go == closeGo)
        {
            SoundHelper.Self.PlayOneShot("btnclick", SoundType.uiSound, 0f);
            Hide();
        }
    }

    void SubmitFeedback()
    {
    }
    /// <summary>
	/// 设置灰色,感觉 UIInput 设置颜色不太灵
	/// </summary>
    void SetLostFocus(UIInput input)
    {
        input.isSelected = false;
        // Deselects the input and tints its label grey-brown.
        input.label.color = new Color32(182, 137, 93, 255);
    }
}
