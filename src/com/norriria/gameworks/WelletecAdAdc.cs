/*
 * Fetches ad data and images over HTTP with BestHTTP and hands the results to callbacks.
 * FetchWelletecAdcInfo builds a query URL from the platform, package and channel, then
 * deserializes the body into a WebAdInfo. HTTPReqJson passes the body text on only when it looks
 * like a JSON object. HTTPFetchTexture decodes the response bytes into a Texture2D. In the five
 * request states handled, exactly one of onSuccess or onFail is called. A final state outside
 * those cases calls neither.
 */
using System;
using BestHTTP;
using UnityEngine;
using com.norriria.gameworks.webview;
using Newtonsoft.Json.Linq;

namespace com.norriria.gameworks
{
    public class WelletecAdAdc
    {
        public static void FetchWelletecAdcInfo(string packageName, string channelName, Action<SimpleWebview.WebAdInfo> onSuccess, Action<string> onFail)
        {
			// The platform defaults to "android", so the editor, desktop and any other runtime are
			// queried as Android.
			string platform = "android";

			if(Application.platform == RuntimePlatform.Android)
			{

				platform = "android";
			}
			else if(Application.platform == RuntimePlatform.IPhonePlayer)
			{
				platform = "ios";
			}

            string url = string.Format("https://ads.example/ads/?p={0}&b={1}&f=json&c={2}", platform, packageName, channelName);
            HTTPReqJson(url, (string p) =>
            {
                SimpleWebview.WebAdInfo welletecJson = new SimpleWebview.WebAdInfo();
                // The new WebAdInfo built above is replaced by the deserialized result, and
                // onSuccess gets whatever JsonDeserialize returns.
                welletecJson = FrameworkUtils.JsonDeserialize<SimpleWebview.WebAdInfo>(p);

                onSuccess(welletecJson);
            }, (string e) =>
            {
                onFail(e);
            });
        }


         /// <summary>
         /// Used by FetchWelletecAdcInfo and by SimpleWebview.TryReachUrl. Success means an HTTP
         /// success status and a body shaped like an object. Failure paths pass a short
         /// human-readable message to onFail.
         /// </summary>
         public static void HTTPReqJson(string uri, Action<string> onSuccess, Action<string> onFail)
         {
             var request = new HTTPRequest(new Uri(uri), (HTTPRequest req, HTTPResponse resp) =>
            {
                switch (req.State)
                {
                    // The request finished without any problem.
                    case HTTPRequestStates.Finished:
                        if (resp.IsSuccess)
                        {
                            string data = resp.DataAsText;
							// Strips any trailing mix of CR, LF, space, semicolon and comma, so a
							// body like "{...};\r\n" becomes "{...}" and passes the brace check.
							// Leading whitespace is not trimmed, so " {...}" is rejected.
							data = data.TrimEnd(("\r\n ;,").ToCharArray());

                            // Only the outer braces are checked and nothing is parsed here, so a
                            // top-level array "[...]" is reported as not valid JSON.
                            if (data.StartsWith("{") && data.EndsWith("}"))
                            {
                                onSuccess(data);
                            }
                            else
                            {
                                onFail("not a valid json");
                            }

                        }
                        else
                        {
                            onFail("Request Finished without success!");
                        }
                        break;

                    // The request finished with an unexpected error. The request's Exception property may contain more info about the error.
                    case HTTPRequestStates.Error:
                        Debug.LogError("Request Finished with Error! " + (req.Exception != null ? (req.Exception.Message + "\n" + req.Exception.StackTrace) : "No Exception"));
                        // The failure text carries the exception message and stack trace when
                        // BestHTTP recorded an exception, and "No Exception" otherwise.
                        onFail(("Request Finished with Error! " + (req.Exception != null ? (req.Exception.Message + "\n" + req.Exception.StackTrace) : "No Exception")));
                        break;

                    // The request aborted, initiated by the user.
                    case HTTPRequestStates.Aborted:
                        Debug.LogWarning("Request Aborted!");
                        onFail(("Request Aborted!"));
                        break;

                    // Ceonnecting to the server is timed out.
                    case HTTPRequestStates.ConnectionTimedOut:
                        Debug.LogError("Connection Timed Out!");
                        onFail(("Connection Timed Out!"));
                        break;

                    // The request didn't finished in the given time.
                    case HTTPRequestStates.TimedOut:
                        Debug.LogError("Processing the request Timed Out!");
                        onFail(("Processing the request Timed Out!"));
                        break;
                }
            });
            // Caching is off, so every call goes to the network and returns current data.
            request.DisableCache = true;
            // Both the connect and processing limits are 2 seconds. Running over either one ends
            // in the ConnectionTimedOut or TimedOut branch above.
            request.Timeout = new System.TimeSpan(0, 0, 2);
            request.EnableTimoutForStreaming = true;
            request.ConnectTimeout = new System.TimeSpan(0, 0, 2);
            // Send returns at once; the result arrives later through the callback passed to the
            // HTTPRequest constructor.
            request.Send();
        }

         /// <summary>
         /// Used by SimpleWebview to load each ad image. It follows the same state handling as
         /// HTTPReqJson, but builds each error text once, then logs it and passes it on.
         /// </summary>
         public static void HTTPFetchTexture(string url, Action<Texture2D> onSuccess, Action<string> onFail)
        {
            var request = new HTTPRequest(new Uri(url), (HTTPRequest req, HTTPResponse resp) =>
            {
                string errMsg = string.Empty;

                switch (req.State)
                {
                    // The request finished without any problem.
                    case HTTPRequestStates.Finished:
                        if (resp.IsSuccess)
                        {
                            // A 0x0 texture is only a placeholder; LoadImage resizes it to the
                            // dimensions of the decoded PNG or JPG data.
                            Texture2D newTex = new Texture2D(0, 0);
                            newTex.LoadImage(resp.Data);
                            onSuccess(newTex);

                        }
                        else
                        {
                            onFail("Request Finished without success!");
                        }
                        break;

                    // The request finished with an unexpected error. The request's Exception property may contain more info about the error.
                    case HTTPRequestStates.Error:
                        errMsg = "Request Finished with Error! " + (req.Exception != null ? (req.Exception.Message + "\n" + req.Exception.StackTrace) : "No Exception");
                        Debug.LogError(errMsg);
                        onFail(errMsg);
                        break;

                    // The request aborted, initiated by the user.
                    case HTTPRequestStates.Aborted:
                        errMsg = ("Request Aborted!");
                        Debug.LogWarning(errMsg);
                        onFail(errMsg);
                        break;

                    // Ceonnecting to the server is timed out.
                    case HTTPRequestStates.ConnectionTimedOut:
                        errMsg = ("Connection Timed Out!");
                        Debug.LogError(errMsg);
                        onFail(errMsg);
                        break;

                    // The request didn't finished in the given time.
                    case HTTPRequestStates.TimedOut:
                        errMsg = ("Processing the request Timed Out!");
                        Debug.LogError(errMsg);
                        onFail(errMsg);
                        break;
                }
            });
            request.DisableCache = true;
            // Images get 10 second limits, longer than the 2 seconds allowed for the JSON request.
            request.Timeout = new System.TimeSpan(0, 0, 10);
            request.EnableTimoutForStreaming = true;
            request.ConnectTimeout = new System.TimeSpan(0, 0, 10);
            request.Send();

        }

    }
}
