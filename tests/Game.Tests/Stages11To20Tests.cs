/*
 * Plays stages 11 to 20 with scripted command strings and checks the shown objects, the log, the
 * saved clear id and the loaded scenes. Enter stores the stage number used by P and turns off the
 * named objects before any other step, so each test starts with those objects hidden. Target
 * attaches a drop component and its accepted ids to an object, and Drag then gets and drags each
 * id in turn. Cleared and Over read the result from the two dialogs and ClearStageId. Object names
 * outside Send are given without the P prefix.
 */
using UnityEngine.SceneManagement;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The stage puzzles of stages 11 to 20 from the player: each stage's main path, then the rules
    /// that decide between clear, game over and the next step.
    /// </summary>
    public class Stages11To20Tests : GameTest
    {
        /// <summary>
        /// Set by Enter and read by P and Cleared.
        /// </summary>
        int stage;

        /// <summary>
        /// No padding here; every stage in this class has two digits, so stage 11 gives
        /// "Stage11(Clone)".
        /// </summary>
        string P { get { return "Stage" + stage + "(Clone)"; } }

        /// <summary>Enters the stage with the given objects off, as the prefab holds them.</summary>
        void Enter(int n, params string[] offAtStart)
        {
            stage = n;
            EnterStage(n);
            // Names are used as given, without the stage prefix, and each one gets its own "set
            // ... GameObject.active false" line.
            foreach (var name in offAtStart) Run("set " + name + " GameObject.active false");
        }

        void Send(string line) { Run("send " + P + " " + line); }

        void Get(params int[] ids)
        {
            // Each id is tapped and its dialog confirmed, one pair per id in the given order.
            foreach (var id in ids) Run("send " + P + " OnClickItem " + id, "send StageSceneController OnClickDialogOkButton");
        }

        /// <summary>Places a drop target on a stage object, as the prefab holds it: its component and accepted ids.</summary>
        void Target(string obj, string component, string idsField, string ids)
        {
            // Adds the component, then sets the field on it; windowSun with
            // Stage16ItemDropController and dropItemIds "58,59" sends the add line and then "set
            // windowSun Stage16ItemDropController.dropItemIds 58,59".
            Run("add " + obj + " " + component, "set " + obj + " " + component + "." + idsField + " " + ids);
        }

        void Drag(string obj, params int[] ids)
        {
            // Each id is got and dragged before the next, so Drag(obj, 69, 71) drops 69 and then
            // 71 onto the same object.
            foreach (var id in ids)
            {
                Get(id);
                Run("drag " + id + " " + obj);
            }
        }

        /// <summary>
        /// Uses activeSelf, so the object's own flag decides, regardless of whether its parents are
        /// active.
        /// </summary>
        static bool On(string name) { return Find(name).activeSelf; }

        /// <summary>
        /// True only when the clear dialog is on and the saved ClearStageId equals the entered
        /// stage.
        /// </summary>
        bool Cleared { get { return On("gameClearDialog") && Saved<int>("ClearStageId") == stage; } }

        /// <summary>
        /// Game over counts only while the clear dialog is off at the same time.
        /// </summary>
        bool Over { get { return On("gameOverDialog") && !On("gameClearDialog"); } }

        // ---- main paths ----

        [Fact]
        public void Stage11KonnyakuOnTheDoorThenTheDoorClears()
        {
            // The konnyaku door starts off and becomes the drop's after-item; EndAnimationEvent is
            // sent after the drag and before the door tap.
            Enter(11, "connyakuDoorGameObject");
            Target("doorCloseGameObject", "DropController", "beforeItemIds", "56");
            Run("set doorCloseGameObject DropController.afterItemGameObject connyakuDoorGameObject");
            Drag("doorCloseGameObject", 56);
            Run("send doorCloseGameObject EndAnimationEvent 0", "send " + P + " OnClickDoorOpenKonnyaku");
            Assert.True(Logged("evleraAnimator Play Konnyaku"));
            Assert.True(Cleared);
        }

        [Fact]
        public void Stage12FivePicturesShowTheWrenchAndTheEscapeClears()
        {
            // The wrench (trapZoneGameObject) starts hidden; it is still off after four correct
            // pictures and on after the fifth.
            Enter(12, "trapZoneGameObject");
            Pictures();
            Drag("doorWrapGameObject", 31);
            Drag("evleraWrapGameObject", 32);
            Drag("centerRoomGameObject", 33);
            Drag("doorOpenGameObject", 34);
            Assert.False(On("trapZoneGameObject"));
            Drag("badBokuAndEvleraGameObject", 35);
            Assert.True(On("trapZoneGameObject"));
            Send("OnClickEscapeZone");
            Assert.True(Logged("BokuHideAnimator Play FenceAway"));
            Assert.True(Cleared);
        }

        [Fact]
        public void Stage13MaskFromTheCombineTearsTheTrashAndTheDoorClears()
        {
            Enter(13);
            // Items 45 and 46 are set as the pair to combine. After getting both and one more OK,
            // item 90 is dragged without a Get, so the test expects it to come from that combine.
            Run("set " + P + " Stage13PrefabController.combineItemIds 45,46");
            Get(45, 46);
            Run("send StageSceneController OnClickDialogOkButton");
            Run("set dropController DropController.beforeItemIds 90", "set dropController DropController.dropEndSuccessed true");
            Run("drag 90 dropController");
            Send("OnclickDoorButton");
            Assert.True(Logged("trapAnimator Play Trap"));
            Assert.True(Cleared);
        }

        [Fact]
        public void Stage14StumpTrapShowingThenTheDoorClears()
        {
            // The stump image is hidden and given its own controller before it becomes the
            // after-item of the item 72 drop.
            Enter(14, "trapStumpImage");
            Run("add trapStumpImage Stage14TrapImageController");
            Target("doorWrapGameObject", "DropController", "beforeItemIds", "72");
            Run("set doorWrapGameObject DropController.afterItemGameObject trapStumpImage");
            Drag("doorWrapGameObject", 72);
            Run("send doorWrapGameObject EndAnimationEvent 0");
            Send("OnClickDoor");
            Assert.True(Logged("evleraAnimator Play Staring"));
            Assert.True(Cleared);
        }

        [Fact]
        public void Stage15BackCrossAndFrontCircleBringTheSuccessBoard()
        {
            // With backCircle and frontCross off, the door brings the success board and never
            // shows the failure board.
            Enter(15, "backCircle", "frontCross");
            Send("OnClickDoorBad");
            Assert.True(Logged("boardSuccess Play BoardSuccess"));
            Assert.False(On("boardFailure"));
            Assert.True(Cleared);
        }

        [Fact]
        public void Stage16MittenCatchesTheSunForTheWindowAndTheDoorClears()
        {
            // The sun and the mitten start off. Item 60 is held while the sun is tapped, and item
            // 58 dropped on the window then shows the sun.
            Enter(16, "sun", "bokuMiton");
            Get(60);
            Send("OnClickSun");
            Run("send StageSceneController OnClickDialogOkButton");
            Target("windowSun", "Stage16ItemDropController", "dropItemIds", "58,59");
            Run("drag 58 windowSun");
            Assert.True(On("sun"));
            Send("OnClickDoor");
            Assert.True(Logged("evleraAnimator Play Sun"));
            Assert.True(Cleared);
        }

        [Fact]
        public void Stage17DropEndsTheFlagAndTheDoorTurnsEvleraToStone()
        {
            Enter(17);
            Run("set dropController DropController.beforeItemIds 62");
            Drag("dropController", 62);
            // No end flag is set here; the test expects the clear after EndAnimationForEndFlg is
            // sent and the door tapped.
            Run("send dropController EndAnimationForEndFlg");
            Send("OnClickDoor");
            Assert.True(Logged("evleraStone Play Move"));
            Assert.True(Cleared);
        }

        [Fact]
        public void Stage18CatEatsThenTheLightOnTheZoomedCatClears()
        {
            Enter(18, "catDropZoom");
            Target("catFoodBox", "Stage18ItemDropController", "dropItemIds", "66");
            // Food 66 in the box turns on the zoomed cat, which then gets its own drop target, and
            // item 67 there clears the stage.
            Drag("catFoodBox", 66);
            Assert.True(On("catDropZoom"));
            Target("catDropZoom", "Stage18ItemDropController", "dropItemIds", "65,67,68");
            Drag("catDropZoom", 67);
            Assert.True(Logged("evleraSurprize Play Move"));
            Assert.True(Cleared);
        }

        [Fact]
        public void Stage19OshiroiThenTheFrameThenTheDoorClears()
        {
            Enter(19, "bokuOshiroi");
            Target("wallBrokenAfter", "Stage19ItemDropController", "dropItemIds", "19,69,70,71");
            // Items 69 and 71 show the oshiroi and hide both scene buttons.
            Drag("wallBrokenAfter", 69, 71);
            Assert.True(On("bokuOshiroi"));
            Assert.False(On("LeftButton") || On("RightButton"));
            Send("OnClickDoor");
            Assert.True(Logged("bokuOshiroi Play OtemonyanAway"));
            Assert.True(Cleared);
        }

        [Fact]
        public void Stage20KeysInOrderThenTheHeartKeyOpensTheEnding()
        {
            Enter(20, "onionCutGameObject", "windowRightOpenImage2", "robotOpen", "safeboxOpen");
            // Accepts the eight ids 79 to 86. Item 79 shows the cut onion, then for each key k
            // from 1 to 6 the key is collected and item 79 + k dragged, so key 1 gives 80 and key
            // 6 gives 85.
            Target("doorWrapGameObject", "Stage20ItemDropController", "dropItemIds", "79,80,81,82,83,84,85,86");
            Drag("doorWrapGameObject", 79);
            Assert.True(On("onionCutGameObject"));
            for (int key = 1; key <= 6; key++)
            {
                Send("GetKey " + key);
                Run("send StageSceneController OnClickDialogOkButton", "drag " + (79 + key) + " doorWrapGameObject");
            }
            // After six keys, these closed objects are all off and the open window and safe are
            // on, while the lock is still hidden.
            Assert.False(On("kitchenCloseImage") || On("refrigeratorCloseImage") || On("chestTopDoorClose") || On("robot"));
            Assert.True(On("windowRightOpenImage2") && On("safeboxOpen"));
            Assert.False(On("keyLock"));
            // Key 7 gives item 86, and its drop leaves the Ending scene loaded and the Stage scene
            // unloaded.
            Send("GetKey 7");
            Run("send StageSceneController OnClickDialogOkButton", "drag 86 doorWrapGameObject");
            Assert.True(SceneManager.GetSceneByName("Ending").isLoaded);
            Assert.False(SceneManager.GetSceneByName("Stage").isLoaded);
        }

        // ---- rules ----

        /// <summary>Five picture frames, each taking its own item (31 to 35) and the crow's bait 40; the wrench is trapZoneGameObject.</summary>
        void Pictures()
        {
            // Frame i accepts 31 + i and the bait 40, with 31 + i as its success item; i = 4 makes
            // badBokuAndEvleraGameObject accept "35,40" with success item 35.
            var frames = new[] { "doorWrapGameObject", "evleraWrapGameObject", "centerRoomGameObject", "doorOpenGameObject", "badBokuAndEvleraGameObject" };
            for (int i = 0; i < frames.Length; i++)
            {
                Target(frames[i], "DropStage12PictureController", "beforeItemIds", (31 + i) + ",40");
                Run("set " + frames[i] + " DropStage12PictureController.successItemId " + (31 + i),
                    "set " + frames[i] + " DropStage12PictureController.wrenchGameObject trapZoneGameObject");
            }
        }

        [Fact]
        public void Stage12APictureCountsOnceAndTheWrongItemBringsTheCrow()
        {
            Enter(12, "trapZoneGameObject");
            Pictures();
            // Item 31 is dropped twice on the same frame. With 32 to 34, that is four distinct
            // pictures, so the wrench stays hidden and no game over follows.
            Drag("doorWrapGameObject", 31, 31);
            Drag("evleraWrapGameObject", 32);
            Drag("centerRoomGameObject", 33);
            Drag("doorOpenGameObject", 34);
            Assert.False(On("trapZoneGameObject"));
            Assert.False(Over);
            // Bait 40 on an already solved frame brings the crow attack and game over.
            Drag("doorOpenGameObject", 40);
            Assert.True(Logged("crowAnimator Play Attack"));
            Assert.True(Over);
        }

        [Theory]
        [InlineData(88, "Play GetMoney")]
        [InlineData(0, "Play TakeAway")]
        public void Stage13WithoutTheTornTrashTheTrapItemPicksTheEnding(int trapItem, string ending)
        {
            Enter(13);
            Run("add trapZoneGameObject TrapZoneController");
            // Trap item 88 leads to GetMoney. Row 0 drags nothing and leads to TakeAway. Both rows
            // end in game over.
            if (trapItem != 0) Drag("trapZoneGameObject", trapItem);
            Send("OnclickDoorButton");
            Assert.True(Logged(ending));
            Assert.True(Over);
        }

        [Fact]
        public void Stage13OrangeCalmsTheBrotherButMoneyAngersHim()
        {
            Enter(13, "brotherOrange");
            Target("brotherGameObject", "DropStage13BrotherController", "beforeItemIds", "5,68");
            Run("set brotherGameObject DropStage13BrotherController.brotherOrange brotherOrange");
            // Item 5 shows the orange brother and hides the brother without game over; after the
            // brother is reactivated, item 68 ends the game.
            Drag("brotherGameObject", 5);
            Assert.True(On("brotherOrange"));
            Assert.False(On("brotherGameObject") || Over);
            Run("set brotherGameObject GameObject.active true");
            Drag("brotherGameObject", 68);
            Assert.True(Over);
        }

        [Fact]
        public void Stage13ATreeDropAfterBothClipsGivesTouchBack()
        {
            Enter(13);
            Target("centerRoomGameObject", "DropStage13TreeController", "beforeItemIds", "45,46,47");
            Drag("centerRoomGameObject", 45);
            // A "wait 2" line and an added AnimationEventHelper sit between the drops of 45 and
            // 46, and AnimationEnd is sent before 47. Afterwards NoTouchCollider's image is
            // disabled.
            Run("wait 2", "add centerRoomGameObject AnimationEventHelper");
            Drag("centerRoomGameObject", 46);
            Run("send centerRoomGameObject AnimationEnd");
            Drag("centerRoomGameObject", 47);
            Assert.False(Find("NoTouchCollider").GetComponent<UnityEngine.UI.Image>().enabled);
        }

        [Theory]
        [InlineData("OnClickDoor", "evleraAnimator Play TakeAway")]
        [InlineData("OnClickShelfTop", "evleraShelfTopGameObject2 Play Move2")]
        [InlineData("OnClickBrotherAngry", "brotherGameObject Play Angry")]
        public void Stage14WithoutTheStumpEveryOtherMoveEndsTheGame(string click, string ending)
        {
            Enter(14, "trapStumpImage");
            // With the stump hidden, the door, the shelf top and the angry brother each end the
            // game with their own animation.
            Send(click);
            Assert.True(Logged(ending));
            Assert.True(Over);
        }

        [Theory]
        [InlineData("backCross", "frontCircle", "boardFailure Play BoardFailure")]
        [InlineData("backCircle", "backCross", "evleraAnimator Play TakeAway")]
        public void Stage15OtherBoardsEndTheGame(string off1, string off2, string ending)
        {
            // Row one (back cross and front circle off) shows the failure board, and row two (both
            // back boards off) ends with TakeAway. The log is read only after a "wait 2" line, and
            // neither row may show the success board.
            Enter(15, off1, off2);
            Send("OnClickDoorBad");
            Run("wait 2");
            Assert.True(Logged(ending));
            Assert.False(Logged("Play BoardSuccess"));
            Assert.True(Over);
        }

        [Fact]
        public void Stage15TheLastMikanBringsTheTable()
        {
            Enter(15);
            // Any three stage objects stand for the basket's mikan.
            Run("set " + P + " Stage15PrefabController.mikanGameObjects doorWrapGameObject,centerRoomGameObject,trapZoneGameObject");
            // The first two basket taps leave two ItemPrefabController entries in ItemList without
            // game over; the third brings the table and ends the game.
            Send("OnClickLeftBacket");
            Run("send StageSceneController OnClickDialogOkButton");
            Send("OnClickLeftBacket");
            Run("send StageSceneController OnClickDialogOkButton");
            Assert.Equal(2, Find("ItemList").GetComponentsInChildren<evlera.ItemPrefabController>().Length);
            Assert.False(Over);
            Send("OnClickLeftBacket");
            Assert.True(Logged("evleraTableImageAnimator Play Table"));
            Assert.True(Over);
        }

        [Theory]
        [InlineData(0, "OnClickSun", "bokuNoMiton Play SunCatchBurn")]
        [InlineData(0, "OnClickDoor", "evleraAnimator Play TakeAway")]
        [InlineData(59, "OnClickDoor", "evleraAnimator Play Wind")]
        [InlineData(0, "OnClickMicrowave", "evleraMicrowave Play Burn")]
        public void Stage16WithoutTheSunEachMoveEndsTheGame(int dropped, string click, string ending)
        {
            // The cloud starts off. Dropping 59 on the window makes the door end in Wind instead
            // of TakeAway, and every row ends in game over.
            Enter(16, "cloud");
            Target("windowSun", "Stage16ItemDropController", "dropItemIds", "58,59");
            if (dropped != 0) Drag("windowSun", dropped);
            Send(click);
            Assert.True(Logged(ending));
            Assert.True(Over);
        }

        [Theory]
        [InlineData(true, true, "Play NonBound", false)]
        [InlineData(true, false, "Play ReBound", true)]
        [InlineData(false, true, "Play Stone", true)]
        public void Stage17TheWindowLightSparesOnlyAMirrorWithTheSilkHat(bool mirror, bool silkHat, string light, bool over)
        {
            Enter(17);
            // Only holding the mirror (item 63) with the silk hat on gives NonBound and no game
            // over. Without the hat the light rebounds, and without the mirror it turns to stone.
            if (!silkHat) Run("set gentlemanSilkHat GameObject.active false");
            if (mirror) Get(63);
            Send("OnClickWindow");
            Assert.True(Logged(light));
            Assert.Equal(over, Over);
        }

        [Fact]
        public void Stage17DoorWithoutTheFlagIsCaught()
        {
            Enter(17);
            // The door tapped with no drop first ends in TakeAway.
            Send("OnClickDoor");
            Assert.True(Logged("evleraAnimator Play TakeAway"));
            Assert.True(Over);
        }

        [Fact]
        public void Stage18WithoutFoodTheCatGoesBackAndTheOtherDropsEndTheGame()
        {
            // With the food-in-box object hidden, food 66 brings the window cat instead of the
            // zoomed cat or the eating cat, and item 65 on that cat ends the game.
            Enter(18, "catFoodBoxInCatFood", "windowCat", "catDropZoom");
            Target("catFoodBox", "Stage18ItemDropController", "dropItemIds", "66");
            Drag("catFoodBox", 66);
            Assert.True(On("windowCat"));
            Assert.False(On("catDropZoom") || On("catEating"));
            Target("windowCat", "Stage18ItemDropController", "dropItemIds", "65,68");
            Drag("windowCat", 65);
            Assert.True(Logged("evleraNekoBoku Play EvleraCatTakeAway"));
            Assert.True(Over);
        }

        [Theory]
        [InlineData("70", "evleraGaku Play NikuTakeAway", true)]
        [InlineData("", "evleraGaku Play TakeAway", true)]
        public void Stage19OshiroiWinsOverMagicWhenTheFrameIsHung(string cosmetics, string ending, bool over)
        {
            Enter(19, "bokuOshiroi", "bokuNiku", "bokuGaku");
            Target("wallBrokenAfter", "Stage19ItemDropController", "dropItemIds", "19,69,70,71");
            // Empty entries are removed, so "" adds no cosmetic and "70" drags item 70 before the
            // frame 71. Both rows end in game over, so ClearStageId is expected not to be 19.
            foreach (var id in cosmetics.Split(',', System.StringSplitOptions.RemoveEmptyEntries)) Drag("wallBrokenAfter", int.Parse(id));
            Drag("wallBrokenAfter", 71);
            Send("OnClickDoor");
            Assert.True(Logged(ending));
            Assert.Equal(over, Over);
            Assert.Equal(!over, Saved<int>("ClearStageId") == 19);
        }

        [Fact]
        public void Stage20AKeyPassedByTheRobotShowsTheLockAndAFullBarStopsTheRobot()
        {
            // The open robot and the full-bar dialog both start hidden.
            Enter(20, "robotOpen", "itemFullDialog");
            Target("doorWrapGameObject", "Stage20ItemDropController", "dropItemIds", "83");
            Send("GetKey 4");
            Run("send StageSceneController OnClickDialogOkButton");
            // Holding key 4, the robot tap opens the robot; key 5 then dropped as item 83 shows
            // the lock.
            Send("OnClickRobot");
            Assert.True(On("robotOpen"));
            Send("GetKey 5");
            Run("send StageSceneController OnClickDialogOkButton", "drag 83 doorWrapGameObject");
            Assert.True(On("keyLock"));
            // The robot is reset to closed and items 1 to 3 are got; a robot tap now shows the
            // full dialog and leaves the robot closed.
            Run("set robot GameObject.active true", "set robotOpen GameObject.active false");
            Get(1, 2, 3);
            Send("OnClickRobot");
            Assert.True(On("itemFullDialog"));
            Assert.False(On("robotOpen"));
        }
    }
}
