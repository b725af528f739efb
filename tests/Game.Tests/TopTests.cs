/*
 * These tests drive the game through GameTest's Run script ("add" attaches a component, "send"
 * calls a method on a named object) and then check saved values, which scenes are loaded, found
 * objects and the host log. They cover the opening shown only on the first run, stage unlocking on
 * the select list, the preview-then-start flow with its ad counter, the tutorial shortcut, the
 * menu links and sharing, and text lookup. The first test relies on the saved CheckOpening flag
 * surviving Restart, so the second run skips the opening.
 */
using System.IO;
using System.Linq;
using evlera;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    public class TopTests : GameTest
    {
        static TopStageSelectPrefabController[] Entries()
        {
            // Only instantiated copies are kept; Unity appends "(Clone)" to those names, so any
            // template object without that suffix is excluded. The tests index the result as if it
            // were in stage order.
            return Object.FindObjectsOfType<TopStageSelectPrefabController>().Where(e => e.name.EndsWith("(Clone)")).ToArray();
        }

        [Fact]
        public void FirstRunShowsOpeningThenLaterRunsGoStraightToTop()
        {
            Run("add splashAnimation StartAnimation", "send splashAnimation EndSplash", "send splashAnimation ShowStartButton");
            Assert.True(Saved<bool>("CheckOpening"));
            Assert.Equal("Start", Find("opening").GetComponent<Animator>().state);
            Assert.False(Find("splash").activeSelf);
            Assert.False(SceneManager.GetSceneByName("Top").isLoaded);

            Restart();
            Run("add splashAnimation StartAnimation", "send splashAnimation EndSplash");
            Assert.True(SceneManager.GetSceneByName("Top").isLoaded);
            Assert.False(SceneManager.GetSceneByName("Start").isLoaded);
        }

        [Fact]
        public void EntriesUpToClearStageIdAreUnlocked()
        {
            // With ClearStageId 2, entries 0, 1 and 2 are selectable and entry 3 is not, so
            // unlocking runs up to and including the saved index.
            MonoSingleton<DataManager>.Instance.SaveData("ClearStageId", 2);
            Run("send StartSceneController OnClickStartButton");
            var entries = Entries();
            Assert.Equal(20, entries.Length);
            Assert.Equal(new[] { true, true, true, false }, entries.Take(4).Select(e => e.IsSelect));
            // The label is 1-based: the entry at index 19 shows "20".
            Assert.Equal("20", entries[19].transform.Find("selectTextGameObject/Text").GetComponent<Text>().text);
        }

        [Fact]
        public void PreviewThenStartSavesStageAndCountsAd()
        {
            MonoSingleton<DataManager>.Instance.SaveData("ClearStageId", 19);
            Run("send StartSceneController OnClickStartButton",
                "send stageNumberGameObject(Clone)[11] OnClickFirstSelect");
            // The first tap only previews the stage; SelectStageId and the icon change, but no
            // stage scene is loaded yet.
            var top = Object.FindObjectOfType<TopSceneController>();
            Assert.Equal(11, top.SelectStageId);
            Assert.Equal("item_74", top.StageIconImage.sprite.name);
            Run("send stageNumberGameObject(Clone)[11] OnClickSecondSelect");
            // The saved StageId is one more than SelectStageId: 11 becomes 12.
            Assert.Equal(12, Saved<int>("StageId"));
            Assert.Equal(1, BGLayer.adCount);
            Assert.True(SceneManager.GetSceneByName("Stage").isLoaded);
            Run("send StageSceneController OnClickRetry");
            // HideBanner is counted across both the stage start and the retry, which gives two
            // lines.
            Assert.Equal(2, EngineHost.Lines.Count(l => l.Contains("UnityPlayerActivity.HideBanner()")));
        }

        [Fact]
        public void TutorialButtonStartsStageOneFromMethod()
        {
            Run("send StartSceneController OnClickStartButton", "send TopSceneController OnClickTutorialButton");
            Assert.Equal(1, Saved<int>("StageId"));
            Assert.Equal("Method", Saved<string>("Stage01From"));
            // The tutorial path saves stage 1 with the "Method" origin and logs no HideBanner,
            // unlike the path through a selected stage.
            Assert.False(Logged("HideBanner"));
        }

        [Fact]
        public void MenuLinksAndShare()
        {
            // The dialog is closed first so that the later assertion shows OnClickMenuButton
            // reopening it.
            Run("send StartSceneController OnClickStartButton", "send TopSceneController OnClickDialogCloseButton");
            Assert.False(Find("menuDialogGameObject").activeSelf);
            Run("send TopSceneController OnClickMenuButton", "send TopSceneController OnClickPraivacyLink",
                "send TopSceneController OnClickTermLink", "send TopSceneController OnClickTwitterButton");
            Assert.True(Find("menuDialogGameObject").activeSelf);
            // Only the privacy and term links open URLs; the Twitter button is checked through the
            // capture file and the share log instead.
            Assert.Equal(2, EngineHost.Lines.Count(l => l.StartsWith("[OpenURL] https://")));
            var image = Path.Combine(DataPath, "datas", "screencapture.jpg");
            Assert.True(new FileInfo(image).Length > 0);
            Assert.True(Logged("UnityBridge.SocialShare(\"每天早上田中都会来接我\""));
        }

        [Theory]
        [InlineData("NETWORK_ERROR_TEXT", "English", "Cannot connect to the network.\nPlease check your connection.")]
        [InlineData("START_TEXT", "TChinese", "點擊開始")]
        [InlineData("HINT_1\\n", "English", "HINT_1\n")]
        [InlineData("START_TEXT", "French", "START_TEXT")]
        public void TextLookupFallsBackToTheKey(string key, string language, string expected)
        {
            // A known key and language give the stored text. The key written with a literal
            // backslash-n comes back as itself but with a real newline. An unknown language such
            // as French returns the key unchanged.
            Assert.Equal(expected, LocalizeManager.Instance.GetLocalizedText(key, language));
        }
    }
}
