/*
 * Forwards SDK requests to Java methods on the current Unity Android activity. The constructor
 * fetches that activity, then calls InitSDK with the callback names and GameConfig's WxAppId and
 * WxAppSecret. Every call is skipped when no activity was found. ShareContent sends the type as an
 * int and the content as GetShareParamsStr's string.
 */
using UnityEngine;

namespace com.fendevo.unity3d
{
	public class AndroidImpl : CommSDKImpl
	{
		private AndroidJavaObject currActivity = null;
		public AndroidImpl (string callbackObj, string callbackMethod)
		{
			currActivity = new AndroidJavaClass("com.unity3d.player.UnityPlayer")
				.GetStatic<AndroidJavaObject>("currentActivity");
			InitSDK (callbackObj, callbackMethod);
		}

		public override void InitSDK (string callbackObj, string callbackMethod)
		{
			if (null != currActivity) {
				currActivity.Call ("initSdk", new object[]{ callbackObj, callbackMethod, GameConfig.WxAppId, GameConfig.WxAppSecret });
			}
		}
		
		public override void Authorize (int reqID)
		{
			if (null != currActivity) {
				currActivity.Call ("authorize", new object[]{ reqID });
			}
		}
		
		public override void WxPay (string orderJson)
		{
			if (null != currActivity) {
				currActivity.Call ("wxPay", new object[]{ orderJson });
			}
		}

		public override void ShareContent (int reqID, PlatformType type, ShareContent content)
		{
			if (null != currActivity) {
				currActivity.Call ("shareContent", new object[]{ reqID, (int)type, content.GetShareParamsStr () });
			}
		}
	}
}
