// Stand-in for the ShareSDK plug-in (namespace cn.sharesdk.unity3d): no share service here.
// ShareContent prints what is posted and answers through shareHandler.
using System.Collections;
using LitJson;
using UnityEngine;

namespace cn.sharesdk.unity3d
{
	public enum PlatformType { SinaWeibo, WeChatMoments, Facebook, Twitter }

	public enum ResponseState { Begin, Success, Fail, Cancel }

	public delegate void ResultEvent(int reqID, ResponseState state, PlatformType type, Hashtable result);

	public class ShareSDK : MonoBehaviour
	{
		/// <summary>The answer every share gets: Success, unless a test sets Fail or Cancel.</summary>
		public static ResponseState answer = ResponseState.Success;

		public ResultEvent authHandler, shareHandler, showUserHandler, getFriendsHandler, followFriendHandler;
		int reqID;

		public int ShareContent(PlatformType type, Hashtable content)
		{
			Debug.Log("share to " + type + ": " + MiniJSON.jsonEncode(content));
			Hashtable result = new Hashtable();
			if (answer == ResponseState.Fail) { result["error_code"] = 1; result["error_msg"] = "share failed"; }
			shareHandler(++reqID, answer, type, result);
			return reqID;
		}
	}

	public class MiniJSON
	{
		public static string jsonEncode(object json) { return JsonMapper.ToJson(json); }
	}
}
