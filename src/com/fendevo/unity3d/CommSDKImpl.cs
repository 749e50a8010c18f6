/*
 * Abstract contract for a platform SDK bridge. It is initialised with an object and method name to
 * call back, tags authorization and sharing with a request id, and pays from an order JSON string.
 * ShareContent turns its pairs into one JSON object.
 */
using System.Collections.Generic;
using LitJson;

namespace com.fendevo.unity3d
{
	public abstract class CommSDKImpl
	{
		public abstract void InitSDK (string callbackObj, string callbackMethod);

		public abstract void Authorize (int reqID);

		public abstract void WxPay (string orderJson);

		public abstract void ShareContent (int reqID, PlatformType type, ShareContent content);
	}

	public enum PlatformType
	{
		WeChatSession,
		WeChatTimeline,
	}

	/// <summary>
	/// 分享参数，GetShareParamsStr 以一个 JSON 串给出
	/// </summary>
	public class ShareContent
	{
		public Dictionary<string, string> shareParams = new Dictionary<string, string> ();

		public string GetShareParamsStr ()
		{
			return JsonMapper.ToJson (shareParams);
		}
	}
}
