using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using BestHTTP;
using com.norriria.gameworks;
using com.norriria.gameworks.webview;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>Ads, the house-ad panel and the remote ad config; HTTP goes to a local listener only.</summary>
    public class AdsTests : GameTest
    {
        const string Listing = "{\"Items\":[{\"Link\":\"https://shop.example/a\",\"Image\":\"https://ads.example/img/1.png\"},"
            + "{\"Link\":\"market://details?id=b\",\"Image\":\"https://ads.example/img/2.png\"}],\"cfg_show_rate\":\"3\"}";

        readonly LocalServer server = new LocalServer();

        public AdsTests() { HTTPRequest.HostOverride = server.Address; }

        public override void Dispose()
        {
            HTTPRequest.HostOverride = null;
            server.Dispose();
            base.Dispose();
        }

        /// <summary>Answers every path with the body set for its first segment ("ads", "img").</summary>
        sealed class LocalServer : IDisposable
        {
            readonly HttpListener listener = new HttpListener();
            public readonly Dictionary<string, (int status, byte[] body)> Replies = new Dictionary<string, (int, byte[])>();
            public readonly List<string> Requests = new List<string>();
            public readonly string Address;

            public LocalServer()
            {
                var probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                var port = ((IPEndPoint)probe.LocalEndpoint).Port;
                probe.Stop();
                Address = "http://127.0.0.1:" + port;
                listener.Prefixes.Add(Address + "/");
                listener.Start();
                new Thread(Serve) { IsBackground = true }.Start();
            }

            public void Reply(string segment, string body, int status = 200) { Replies[segment] = (status, Encoding.UTF8.GetBytes(body)); }

            void Serve()
            {
                while (listener.IsListening)
                {
                    HttpListenerContext ctx;
                    try { ctx = listener.GetContext(); } catch (Exception) { return; }
                    lock (Requests) Requests.Add(ctx.Request.Url.PathAndQuery);
                    var segment = ctx.Request.Url.AbsolutePath.Trim('/').Split('/')[0];
                    var reply = Replies.TryGetValue(segment, out var r) ? r : (404, new byte[0]);
                    ctx.Response.StatusCode = reply.Item1;
                    ctx.Response.OutputStream.Write(reply.Item2, 0, reply.Item2.Length);
                    ctx.Response.Close();
                }
            }

            public void Dispose() { listener.Close(); }
        }

        static GameObject Panel() { return Find("WebviewPanel_portrait(Clone)"); }

        [Fact]
        public void HousePanelLoadsListingBuildsButtonsCountsDownAndCloses()
        {
            server.Reply("ads", Listing);
            server.Replies["img"] = (200, new Texture2D(2, 2).EncodeToJPG());
            Find("BGLayer").AddComponent<Test>();
            EngineHost.RunFor(1f);

            var panel = Panel().GetComponent<SimpleWebview>();
            var buttons = panel.ItemContents.GetComponentsInChildren<GViewButton>(true);
            Assert.Equal(2, buttons.Length);
            Assert.All(buttons, b => Assert.True(b.IsClickable));
            Assert.Equal(2, buttons[0].GetComponent<RawImage>().texture.width);
            Assert.Equal("3", panel.CountDownText.text);
            Assert.Contains("/ads/?p=ios&b=com.android.test&f=json", server.Requests);

            EngineHost.RunFor(3.2f);
            Assert.Null(Panel());
        }

        [Theory]
        [InlineData(null, 200)]
        [InlineData("[]", 200)]
        [InlineData("{\"Items\":[]}", 200)]
        [InlineData(Listing, 500)]
        public void HousePanelClosesWhenListingFails(string body, int status)
        {
            if (body != null)
                server.Reply("ads", body, status);
            else
                HTTPRequest.HostOverride = "http://127.0.0.1:1";
            bool closed = false;
            SimpleWebview.ShowWebviewInformation("com.pujiadev.evlera", RuntimePlatform.Android, () => closed = true);
            EngineHost.RunUntilIdle();
            Assert.True(closed);
            Assert.Null(Panel());
            Assert.True(Logged("Url is not reachable https://ads.example/ads/?p=android&b=com.pujiadev.evlera&f=json"));
        }

        [Theory]
        [InlineData("{\"a\":1};\r\n ,", "{\"a\":1}")]
        [InlineData(" {\"a\":1}", "fail: not a valid json")]
        [InlineData("<html></html>", "fail: not a valid json")]
        public void JsonLookupPassesOnlyBracedText(string body, string expected)
        {
            server.Reply("ads", body);
            string result = null;
            WelletecAdAdc.HTTPReqJson("https://ads.example/ads/", s => result = s, e => result = "fail: " + e);
            EngineHost.RunUntilIdle();
            Assert.Equal(expected, result);
        }

        [Theory]
        [InlineData("https://shop.example/a", true)]
        [InlineData("HTTP://shop.example/a", true)]
        [InlineData("market://details?id=b", true)]
        [InlineData("itms-apps://itunes.example/app", true)]
        [InlineData("itms://itunes.example/app", true)]
        [InlineData("javascript:alert(1)", false)]
        [InlineData("file:///etc/passwd", false)]
        [InlineData("intent://scan/#Intent;end", false)]
        public void BannerOpensOnlyWebAndStoreLinks(string link, bool opened)
        {
            Run("add BGLayer GViewButton",
                "set BGLayer GViewButton.pUrl " + link,
                "set BGLayer GViewButton.IsClickable true",
                "send BGLayer OnPointerClick");
            Assert.Equal(opened, Logged("[OpenURL] " + link));
        }
    }
}
