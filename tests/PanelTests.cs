/*
 * Checks the feedback panel's show and close, the Android bridge's calls on the current activity,
 * and camera fitting for screens of other shapes.
 */
using com.fendevo.unity3d;
using UnityEngine;
using Xunit;

public class PanelTests
{
    [Fact]
    public void FeedbackHidesOnStartShowsAndClosesOnItsButton()
    {
        Scene.Load("SoundHelper", "UIFeedback");
        Assert.False(TestScene.Active("UIFeedback"));
        UIFeedback.Self.Show();
        Assert.True(TestScene.Active("UIFeedback"));
        Scene.Click("UIFeedback/BtnClose");
        Assert.False(TestScene.Active("UIFeedback"));
    }

    [Fact]
    public void AndroidImplCallsTheActivity()
    {
        var calls = new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity").calls;
        calls.Clear();
        AndroidImpl sdk = new AndroidImpl("SDKCallback", "OnResult");
        sdk.Authorize(7);
        sdk.WxPay("{\"orderid\":\"9\"}");
        ShareContent content = new ShareContent();
        content.shareParams["title"] = "牛牛";
        sdk.ShareContent(3, PlatformType.WeChatTimeline, content);

        // initSdk comes from the constructor, with the callback names and the Wx app id and
        // secret.
        Assert.Equal(new[] { "initSdk", "authorize", "wxPay", "shareContent" }, calls.Select(c => c.Key));
        Assert.Equal(new object[] { "SDKCallback", "OnResult", GameConfig.WxAppId, GameConfig.WxAppSecret }, calls[0].Value);
        Assert.Equal(new object[] { 7 }, calls[1].Value);
        Assert.Equal(new object[] { "{\"orderid\":\"9\"}" }, calls[2].Value);
        Assert.Equal(new object[] { 3, 1, "{\"title\":\"\\u725B\\u725B\"}" }, calls[3].Value);
    }

    [Fact]
    public void ScreenFittingLetterboxesAndScales()
    {
        Screen.width = 1024;
        Screen.height = 768;
        Scene.Load("UIRoot", "Camera");
        // At 1024 by 768 a 16:9 view is 576 high, 0.75 of the screen, leaving 0.125 bars above and
        // below; 720 / 0.75 gives 960.
        Assert.Equal(new Rect(0, 0.125f, 1, 0.75f), TestScene.Get<Camera>("Camera").rect);
        Assert.Equal(960, TestScene.Get<UIRoot>("UIRoot").manualHeight);
        Assert.Equal(0.75f, Scene.Find("Camera").localScale.x, 3);

        Screen.width = 2560;
        Screen.height = 1080;
        Scene.Load("Camera");
        // At 2560 by 1080 the 16:9 width is 1920, 0.75 of the screen, so the bars go left and
        // right.
        Assert.Equal(new Rect(0.125f, 0, 0.75f, 1), TestScene.Get<Camera>("Camera").rect);
        // Screen is static, so 1280 by 720 is put back for other tests.
        Screen.width = 1280;
        Screen.height = 720;
    }
}
