/*
 * Turns ad response text into a WebAdInfo. Text starting with "{" is deserialized, and anything
 * else returns a new WebAdInfo with an empty Items list, which tryParseData treats as a failure.
 */
using System;
using UnityEngine;

namespace com.norriria.gameworks.webview {
    class WelletecAdMsgParser {

        public static string partten = "<a (?<link>.*?)>(?<imgur>.*?)</a>";
        public static string parttenLink = "href=\"(?<link>.*?)\"";
        public static string parttenImgur = "src=\"(?<imgur>.*?)\">";


        public static SimpleWebview.WebAdInfo ParseJson(string msg)
        {
            SimpleWebview.WebAdInfo webAdInfo = new SimpleWebview.WebAdInfo();

            if (msg.StartsWith("{"))
            {
                webAdInfo = FrameworkUtils.JsonDeserialize<SimpleWebview.WebAdInfo>(msg);
            }
            return webAdInfo;
        }

    }
}
