/*
 * Drives the game's ad code through the engine host and a local HTTP listener. Each test can
 * redirect the game's requests with HTTPRequest.HostOverride, and can boot again on a copied
 * Assets tree whose ad config file is rewritten or deleted. It then runs console commands ("add",
 * "send", "set") and frames, and checks log lines, the paths the listener recorded and the
 * callbacks it got. LocalServer answers on a background thread from replies keyed by the first
 * path segment. Dispose undoes the override, project root, cached ad config and stored ad-removal
 * key before the base teardown.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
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
        /// <summary>
        /// Two items and a show rate given as the string "3".
        /// InitPicksGwadsdkRequestsAdsAndTakesTheShowRate expects InstCounter to become 3 from it.
        /// </summary>
        const string Listing = "{\"Items\":[{\"Link\":\"https://shop.example/a\",\"Image\":\"https://ads.example/img/1.png\"},"
            + "{\"Link\":\"market://details?id=b\",\"Image\":\"https://ads.example/img/2.png\"}],\"cfg_show_rate\":\"3\"}";

        /// <summary>
        /// xUnit builds a new instance for each test, so each test gets its own listener on its own
        /// port.
        /// </summary>
        readonly LocalServer server = new LocalServer();
        /// <summary>
        /// Read before any test changes EngineHost.ProjectRoot, so Dispose can restore it after
        /// UseAdConfig pointed it at a copy.
        /// </summary>
        readonly string projectRoot = EngineHost.ProjectRoot;

        /// <summary>
        /// Each test relies on the game's requests, whatever host their URLs name, arriving at this
        /// listener.
        /// </summary>
        public AdsTests() { HTTPRequest.HostOverride = server.Address; }

        public override void Dispose()
        {
            HTTPRequest.HostOverride = null;
            server.Dispose();
            EngineHost.ProjectRoot = projectRoot;
            ForgetAdConfig();
            // A value one test stores under this key would otherwise still be seen by the next
            // test.
            XPlayerPrefs.DeleteKey("gw_ad_remove");
            base.Dispose();
        }

        /// <summary>GameworksAdMgr keeps the config it loaded for the life of the process.</summary>
        static void ForgetAdConfig()
        {
            // Reflection on the private static field; if that field is not found, GetField returns
            // null and this call throws a NullReferenceException.
            typeof(GameworksAdMgr).GetField("mScriptableGWADConfig", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        }

        /// <summary>Boots again on a copy of the project's Assets whose GWAdConfigData is that text (none if null).</summary>
        void UseAdConfig(string json)
        {
            // Each file keeps its path relative to the project root, so "Assets/x" is copied to
            // "root/Assets/x". File.Copy throws on an existing target, so this runs once per test.
            var root = Path.Combine(DataPath, "root");
            foreach (var f in Directory.GetFiles(Path.Combine(projectRoot, "Assets"), "*", SearchOption.AllDirectories))
            {
                var to = Path.Combine(root, Path.GetRelativePath(projectRoot, f));
                Directory.CreateDirectory(Path.GetDirectoryName(to));
                File.Copy(f, to);
            }
            // Single throws unless the copy holds exactly one GWAdConfigData.json.
            var config = Directory.GetFiles(root, "GWAdConfigData.json", SearchOption.AllDirectories).Single();
            // A null config deletes the file. Per ProvidersFollowTheConfig, that gives the PC stub
            // for both ad kinds.
            if (json == null)
                File.Delete(config);
            else
                File.WriteAllText(config, json);
            EngineHost.ProjectRoot = root;
            // The cached config is cleared so the restarted game reads the rewritten file, not the
            // one it loaded before.
            ForgetAdConfig();
            Restart(); // WelletecRec runs GameAdManager.Init
        }

        /// <summary>Answers every path with the body set for its first segment ("ads", "img").</summary>
        sealed class LocalServer : IDisposable
        {
            readonly HttpListener listener = new HttpListener();
            public readonly Dictionary<string, (int status, byte[] body)> Replies = new Dictionary<string, (int, byte[])>();
            public readonly Dictionary<string, int> DelayMs = new Dictionary<string, int>();
            public readonly List<string> Requests = new List<string>();
            public readonly string Address;

            public LocalServer()
            {
                // Binding to port 0 makes the OS pick a free port. The probe is then stopped so
                // HttpListener can take that port.
                var probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                var port = ((IPEndPoint)probe.LocalEndpoint).Port;
                probe.Stop();
                Address = "http://127.0.0.1:" + port;
                // HttpListener rejects a prefix that does not end in "/".
                listener.Prefixes.Add(Address + "/");
                listener.Start();
                // A background thread does not keep the test process alive.
                new Thread(Serve) { IsBackground = true }.Start();
            }

            /// <summary>
            /// Replaces any earlier reply for that segment; the body is sent as UTF-8.
            /// </summary>
            public void Reply(string segment, string body, int status = 200) { Replies[segment] = (status, Encoding.UTF8.GetBytes(body)); }

            void Serve()
            {
                // GetContext throws once Dispose closes the listener, which ends this loop and the
                // thread.
                while (listener.IsListening)
                {
                    HttpListenerContext ctx;
                    try { ctx = listener.GetContext(); } catch (Exception) { return; }
                    // The full path and query is recorded before the reply, so even 404 requests
                    // show up in Requests.
                    lock (Requests) Requests.Add(ctx.Request.Url.PathAndQuery);
                    // For example, "/ads/?p=ios" has AbsolutePath "/ads/", which trims to "ads".
                    // "/img/1.png" gives "img", and "/" gives "".
                    var segment = ctx.Request.Url.AbsolutePath.Trim('/').Split('/')[0];
                    // A segment with no reply gets a 404 with an empty body.
                    var reply = Replies.TryGetValue(segment, out var r) ? r : (404, new byte[0]);
                    // The wait comes before the status is written, so the client sees no response
                    // at all until it ends.
                    if (DelayMs.TryGetValue(segment, out var ms)) Thread.Sleep(ms);
                    ctx.Response.StatusCode = reply.Item1;
                    ctx.Response.OutputStream.Write(reply.Item2, 0, reply.Item2.Length);
                    ctx.Response.Close();
                }
            }

            public void Dispose() { listener.Close(); }
        }

        [Fact]
        public void InitPicksGwadsdkRequestsAdsAndTakesTheShowRate()
        {
            // With this listing, Init must pick the SDK bridge plugin and fetch the listing. Only
            // the start of the query is checked, so the value after "c=" may vary.
            server.Reply("ads", Listing);
            Run("add BGLayer GameAdManager", "send BGLayer Init", "add BGLayer AdStirInterstitialManager", "send BGLayer Show");
            Assert.IsType<GameworksGWADSDKAndroid>(GameworksAdMgr.Instance.GetInstPlugin());
            Assert.True(Logged("gwadsdkunitybridge.UnityBridge.initialize()"));
            Assert.True(Logged("UnityBridge.SafeCheck("));
            Assert.Contains(server.Requests, r => r.StartsWith("/ads/?p=android&b=com.pujiadev.evlera&f=json&c="));
            Assert.Equal(3, GameAdManager.InstCounter);
            Assert.True(Logged("gwadsdkunitybridge.UnityBridge.showInterstitialAd()"));
        }

        /// <summary>
        /// Each row gives the config text, the expected interstitial plugin name and the expected
        /// video plugin name. Here {} selects the SDK bridge for both kinds. In either slot, 3 and
        /// 2 each map to one fixed provider type, and 0 and 7 give the PC stub.
        /// </summary>
        [Theory]
        [InlineData(null, "GameworksAdPCStub", "GameworksAdPCStub")]
        [InlineData("{}", "GameworksGWADSDKAndroid", "GameworksGWADSDKAndroid")]
        [InlineData("{\"AndroidInstPlatform\":0,\"AndroidVideoPlatform\":3}", "GameworksAdPCStub", "GameworksAdmobAd")]
        [InlineData("{\"AndroidInstPlatform\":3,\"AndroidVideoPlatform\":2}", "GameworksAdmobAd", "GameworksInmobiAd")]
        [InlineData("{\"AndroidInstPlatform\":2,\"AndroidVideoPlatform\":7}", "GameworksInmobiAd", "GameworksAdPCStub")]
        public void ProvidersFollowTheConfig(string config, string inst, string reward)
        {
            UseAdConfig(config);
            Assert.Equal(inst, GameworksAdMgr.Instance.GetInstPlugin().GetType().Name);
            Assert.Equal(reward, GameworksAdMgr.Instance.GetRewardPlugin().GetType().Name);
        }

        /// <summary>
        /// The "{}" row needs no load event and sends no reward command, since the empty string is
        /// run as the command. The other rows load, reward and close through a provider's own
        /// events.
        /// </summary>
        [Theory]
        [InlineData("{}", null, "", "GWADUnityMgr onADCloseCallback closed")]
        [InlineData("{\"AndroidVideoPlatform\":3}", "AdMobRewardBasedVideoAd OnAdLoaded", "send AdMobRewardBasedVideoAd OnAdRewarded", "AdMobRewardBasedVideoAd OnAdClosed")]
        [InlineData("{\"AndroidVideoPlatform\":2}", "InMobiRewardedVideoAd OnAdLoadSucceeded", "send InMobiRewardedVideoAd OnAdRewardActionCompleted", "InMobiRewardedVideoAd OnAdDismissed")]
        public void VideoThroughAdStirRewardsWhenTheAdCloses(string config, string loaded, string rewarded, string closed)
        {
            UseAdConfig(config);
            var got = new List<AdStirMovieRewardManager.ResponseStatus>();
            Run("add BGLayer AdStirMovieRewardManager", loaded == null ? "" : "send " + loaded);
            Find("BGLayer").GetComponent<AdStirMovieRewardManager>().Show(got.Add);
            EngineHost.RunUntilIdle();
            // Showing reports STARTED first; the reward comes only later.
            Assert.Equal(new[] { AdStirMovieRewardManager.ResponseStatus.STARTED }, got);

            Run(rewarded, "send " + closed);
            // A reward followed by a close must add SUCCESS and then CLOSE, in that order.
            Assert.Equal(new[] { AdStirMovieRewardManager.ResponseStatus.STARTED, AdStirMovieRewardManager.ResponseStatus.SUCCESS,
                AdStirMovieRewardManager.ResponseStatus.CLOSE }, got);
        }

        [Theory]
        [InlineData("{\"AndroidVideoPlatform\":3}", "AdMobRewardBasedVideoAd OnAdLoaded", "AdMobRewardBasedVideoAd OnAdClosed", "[Admob]HandleRewardBasedVideoLoaded")]
        [InlineData("{\"AndroidVideoPlatform\":2}", "InMobiRewardedVideoAd OnAdLoadSucceeded", "InMobiRewardedVideoAd OnAdDismissed", "[Inmobi]HandleOnAdLoadSucceded")]
        public void VideoClosedBeforeItsRewardFailsOnceAndGrantsNothing(string config, string loaded, string closed, string loadedLog)
        {
            UseAdConfig(config);
            var got = new List<AdStirMovieRewardManager.ResponseStatus>();
            Run("add BGLayer AdStirMovieRewardManager", "send " + loaded);
            Find("BGLayer").GetComponent<AdStirMovieRewardManager>().Show(got.Add);
            // The first close comes before any reward, so it gives FAILED. The later load and
            // close must add nothing, because the callback has already failed once.
            Run("send " + closed, "send " + loaded, "send " + closed);
            Assert.Equal(new[] { AdStirMovieRewardManager.ResponseStatus.STARTED, AdStirMovieRewardManager.ResponseStatus.FAILED }, got);
            // Each of the two load events logs once, so the provider reloads after the unrewarded
            // close.
            Assert.Equal(2, EngineHost.Lines.Count(l => l.StartsWith(loadedLog)));
        }

        [Fact]
        public void InMobiLoadRetriesStopOnceTheirBudgetIsSpent()
        {
            UseAdConfig("{\"AndroidInstPlatform\":2}");
            var events = Find("InMobiInterstitialAd").GetComponent<InMobiAds.Api.InMobiAdEvents>();
            for (int i = 0; i < 16; i++) events.OnAdLoadFailed(); // all within one 10 s wait
            // After 11 s, the retries set off by the 16 failures have run, and loads counts every
            // load so far. One more failure must then start no further load within another 11 s.
            EngineHost.RunFor(11f);
            int loads = EngineHost.Lines.Count(l => l.StartsWith("[InMobi] load InterstitialAd"));
            events.OnAdLoadFailed();
            EngineHost.RunFor(11f);
            Assert.Equal(loads, EngineHost.Lines.Count(l => l.StartsWith("[InMobi] load InterstitialAd")));
        }

        [Fact]
        public void AdMobInterstitialClosesThenLoadsTheNextOne()
        {
            UseAdConfig("{\"AndroidInstPlatform\":3}");
            Run("send AdMobInterstitialAd OnAdLoaded", "add BGLayer AdStirInterstitialManager", "send BGLayer Show");
            Assert.True(Logged("[AdMobInterstitialAd] show admob-inst-id"));
            Run("send AdMobInterstitialAd OnAdOpening", "send AdMobInterstitialAd OnAdClosed");
            Assert.True(Logged("[Admob]HandleOnInstAdClosed event received"));
            // One load at start and one after the close make 2.
            Assert.Equal(2, EngineHost.Lines.Count(l => l == "[AdMob] load interstitial admob-inst-id"));
        }

        [Fact]
        public void VideoNotLoadedAlertsAndFails()
        {
            UseAdConfig("{\"AndroidVideoPlatform\":3}");
            bool failed = false;
            // No frame is run, so the failure must be reported within the ShowVideo call itself.
            GameAdManager.Instance.ShowVideo(() => { }, () => failed = true);
            Assert.True(failed);
            Assert.True(Logged("UnityBridge.ShowAlartDialog(\"网络错误\""));
        }

        [Fact]
        public void RemovedAdsGrantTheVideoAtOnceAndSkipTheProvidersNextTime()
        {
            Run("send GameAdManager SetAdRemove true",
                "add BGLayer AdStirMovieRewardManager", "send BGLayer Show");
            // With ads removed, Show grants the reward at once and never asks a provider for a
            // video.
            Assert.True(Logged("video ad is removed, pass"));
            Assert.True(Logged("Rewarded"));
            Assert.False(Logged("showVideoAd"));

            // The flag must survive Restart, so the interstitial never reaches the SDK bridge
            // afterwards.
            Restart();
            Run("add BGLayer GameAdManager", "send BGLayer Init", "send BGLayer ShowInterstitial");
            Assert.False(Logged("gwadsdkunitybridge"));
        }

        /// <summary>
        /// Returns null once the panel object has been destroyed.
        /// </summary>
        static GameObject Panel() { return Find("WebviewPanel_portrait(Clone)"); }

        [Fact]
        public void HousePanelLoadsListingBuildsButtonsCountsDownAndCloses()
        {
            server.Reply("ads", Listing);
            // Every "img" path gets the same 2x2 JPG.
            server.Replies["img"] = (200, new Texture2D(2, 2).EncodeToJPG());
            server.DelayMs["img"] = 700; // each image comes after the panel has enabled its buttons
            Find("BGLayer").AddComponent<Test>();
            // Each image arrives in its own time: run frames until both buttons are built.
            EngineHost.Frame();
            var panel = Panel().GetComponent<SimpleWebview>();
            // Waits at most 3 s of game time for both buttons, so a missing image ends in the
            // failed count check rather than a hang.
            var end = Time.time + 3f;
            while (Time.time < end && panel.ItemContents.childCount < 2)
                EngineHost.Frame();

            var buttons = panel.ItemContents.GetComponentsInChildren<GViewButton>(true);
            Assert.Equal(2, buttons.Length);
            Assert.NotNull(buttons[0].GetComponent<RawImage>().texture);
            Assert.All(buttons, b => Assert.True(b.IsClickable));
            // This query has no "c=" part, so the whole string is matched exactly.
            Assert.Contains("/ads/?p=ios&b=com.android.test&f=json", server.Requests);

            // After the countdown, the panel object is gone. Its component, captured earlier,
            // still shows the final "0".
            EngineHost.RunFor(4f);
            Assert.Null(Panel());
            Assert.Equal("0", panel.CountDownText.text);
        }

        /// <summary>
        /// The rows cover no server at all, a JSON array, an empty Items list and a server error.
        /// Each must close the panel and call the close callback.
        /// </summary>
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
            // The log names the URL the game built, not the overridden host.
            Assert.True(Logged("Url is not reachable https://ads.example/ads/?p=android&b=com.pujiadev.evlera&f=json"));
        }

        /// <summary>
        /// In the first row, the text after the closing brace is dropped. In the second, a leading
        /// space makes the body fail, so it must start with "{".
        /// </summary>
        [Theory]
        [InlineData("{\"a\":1};\r\n ,", "{\"a\":1}")]
        [InlineData(" {\"a\":1}", "fail: not a valid json")]
        public void JsonLookupPassesOnlyBracedText(string body, string expected)
        {
            server.Reply("ads", body);
            string result = null;
            WelletecAdAdc.HTTPReqJson("https://ads.example/ads/", s => result = s, e => result = "fail: " + e);
            EngineHost.RunUntilIdle();
            Assert.Equal(expected, result);
        }

        [Fact]
        public void ImageFetchFailsOnAnErrorStatus()
        {
            string result = null;
            // No "img" reply is set, so the listener answers 404 and the fetch fails with this
            // message.
            WelletecAdAdc.HTTPFetchTexture("https://ads.example/img/1.png", t => result = "loaded", e => result = e);
            EngineHost.RunUntilIdle();
            Assert.Equal("Request Finished without success!", result);
        }

        /// <summary>
        /// The "javascript:" row must produce no "[OpenURL]" line.
        /// </summary>
        [Theory]
        [InlineData("https://shop.example/a", true)]
        [InlineData("javascript:alert(1)", false)]
        public void BannerOpensOnlyWebAndStoreLinks(string link, bool opened)
        {
            // The console sets the button's link and its clickable flag, then sends OnPointerClick
            // with no event data.
            Run("add BGLayer GViewButton",
                "set BGLayer GViewButton.pUrl " + link,
                "set BGLayer GViewButton.IsClickable true",
                "send BGLayer OnPointerClick");
            Assert.Equal(opened, Logged("[OpenURL] " + link));
        }
    }
}
