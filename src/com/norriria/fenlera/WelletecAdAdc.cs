namespace com.norriria.fenlera
{
    using System;
    using BestHTTP;
    using UnityEngine;
    using UnityEngine.UI;
    using com.norriria.fenlera.webview;

    public class WelletecAdAdc
    {
        /**
         * <param name="packageName">游戏的包名bundleIdentifier</param>
         */
        public static void FetchWelletecAdcInfo(string packageName, string channelName, Action<SimpleWebview.WebAdInfo> onSuccess, Action<string> onFail)
        {
            // Any platform other than iOS, desktop included, requests the Android ads.
            string sPlatform = "android";
            if (Application.platform == RuntimePlatform.Android) sPlatform = "android";
            else if (Application.platform == RuntimePlatform.IPhonePlayer) sPlatform = "ios";
            // For packageName "com.foo.game" and channel "cn" on Android, the query is
            // ?p=android&b=com.foo.game&f=json&c=cn.
            string adURL = string.Format("https://www.ads-portal.example/ads/?p={0}&b={1}&f=json&c={2}", sPlatform, packageName, channelName);
            HTTPReqJson(adURL, p =>
            {
                // Runs only on bodies that passed the brace check in HTTPReqJson. An exception
                // from deserializing is not caught here.
                SimpleWebview.WebAdInfo adInfo = FrameworkUtils.JsonDeserialize<SimpleWebview.WebAdInfo>(p);
                onSuccess(adInfo);
            }, e =>
            {
                onFail(e);
            });

			// Called right after the request is queued, without waiting for the response, and
			// skipped in the editor.
			if (!Application.isEditor) WelletecAdAdc.FetchIDFA();


        }

		#region 请求启动URL ( 异步,会严格验证是否为Json数据 )

		/// <summary>
		/// 发出Http请求，限定返回的数据是Json格式，比较模糊的进行异常处理!
		/// </summary>
		/// <param name="uri">URI.</param>
		/// <param name="onSuccess">On success.</param>
		/// <param name="onFail">On fail.</param>
		public static void HTTPReqJson(string uri, Action<string> onSuccess, Action<string> onFail)
		{
            HTTPRequest request = new HTTPRequest(new Uri(uri), (req, resp) =>
			{
				switch (req.State)
				{
				// The request finished without any problem.
					case HTTPRequestStates.Finished:
						{
							// A finished request with a non-success status, such as 404, fails.
							if (resp.IsSuccess)
							{
								var responseStr = resp.DataAsText;
							    // Trailing CR, LF, spaces, semicolons and commas are dropped, so
							    // "{...};\r\n" becomes "{...}". Leading whitespace is kept and
							    // fails the check below.
							    responseStr = responseStr.TrimEnd("\r\n ;,".ToCharArray());
							    // Only the outer braces are checked, and the body is not parsed
							    // here.
							    if (responseStr.StartsWith("{") && responseStr.EndsWith("}"))
							    {
							        onSuccess(responseStr);
							    }
							    else
							    {
							        onFail("not a valid json");
							    }
							}
							else
							{
								onFail("Request Finished with Status " + resp.StatusCode);
							}
						}

						break;
				// The request finished with an unexpected error. The request's Exception property may contain more info about the error.
					case HTTPRequestStates.Error:
						{
							var errStr = "Request Finished with Error! " + (req.Exception != null
								? (req.Exception.Message + "\n" + req.Exception.StackTrace)
								: "No Exception");
							Debug.LogError(errStr);
							onFail(errStr);
						}
						break;

				// The request aborted, initiated by the user.
					case HTTPRequestStates.Aborted:
						{
							var errStr = "Request Aborted!";
							Debug.LogWarning(errStr);
							onFail(errStr);
						}
						break;

				// Connecting to the server is timed out.
					case HTTPRequestStates.ConnectionTimedOut:
						{
							var errStr = "Connection Timed Out!";
							Debug.LogError(errStr);
							onFail(errStr);
						}
						break;

				// The request didn't finished in the given time.
					case HTTPRequestStates.TimedOut:
						{
							var errStr = "Processing the request Timed Out!";
							Debug.LogError(errStr);
							onFail(errStr);
						}
						break;
				}
			});
			request.DisableCache = true;
			// Two-second limits keep the ad lookup short, while the image download allows ten.
			request.Timeout=new TimeSpan(0, 0, 2);
			request.EnableTimoutForStreaming = true;
			request.ConnectTimeout=new TimeSpan(0, 0, 2);
			request.Send();
		}

		#endregion

		#region IDFA

		public static void FetchIDFA()
		{
		}
		#endregion

		#region HTTP请求 Texture

		public static void HTTPFetchTexture(GameObject parent, string url, Action<GameObject, Texture2D> onSuccess, Action<string> onFail)
		{
			HTTPRequest request = new HTTPRequest(new Uri(url), (req, resp) =>
			{
				switch (req.State)
				{
                    // The request finished without any problem.
					case HTTPRequestStates.Finished:
						{
							// As in HTTPReqJson, a non-success status fails.
							if (resp.IsSuccess)
							{
								// The 0x0 size is a placeholder, since LoadImage resizes the
								// texture to the decoded image.
								Texture2D texture = new Texture2D(0, 0);
								if (texture.LoadImage(resp.Data)) onSuccess(parent, texture);
								else onFail("not a valid image");
							}
							else
							{
								onFail("Request Finished with Status " + resp.StatusCode);
							}
						}

						break;
                        // The request finished with an unexpected error. The request's Exception property may contain more info about the error.
					case HTTPRequestStates.Error:
						{
							var errStr = "Request Finished with Error! " + (req.Exception != null
								? (req.Exception.Message + "\n" + req.Exception.StackTrace)
								: "No Exception");
							Debug.LogError(errStr);
							onFail(errStr);
						}
						break;

						// The request aborted, initiated by the user.
					case HTTPRequestStates.Aborted:
						{
							var errStr = "Request Aborted!";
							Debug.LogWarning(errStr);
							onFail(errStr);
						}
						break;

					// Connecting to the server is timed out.
					case HTTPRequestStates.ConnectionTimedOut:
						{
							var errStr = "Connection Timed Out!";
							Debug.LogError(errStr);
							onFail(errStr);
						}
						break;

						// The request didn't finished in the given time.
					case HTTPRequestStates.TimedOut:
						{
							var errStr = "Processing the request Timed Out!";
							Debug.LogError(errStr);
							onFail(errStr);
						}
						break;
				}
			});
			request.DisableCache = true;
			request.Timeout=new TimeSpan(0, 0, 10);
			request.EnableTimoutForStreaming = true;
			request.ConnectTimeout=new TimeSpan(0, 0, 10);
			request.Send();
		}

		#endregion

	}
}
