/*
 * Plays the Stage and Ending scenes through player commands: room moves, picking, dropping and
 * combining items, clearing a stage, the tutorial, hints, the ending, sounds, texts and ad calls.
 * Get, Bar, On and Count are short helpers over the player's objects and log. Art copies the
 * project's Assets into a folder beside the save folder, adds generated JPGs of chosen sizes and
 * restarts the game from there. Dispose points the project root back and deletes the copy before
 * the shared cleanup.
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
    /// <summary>The Stage and Ending scenes: rooms, items, stage end, tutorial, hints, ending, sound, texts, ads.</summary>
    public class StageTests : GameTest
    {
        /// <summary>
        /// Read when the test object is built, before Art can move the project root, so Dispose can
        /// restore it.
        /// </summary>
        readonly string originalRoot = EngineHost.ProjectRoot;
        /// <summary>
        /// Set only by Art, and Dispose uses it to tell whether a copy exists.
        /// </summary>
        string artRoot;

        /// <summary>Picks up each item through the get dialog and its OK button.</summary>
        void Get(params int[] ids)
        {
            // Each id goes through the get dialog and its OK button, the same path as a tap, so
            // the bar and dialog rules apply.
            foreach (var id in ids) Run("send StageSceneController ItemGetDialog " + id, "send StageSceneController OnClickDialogOkButton");
        }

        /// <summary>
        /// The items in the bar, in child order. Inactive ones are left out.
        /// </summary>
        ItemPrefabController[] Bar() { return Find("ItemList").GetComponentsInChildren<ItemPrefabController>(); }

        static bool On(string name) { return Find(name).activeSelf; }

        static int Count(string text) { return EngineHost.Lines.Count(l => l.Contains(text)); }

        /// <summary>Art files of the given sizes beside the game's Resources: the project root moves to a copy.</summary>
        void Art(params (string path, int w, int h)[] files)
        {
            // The copy lives next to DataPath with an -art suffix, apart from the save folder that
            // the base cleanup deletes.
            artRoot = DataPath + "-art";
            foreach (var f in Directory.GetFiles(Path.Combine(EngineHost.ProjectRoot, "Assets"), "*", SearchOption.AllDirectories))
            {
                // Each file keeps its path relative to the project root, so Assets paths resolve
                // the same way inside the copy.
                var to = Path.Combine(artRoot, Path.GetRelativePath(EngineHost.ProjectRoot, f));
                Directory.CreateDirectory(Path.GetDirectoryName(to));
                File.Copy(f, to);
            }
            foreach (var (path, w, h) in files)
            {
                var to = Path.Combine(artRoot, "Assets/Art/Resources", path + ".jpg");
                Directory.CreateDirectory(Path.GetDirectoryName(to));
                // A blank texture of the requested size is encoded as a JPG. Only its dimensions
                // are checked later.
                File.WriteAllBytes(to, new Texture2D(w, h).EncodeToJPG());
            }
            // The root is switched before Restart so that the game boots from the copy.
            EngineHost.ProjectRoot = artRoot;
            Restart();
        }

        public override void Dispose()
        {
            // Only tests that called Art have a copy to remove.
            if (artRoot != null)
            {
                EngineHost.ProjectRoot = originalRoot;
                Directory.Delete(artRoot, true);
            }
            base.Dispose();
        }

        // ---- jobs ----

        [Fact]
        public void RoomsMoveTheStripShowTheArrowsAndTellTheStage()
        {
            // The strip moves 1080 per room: the left room at +1080, the centre at 0 and the right
            // at -1080. The arrow toward an edge hides there, and centerHanger is hidden outside
            // the centre.
            EnterStage(16);
            Run("send StageSceneController OnClickLeftButton");
            Assert.Equal(1080f, Find("stageGameObject").transform.localPosition.x);
            Assert.False(On("LeftButton"));
            Assert.False(On("centerHanger"));
            Run("send StageSceneController OnClickRightButton", "send StageSceneController OnClickRightButton");
            Assert.Equal(-1080f, Find("stageGameObject").transform.localPosition.x);
            Assert.False(On("RightButton"));
            // Naming stage 16 in notMoveLeftRooms keeps the left arrow hidden even back in the
            // centre room.
            Run("set StageSceneController StageSceneController.notMoveLeftRooms 16", "send StageSceneController ToCenterRoom");
            Assert.Equal(0f, Find("stageGameObject").transform.localPosition.x);
            Assert.True(On("centerHanger") && On("RightButton"));
            Assert.False(On("LeftButton"));
        }

        [Fact]
        public void Stage12ScrollsEndlesslyWithArrowsBlockedUntilTheMoveEnds()
        {
            EnterStage(12);
            // Gives the stage 12 controller its three rooms in order.
            Run("set Stage12(Clone) Stage12PrefabController.rooms doorWrapGameObject,centerRoomGameObject,evleraWrapGameObject");
            // The click is checked mid-move: both arrows stop taking touches until RunUntilIdle
            // ends the move.
            EngineHost.Send(Find("StageSceneController"), "OnClickLeftButton", null, false);
            Assert.False(Find("LeftButton").GetComponent<Image>().raycastTarget);
            EngineHost.RunUntilIdle();
            Assert.True(Find("LeftButton").GetComponent<Image>().raycastTarget && Find("RightButton").GetComponent<Image>().raycastTarget);
            // After one left move, evleraWrapGameObject sits at -1080. A second move puts the
            // strip at 2160 and centerRoomGameObject at -2160.
            Assert.Equal(-1080f, Find("evleraWrapGameObject").transform.localPosition.x);
            Run("send StageSceneController OnClickLeftButton");
            Assert.Equal(2160f, Find("stageGameObject").transform.localPosition.x);
            Assert.Equal(-2160f, Find("centerRoomGameObject").transform.localPosition.x);
        }

        [Fact]
        public void Stage12PlacedUnderTheStageObjectScrollsToo()
        {
            // The Stage scene holds a stage 12 under the stage object, as the editor can place one.
            EngineHost.SceneExtras += scene =>
            {
                // Only the Stage scene gets the controller, on the Stage12 child under its first
                // root's stageGameObject.
                if (scene.name == "Stage") scene.GetRootGameObjects()[0].transform.Find("stageGameObject/Stage12").gameObject.AddComponent<Stage12PrefabController>();
            };
            EnterStage(12);
            Run("set Stage12 Stage12PrefabController.rooms doorWrapGameObject,centerRoomGameObject,evleraWrapGameObject",
                "send StageSceneController OnClickLeftButton");
            // The strip moves the usual 1080, and the wrapping still happens from this placement.
            Assert.Equal(1080f, Find("stageGameObject").transform.localPosition.x);
            Assert.Equal(-1080f, Find("evleraWrapGameObject").transform.localPosition.x);
        }

        [Fact]
        public void MenuLinksReceiptAndKeyLock()
        {
            EnterStage(3);
            // Opening the menu shows its interstitial. The next commands open the link, the
            // receipt error dialog and the key lock with its sound, then close the menu.
            Run("send StageSceneController OnClickMenuButton");
            Assert.True(Logged("ShowMenuInterstitial()") && On("menuDialog"));
            Run("send StageSceneController OnClickMenuMomotaro", "send StageSceneController OnClickMenuRecipit",
                "send StageSceneController ShowKeyLock", "send StageSceneController OnClickMenuCloseButton");
            Assert.True(Logged("[OpenURL] market://details?id=jp.daldevo.inc.momotaro"));
            Assert.True(On("recipitErrorDialog") && On("keyLock") && Logged("play door_gacha"));
            Assert.False(On("menuDialog"));
        }

        [Fact]
        public void PickedItemGoesIntoTheBar()
        {
            EnterStage(3);
            // Tapping item 5 in the stage prefab opens the get dialog with its sprite. OK then
            // adds one bar entry named item with itemId 5 and closes the dialog.
            Run("send Stage03(Clone) OnClickItem 5");
            Assert.True(On("dialog"));
            Assert.Equal("item_5", Find("dialogItemImage").GetComponent<Image>().sprite.name);
            Run("send StageSceneController OnClickDialogOkButton");
            var item = Assert.Single(Bar());
            Assert.Equal("item", item.name);
            Assert.Equal(5, item.itemId);
            Assert.False(On("dialog"));
        }

        [Theory]
        [InlineData(3, false)]
        [InlineData(4, true)]
        public void TheBarHoldsFourItems(int held, bool full)
        {
            EnterStage(3);
            // With 3 items held, item 9 goes to the get dialog and its object hides. With 4 held,
            // the full dialog shows and the object stays.
            Get(Enumerable.Range(1, held).ToArray());
            Run("add evleraWrapGameObject ItemGetController", "send evleraWrapGameObject OnClickItemGetCheckItemMax 9");
            Assert.Equal(full, On("itemFullDialog"));
            Assert.Equal(!full, On("dialog"));
            Assert.Equal(full, On("evleraWrapGameObject"));
        }

        [Fact]
        public void DropOnADropControllerRunsItsAnimationThenShowsTheResult()
        {
            EnterStage(3);
            Get(5);
            Find("evleraWrapGameObject").SetActive(false);
            // Item 5 is in beforeItemIds, so dragging it hides it and starts animator Action 2.
            // The animation-end event then shows the after objects, sets Action back to 0 and
            // removes the item, inactive ones included.
            Run("set dropController DropController.beforeItemIds 7,5", "set dropController DropController.afterItemGameObject HideOwnObject,evleraWrapGameObject",
                "set dropController DropController.dropEndSuccessed true", "drag 5 dropController");
            Assert.False(On("item"));
            Assert.True(Logged("/animator Action=2"));
            Assert.True(Find("dropController").GetComponent<DropController>().IsSuccessFlg);
            Run("send dropController EndAnimationEvent 1");
            Assert.True(On("evleraWrapGameObject"));
            Assert.True(Logged("/animator Action=0"));
            Assert.Empty(Find("ItemList").GetComponentsInChildren<ItemPrefabController>(true));
            Assert.False(Find("NoTouchCollider").GetComponent<Image>().enabled);
        }

        [Fact]
        public void ADropControllerRefusesOtherItems()
        {
            EnterStage(3);
            Get(6);
            // Item 6 is not in beforeItemIds, so it stays visible in the bar and touches are not
            // blocked.
            Run("set dropController DropController.beforeItemIds 5", "drag 6 dropController");
            Assert.True(Bar()[0].gameObject.activeSelf);
            Assert.False(Find("NoTouchCollider").GetComponent<Image>().enabled);
        }

        [Fact]
        public void TheTrapKeepsTheFirstItemDroppedIntoIt()
        {
            EnterStage(3);
            Get(5, 6);
            // The second drop is refused: the trap keeps item 5, no longer dragged, and item 6
            // stays in the bar.
            Run("add trapZoneGameObject TrapZoneController", "drag 5 trapZoneGameObject", "drag 6 trapZoneGameObject");
            var trapped = Find("trapZoneGameObject").GetComponentsInChildren<ItemPrefabController>();
            Assert.Equal(5, Assert.Single(trapped).itemId);
            Assert.False(trapped[0].isDrag);
            Assert.Equal(6, Assert.Single(Bar()).itemId);
        }

        [Fact]
        public void CombiningConsumesTheSetAndTellsTheStage()
        {
            EnterStage(13);
            // With 5 held, getting 6 completes combineItemIds: the dialog shows item_90's sprite
            // and the bar empties.
            Run("set Stage13(Clone) StagePrefabController.combineItemIds 5,6");
            Get(5);
            Run("send StageSceneController ItemGetDialog 6", "send StageSceneController OnClickDialogOkButton");
            Assert.True(On("dialog"));
            Assert.Equal("item_90", Find("dialogItemImage").GetComponent<Image>().sprite.name);
            Assert.Empty(Bar());
        }

        [Fact]
        public void TheDoorWithTheTrapItemClearsTheStage()
        {
            EnterStage(3);
            Get(5);
            // The door checks the trapped item against trapSuccessItemId. A match clears stage 3,
            // saves it, shows the ads and stops the music.
            Run("add trapZoneGameObject TrapZoneController", "drag 5 trapZoneGameObject",
                "set Stage03(Clone) StagePrefabController.trapSuccessItemId 5", "send Stage03(Clone) OnclickDoorButton");
            Assert.True(On("gameClearDialog"));
            Assert.Equal(3, Saved<int>("ClearStageId"));
            Assert.True(Logged("ShowInterstitial()") && Logged("ShowBanner()") && Logged("AudioManager stop"));
            Assert.False(Find("NoTouchCollider").GetComponent<Image>().enabled);
        }

        [Fact]
        public void RetryNextAndOtherStage()
        {
            EnterStage(3);
            // Retry loads the Stage scene a second time for the same stage. Next Stage moves to
            // stage 4 with its interstitial. Other Stage returns to Top and unloads Stage.
            Run("send StageSceneController OnClickRetry");
            Assert.Equal(2, Count("[Scene] loaded Stage"));
            Assert.Equal(3, Object.FindObjectOfType<StageSceneController>().StageId);
            Run("send StageSceneController OnClickNextStage");
            Assert.Equal(4, Object.FindObjectOfType<StageSceneController>().StageId);
            Assert.True(Logged("ShowNextInterstitial()"));
            Run("send StageSceneController OnClickOtherStage");
            Assert.True(SceneManager.GetSceneByName("Top").isLoaded);
            Assert.False(SceneManager.GetSceneByName("Stage").isLoaded);
        }

        [Fact]
        public void TutorialStepsLeadToTheClearDialog()
        {
            EnterStage(1);
            // The tutorial's steps are the numbered clones. Pressing each in order, one OK, and a
            // drop of item 26 with its animation end bring up step 07.
            Run("set Stage01(Clone) StagePrefabController.isTutorialStage true", "send Stage01(Clone) Init",
                "send 01(Clone) Press", "send 02(Clone)/Circle Press", "send 03(Clone)/Circle Press",
                "send StageSceneController OnClickDialogOkButton", "send 04(Clone) Press", "send 05(Clone)/Circle Press",
                "add trapZoneGameObject DropController", "set trapZoneGameObject DropController.beforeItemIds 26",
                "set trapZoneGameObject DropController.HideOwnObject adhesiveAfter",
                "set trapZoneGameObject DropController.afterItemGameObject adhesiveAfter",
                "set trapZoneGameObject DropController.dropEndSuccessed true", "drag 26 trapZoneGameObject",
                "send trapZoneGameObject EndAnimationEvent 0");
            Assert.NotNull(Find("07(Clone)"));
            Run("send 07(Clone)/Circle Press");
            // Step 07 hides the skip button and the item list. Step 08's OK clears stage 1 without
            // an interstitial.
            Assert.False(On("skipButtonGameObject") || On("ItemListGameObject"));
            Run("send 08(Clone)/OKButton Press");
            Assert.True(On("gameClearDialog"));
            Assert.Equal(1, Saved<int>("ClearStageId"));
            Assert.False(Logged("ShowInterstitial()"));
        }

        [Theory]
        [InlineData("Method")]
        [InlineData("StageSelect")]
        public void TutorialSkip(string from)
        {
            EnterStage(1);
            // Stage01From picks the skip path. Method returns to Top with StageId 1 and nothing
            // cleared. StageSelect clears stage 1, sets StageId 2 and shows the clear dialog.
            MonoSingleton<DataManager>.Instance.SaveData("Stage01From", from);
            Run("send Stage01(Clone) OnClickSkip");
            bool method = from == "Method";
            Assert.Equal(method, SceneManager.GetSceneByName("Top").isLoaded);
            Assert.Equal(method ? 1 : 2, Saved<int>("StageId"));
            Assert.Equal(method ? 0 : 1, Saved<int>("ClearStageId"));
            if (!method) Assert.True(On("gameClearDialog"));
        }

        [Fact]
        public void HintOpensAfterTheVideoAndStaysOpen()
        {
            EnterStage(8);
            // Only the first hint is offered. Its text stays hidden until the video callback,
            // which opens hint 1 and offers hint 2.
            Run("send StageSceneController OnClickHintDialog");
            Assert.False(On("hintParent2") || On("hintParent3") || On("AdstirPlugin"));
            Run("send hintDialog OnClickHint 0");
            Assert.True(Logged("ShowIncentiveVideo()"));
            Assert.False(On("hintText1"));
            Run("send hintDialog CallBack ok");
            Assert.True(On("hintText1") && On("hintParent2") && On("hintButton2"));
            Assert.False(On("hintButton1"));
            // Closing and reopening keeps the opened state, and hint 1's text is the key
            // HINT_STAGE8_0.
            Run("send hintDialog OnClickClose", "send StageSceneController OnClickHintDialog");
            Assert.True(On("hintText1") && On("hintButton2"));
            Assert.False(On("hintButton1") || On("hintText2") || On("hintParent3"));
            Assert.Equal("HINT_STAGE8_0", Find("hintText1").GetComponent<Text>().text);
        }

        [Fact]
        public void HintConfirmAsksForTheVideoOnceThenOpensTheHint()
        {
            EnterStage(8);
            // The second OK asks for no further video. After the callback the hint opens, the
            // confirm dialog closes, sound is unmuted, and stage 8 is saved as stageId 7 with
            // index 1.
            Run("send StageSceneController OnClickHintDialog", "add hintConfirmDialog HintConfirmDialogController",
                "send hintConfirmDialog OnClickOk", "send hintConfirmDialog OnClickOk");
            Assert.Equal(1, Count("ShowIncentiveVideo()"));
            Run("send hintConfirmDialog CallBack ok");
            Assert.True(On("hintText1"));
            Assert.False(On("hintConfirmDialog"));
            Assert.False(Find("StageSceneController").GetComponent<AudioSource>().mute);
            Assert.Contains("{\"stageId\":7,\"stageOpenIndex\":1}", Saved<string>("HintOpen"));
        }

        [Fact]
        public void HintConfirmOkWorksAgainOnceTheDialogIsReopened()
        {
            EnterStage(8);
            // Closing the hint dialog and opening it again lets OK request a video once more, two
            // in all.
            Run("send StageSceneController OnClickHintDialog", "add hintConfirmDialog HintConfirmDialogController",
                "send hintConfirmDialog OnClickOk", "send hintDialog OnClickClose",
                "send StageSceneController OnClickHintDialog", "send hintConfirmDialog OnClickOk");
            Assert.Equal(2, Count("ShowIncentiveVideo()"));
        }

        [Fact]
        public void Stage20HeartKeyOpensTheEnding()
        {
            EnterStage(20);
            // The heart key replaces Stage with Ending. ShowEndButton shows the button and the
            // text, and the end button returns to Top after the share call.
            Run("send Stage20(Clone) OnDropKeyHeart");
            Assert.True(SceneManager.GetSceneByName("Ending").isLoaded);
            Assert.False(SceneManager.GetSceneByName("Stage").isLoaded);
            Assert.Equal("Ending", Find("endingAnimation").GetComponent<Animator>().state);
            Run("send endingAnimation ShowEndButton");
            Assert.True(On("endButton") && On("completeText"));
            Run("send EndingSceneController OnClickTweet", "send EndingSceneController OnClickEndButton");
            Assert.True(Logged("SocialShare("));
            Assert.True(SceneManager.GetSceneByName("Top").isLoaded);
            Assert.False(SceneManager.GetSceneByName("Ending").isLoaded);
        }

        [Fact]
        public void SoundsPlayOnClickEnableDisableAndAnimationEvents()
        {
            EnterStage(3);
            // On click, AudioHelper plays a Common sound by index. On menuDialog, enabling plays
            // Knife before audioIndex is set, and disabling plays Robot once it is set to 1.
            Run("add hintButton AudioHelper", "set hintButton AudioHelper.audioStageEnums Common", "set hintButton AudioHelper.audioIndex 1",
                "send hintButton Press");
            Assert.True(Logged("play button65"));
            Run("add menuDialog AudioHelper", "set menuDialog AudioHelper.isPlayEnable true", "set menuDialog AudioHelper.isDisable true",
                "set menuDialog AudioHelper.audioStageEnums Stage20", "send StageSceneController OnClickMenuButton");
            Assert.True(Logged("play Knife"));
            Run("set menuDialog AudioHelper.audioIndex 1", "send StageSceneController OnClickMenuCloseButton");
            Assert.True(Logged("play Robot"));
            // AnimationEventHelper blocks touches from AnimationStart to AnimationEnd. The dig
            // event plays a sound and stops the manager, and Play starts it again at the volume
            // set.
            Run("send AudioManager Volume 0.5", "add evleraWrapGameObject AnimationEventHelper", "send evleraWrapGameObject AnimationStart");
            Assert.Equal(0.5f, Find("AudioManager").GetComponent<AudioSource>().volume);
            Assert.True(Find("NoTouchCollider").GetComponent<Image>().enabled);
            Run("send evleraWrapGameObject Stage2BokuDigHoll");
            Assert.True(Logged("play sei_ge_zaku01") && Logged("AudioManager stop"));
            Run("send evleraWrapGameObject AnimationEnd", "send AudioManager Play");
            Assert.False(Find("NoTouchCollider").GetComponent<Image>().enabled);
            Assert.True(Find("AudioManager").GetComponent<AudioSource>().isPlaying);
        }

        [Fact]
        public void TextManagerShowsTheSavedLanguagesText()
        {
            MonoSingleton<DataManager>.Instance.SaveData("Localize", "English");
            EnterStage(3);
            // With English saved, the key commonItemFullText renders in English once keyLock is
            // shown.
            Run("add keyLock TextManager", "set keyLock TextManager.localizeTextEnum commonItemFullText", "send StageSceneController ShowKeyLock");
            Assert.Equal("Your items are full", Find("keyLock").GetComponent<Text>().text);
        }

        [Fact]
        public void InGameAdCalls()
        {
            EnterStage(11);
            // Four retries on stage 11 show no video. The next stage then shows one, leaves
            // BGLayer.adCount at 0 and hides the banner.
            for (int i = 0; i < 4; i++) Run("send StageSceneController OnClickRetry");
            Assert.False(Logged("ShowVideo("));
            Run("send StageSceneController OnClickNextStage");
            Assert.Equal(1, Count("ShowVideo("));
            Assert.Equal(0, BGLayer.adCount);
            Assert.True(Logged("HideBanner()"));
            Run("send StageSceneController OnClickOtherStage", "send TopSceneController OnClickStageSelect 3",
                "send StageSceneController OnClickRetry");
            Assert.Equal(1, Count("HideBanner()")); // stage 3, chosen after 12, keeps its banner on retry
            // The game-over dialog appears together with an interstitial.
            Run("send StageSceneController ShowGameOverDialog");
            Assert.True(On("gameOverDialog") && Logged("ShowInterstitial()"));
        }

        // ---- rules ----

        [Fact]
        public void CombineNeedsEveryIdOnce()
        {
            EnterStage(3);
            Run("set Stage03(Clone) StagePrefabController.combineItemIds 5,6");
            // Two 5s do not fulfil the set 5,6, because each id of the set must be held once.
            // RunUntilIdle lets any delayed combine run before the count.
            Get(5, 5);
            EngineHost.RunUntilIdle();
            Assert.Equal(2, Bar().Length);
        }

        [Theory]
        [InlineData(0, 3, 3)]
        [InlineData(5, 3, 5)]
        public void ClearStageIdIsOnlyRaised(int saved, int stage, int expected)
        {
            // A saved 0 is raised to 3. A saved 5 stays 5 after clearing stage 3, since the saved
            // value only grows.
            MonoSingleton<DataManager>.Instance.SaveData("ClearStageId", saved);
            EnterStage(stage);
            Run("send StageSceneController ShowGameClearDialog");
            Assert.Equal(expected, Saved<int>("ClearStageId"));
        }

        [Fact]
        public void HintsOpenInOrderAndAreSavedPerStage()
        {
            // Stage 1's saved entry must survive. Stage 8 is added as stageId 7, with index 2
            // after two hints and 3 after the third, and the third hint is then offered.
            MonoSingleton<DataManager>.Instance.SaveData("HintOpen", "{\"hintOpenStatusList\":[{\"stageId\":1,\"stageOpenIndex\":2}]}");
            EnterStage(8);
            Run("send StageSceneController OnClickHintDialog", "send hintDialog OnClickHint 0", "send hintDialog CallBack ok",
                "send hintDialog OnClickHint 1", "send hintDialog CallBack ok");
            Assert.True(On("hintParent3") && On("hintButton3"));
            Assert.Equal("{\"hintOpenStatusList\":[{\"stageId\":1,\"stageOpenIndex\":2},{\"stageId\":7,\"stageOpenIndex\":2}]}", Saved<string>("HintOpen"));
            Run("send hintDialog OnClickHint 2", "send hintDialog CallBack ok");
            Assert.Contains("{\"stageId\":7,\"stageOpenIndex\":3}", Saved<string>("HintOpen"));
        }

        [Theory]
        [InlineData(5, 600, 400, 450, 300, 0)]
        [InlineData(50, 600, 400, 450, 300, -25)]
        [InlineData(50, 200, 100, 200, 100, 0)]
        public void ItemSpritesAreAtMost300High(int id, int w, int h, float width, float height, float y)
        {
            // Worked cases: 600x400 scales by 300/400 to 450x300. 200x100 is already under 300
            // high and is kept. Item 50 gets the same size as item 5 but sits 25 lower.
            Art(("Sprite/ItemImage/item_" + id, w, h));
            EnterStage(3);
            Get(id);
            var image = Bar()[0].transform.Find("itemImage").GetComponent<RectTransform>();
            Assert.Equal(new Vector2(width, height), image.sizeDelta);
            Assert.Equal(y, image.localPosition.y);
        }

        [Theory]
        [InlineData(0, 750, 1334, 640, 1136)]
        [InlineData(10, 750, 1000, 750, 1000)]
        [InlineData(10, 800, 1400, 640, 1136)]
        public void ImageManagerSwapsToTheLocalizedSpriteAndFitsTheScreen(float x, int w, int h, float width, float height)
        {
            // SChinese makes the ZhCN sprite replace item_5, seen by its height h. Here x 0 with
            // 750x1334, or x 10 with 800x1400, gives 640x1136, while x 10 with 750x1000 keeps
            // 750x1000.
            MonoSingleton<DataManager>.Instance.SaveData("Localize", "SChinese");
            Art(("Sprite/ItemImage/item_5", 750, 1334), ("Sprite/Localize/ZhCN/item_5", w, h));
            EnterStage(3);
            Run("send StageSceneController ItemGetDialog 5");
            // The dialog image is moved before ImageManager is added, so the component sees this
            // position.
            Find("dialogItemImage").transform.localPosition = new Vector3(x, 0, 0);
            Run("add dialogItemImage ImageManager");
            var image = Find("dialogItemImage").GetComponent<Image>();
            Assert.Equal(h, image.sprite.rect.height);
            Assert.Equal(new Vector2(width, height), image.rectTransform.sizeDelta);
        }
    }
}
