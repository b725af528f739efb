/*
 * Drives stages 2 to 10 with scripted command strings handed to Run, then checks the log and the
 * saved data. Enter stores the stage number that P uses to build the stage prefab's path, so every
 * helper after it targets that stage, and Enter must come first in each test. Get, Drop and Off
 * build the player's actions from "send", "set" and "drag" lines. AssertCleared and AssertGameOver
 * read the outcome from logged dialog activations and the saved ClearStageId.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The stage puzzles of stages 2 to 10 from the player: each stage's main path to the clear
    /// dialog, then the rules that decide between clear and game over.
    /// </summary>
    public class Stages02To10Tests : GameTest
    {
        /// <summary>
        /// Set only by Enter and read by both P and AssertCleared, so it stays 0 until a test
        /// enters a stage.
        /// </summary>
        int stage;

        /// <summary>
        /// Pads the number to two digits, so stage 2 gives "Stage02(Clone)" and stage 10 gives
        /// "Stage10(Clone)".
        /// </summary>
        string P { get { return "Stage" + stage.ToString("D2") + "(Clone)"; } }

        void Enter(int n)
        {
            // Stored before EnterStage so that P already names this stage's prefab by the time any
            // helper runs.
            stage = n;
            EnterStage(n);
        }

        void Get(int itemId)
        {
            // Taps the item with that id on the stage and then confirms the dialog; item 5 on
            // stage 2 sends "send Stage02(Clone) OnClickItem 5" followed by the OK button.
            Run("send " + P + " OnClickItem " + itemId, "send StageSceneController OnClickDialogOkButton");
        }

        /// <summary>Gets the item and drops it on a DropController that accepts it.</summary>
        void Drop(string target, int itemId, bool endSuccess = true)
        {
            // The target is set to accept only this id, with the chosen end flag, before the item
            // is got and dragged, so the drop sees these values. With endSuccess false, the clear
            // has to come from a later animation event instead.
            Run("set " + P + "/" + target + " DropController.beforeItemIds " + itemId,
                "set " + P + "/" + target + " DropController.dropEndSuccessed " + endSuccess);
            Get(itemId);
            Run("drag " + itemId + " " + P + "/" + target);
        }

        /// <summary>
        /// Deactivates a child of the stage prefab by its path under P.
        /// </summary>
        void Off(string child) { Run("set " + P + "/" + child + " GameObject.active false"); }

        void AssertCleared()
        {
            // A clear needs both the clear dialog turning on and the saved ClearStageId equal to
            // the entered stage.
            Assert.True(Logged("[SetActive] StageSceneController/gameClearDialog on"));
            Assert.Equal(stage, Saved<int>("ClearStageId"));
        }

        void AssertGameOver()
        {
            // Game over also requires that the clear dialog never turned on and that the saved
            // ClearStageId stays 0.
            Assert.True(Logged("[SetActive] StageSceneController/gameOverDialog on"));
            Assert.False(Logged("gameClearDialog on"));
            Assert.Equal(0, Saved<int>("ClearStageId"));
        }

        // ---- main paths ----

        [Fact]
        public void Stage02DigThenDoorLetsEvleraFall()
        {
            Enter(2);
            // Item 5 is dropped with a successful end before the dig door; the same door tap alone
            // ends in game over (stage 2 row of UnpreparedTapsEndInGameOver).
            Drop("dropController", 5);
            Run("send " + P + " OnClickDoorButtonForDig");
            Assert.True(Logged("evleraFallGameObject/evleraAnimator Play Fall"));
            AssertCleared();
        }

        /// <summary>
        /// Stage 3 follows the stage 2 pattern: the drop of item 7 comes before the puppy door is
        /// opened.
        /// </summary>
        [Fact]
        public void Stage03PuppyAfterTheDrop()
        {
            Enter(3);
            Drop("dropController", 7);
            Run("send " + P + " OnClickDoorOpenForPuppy");
            Assert.True(Logged("evleraPuppySitdownAnimator Play PuppySitdown"));
            AssertCleared();
        }

        [Fact]
        public void Stage05FireExtinguisherBrother()
        {
            Enter(5);
            // The extinguisher brother starts off and is then named as the drop's after-item
            // object. The drop ends unsuccessful, and the EndAnimationEvent sent afterwards comes
            // before the cracker door, which then shows the extinguisher scene.
            Off("brotherFireExtinguisherGameobject");
            Run("set " + P + "/dropController DropController.afterItemGameObject " + P + "/brotherFireExtinguisherGameobject");
            Drop("dropController", 21, false);
            Run("send " + P + "/dropController EndAnimationEvent 0", "send " + P + " OnClickDoorButtonForCracker");
            Assert.True(Logged("brotherFireExtinguisherAnimator Play FireExtinguisher"));
            AssertCleared();
        }

        [Fact]
        public void Stage06DropThenDoorSquatsEvlera()
        {
            Enter(6);
            Drop("dropController", 31);
            Run("send " + P + " OnClickDoorButtonForMagician");
            Assert.True(Logged("evleraAnimator Play Squat"));
            // Besides the squat, the magic effect in the centre room is turned off on the way to
            // the clear.
            Assert.True(Logged(P + "/magicEffectCenterRoomGameObject off"));
            AssertCleared();
        }

        [Fact]
        public void Stage07CatBringsTheFishCake()
        {
            Enter(7);
            // The fish cake and the cat start off; the right window is tapped and the fish cake
            // set active before the door, which then plays the cat's move and sends Evlera home.
            Off("fishCakeGameObject");
            Off("catAndFishCake");
            Run("send " + P + " OnClickRightWindow", "set " + P + "/fishCakeGameObject GameObject.active true",
                "send " + P + " OnclickDoorButton");
            Assert.True(Logged("catMoveAnimator Play CatMove"));
            Assert.True(Logged("evleraAnimator Play GoHome"));
            AssertCleared();
        }

        [Fact]
        public void Stage08HiddenRoomThenDoor()
        {
            Enter(8);
            // The small room is tapped before the door; the door alone ends in game over (stage 8
            // row below).
            Run("send " + P + " OnClickSmallRoom", "send " + P + " OnclickDoorButton");
            Assert.True(Logged("bokuGoAwayAnimator Play GoAway"));
            AssertCleared();
        }

        [Fact]
        public void Stage09CarpetEventThenDoor()
        {
            Enter(9);
            // Adds the carpet animation component to boku's controller and sends StageClear to it
            // before the door is opened.
            Run("add " + P + "/bokuPrefabController EvleraCarpetAnimation", "send " + P + "/bokuPrefabController StageClear",
                "send " + P + " OnClickDoorOpen");
            Assert.True(Logged("BokuHideAnimator Play CarpetShow"));
            AssertCleared();
        }

        [Fact]
        public void Stage10MakibishiWithConchShell()
        {
            Enter(10);
            // The conch shell is held before the trap drop; Stage10DropWithoutConchShellFails runs
            // the same drop and door without it and fails.
            Get(evlera.EvleraItemId.Horagai);
            Drop("trapZoneGameObject", 51);
            Run("send " + P + " OnClickDoorButtonForMakibishi");
            Assert.True(Logged("evleraAnimator Play Makibishi"));
            AssertCleared();
        }

        // ---- the rules that decide a stage ----

        [Theory]
        [InlineData(2, "OnClickDoorButtonForDig", "evleraAnimator Play TakeAway")]
        [InlineData(2, "OnClickWindowEvlera", "evleraLookinAnimator Play Lookin")]
        [InlineData(3, "OnClickDoorOpenForPuppy", "evleraAnimator Play TakeAway")]
        [InlineData(3, "OnClickKabinEvlera", "evleraKabinAnimator Play Kabin")]
        [InlineData(4, "OnClickTvEvlera", "evleraTvAnimator Play Tv")]
        [InlineData(6, "OnClickDoorButtonForMagician", "evleraAnimator Play TakeAway")]
        [InlineData(8, "OnclickDoorButton", "evleraAnimator Play TakeAway")]
        [InlineData(9, "OnClickAngryBrother", "angryBrotherAnimator Play Angry")]
        [InlineData(10, "OnClickDoorButtonForMakibishi", "evleraAnimator Play TakeAway")]
        public void UnpreparedTapsEndInGameOver(int n, string method, string shown)
        {
            // Each row taps one action on a freshly entered stage with nothing prepared and
            // expects its animation line and then game over; for example, stage 2 with
            // OnClickDoorButtonForDig logs "evleraAnimator Play TakeAway".
            Enter(n);
            Run("send " + P + " " + method);
            Assert.True(Logged(shown));
            AssertGameOver();
        }

        [Fact]
        public void Stage02SuccessFlagComesFromTheDrop()
        {
            Enter(2);
            // Same drop as the main path but with dropEndSuccessed false; the test still expects
            // the clear once EndAnimationForEndFlg is sent to the drop controller before the door.
            Drop("dropController", 5, false);
            Run("send " + P + "/dropController EndAnimationForEndFlg", "send " + P + " OnClickDoorButtonForDig");
            AssertCleared();
        }

        [Fact]
        public void Stage04WrongItemInTheTrapFails()
        {
            Enter(4);
            // The trap zone gets a TrapZoneController and the stage's success item is set to 11,
            // while item 12 is got and dragged into the trap.
            Run("add " + P + "/trapZoneGameObject TrapZoneController", "set " + P + " StagePrefabController.trapSuccessItemId 11");
            Get(12);
            Run("drag 12 " + P + "/trapZoneGameObject", "send " + P + " OnclickDoorButton");
            // The wrong item stays in the trap as its "item" child, and the log reports no success
            // item.
            Assert.NotNull(Find(P + "/trapZoneGameObject/item"));
            Assert.True(Logged("no successItem"));
            AssertGameOver();
        }

        [Theory]
        [InlineData(true, "brotherCrackerAnimator Play Cracker")]
        [InlineData(false, "evleraAnimator Play Looking")]
        public void Stage05WithoutExtinguisherTheCrackerDecides(bool crackerOn, string shown)
        {
            Enter(5);
            Off("brotherFireExtinguisherGameobject");
            // With the cracker brother left on, his cracker plays and badBokuAndEvleraGameObject
            // is gone. With him off, Evlera's Looking plays and that object remains. Both rows end
            // in game over.
            if (!crackerOn) Off("brotherCrackerGameobject");
            Run("send " + P + " OnClickDoorButtonForCracker");
            Assert.True(Logged(shown));
            Assert.Equal(crackerOn, Find(P + "/badBokuAndEvleraGameObject") == null);
            AssertGameOver();
        }

        [Fact]
        public void Stage06WindowWithoutCassetteEndsTheGameOnce()
        {
            Enter(6);
            Run("send " + P + " OnClickRightWindow");
            AssertGameOver();
            // Counts the engine's lines after the first game over; a second window tap must add
            // none.
            int lines = UnityEngine.EngineHost.Lines.Count;
            Run("send " + P + " OnClickRightWindow");
            Assert.Equal(lines, UnityEngine.EngineHost.Lines.Count);
        }

        [Fact]
        public void Stage06CassetteShowsThePendantAndTheMagicianGivesAnItem()
        {
            Enter(6);
            // With the cassette held, the window tap shows the pendant and leaves the window image
            // tappable, and the magician then hands over item 32 without ending the game.
            Get(evlera.EvleraItemId.CD_Cassette);
            Run("send " + P + " OnClickRightWindow");
            Assert.True(Logged("bokuPendant Play BokuPendant"));
            Assert.True(Find(P + "/windowImage").GetComponent<Image>().raycastTarget);
            Run("send " + P + " OnClickWindowMagician 32");
            Assert.Equal(32, Find("StageSceneController").GetComponent<evlera.StageSceneController>().GetItemId);
            Assert.False(Logged("gameOverDialog on"));
            // Game over follows ShowBadEnd sent to the EvleraMagicPotController attached to
            // windowMagicion.
            Run("add " + P + "/windowMagicion EvleraMagicPotController", "send " + P + "/windowMagicion ShowBadEnd");
            AssertGameOver();
        }

        [Theory]
        [InlineData(true, false, "BokuEvleraAway")]
        [InlineData(false, true, "BokuEvleraAway")]
        [InlineData(false, false, "evleraAnimator Play TakeAway")]
        public void Stage07WithoutFishCakeHoragaiThenPondDecide(bool horagai, bool pond, string shown)
        {
            Enter(7);
            Off("fishCakeGameObject");
            // With the conch shell present, or with the pond tapped, the log shows BokuEvleraAway;
            // with neither, it shows TakeAway. The float appears exactly when the pond was tapped,
            // and every row ends in game over.
            if (!horagai) Off("horagaiGameObject");
            Off("bokuFloatGameObject");
            if (pond) Run("send " + P + " OnClickPond");
            Run("send " + P + " OnclickDoorButton");
            Assert.True(Logged(shown));
            Assert.Equal(pond, Logged(P + "/bokuFloatGameObject on"));
            AssertGameOver();
        }

        [Fact]
        public void Stage07PondOnlyWithEmptyHands()
        {
            Enter(7);
            Off("bokuFloatGameObject");
            // Holding item 71, the pond tap leaves the float off and the left button still active.
            Get(71);
            Run("send " + P + " OnClickPond");
            Assert.False(Find(P + "/bokuFloatGameObject").activeSelf);
            Assert.True(Find("StageSceneController/LeftButton").activeSelf);
        }

        [Fact]
        public void Stage08WindowSwapsCinderellaAndTheMeatBringsThePrince()
        {
            Enter(8);
            var cinderella = Find(P + "/cinderellaGameObject").transform;
            var window = Find(P + "/windowGameObject").transform;
            // Records both sibling indices so the window tap can be checked as an exact swap of
            // the two.
            int c = cinderella.GetSiblingIndex(), w = window.GetSiblingIndex();
            Run("send " + P + " OnClickWindow");
            Assert.Equal(w, cinderella.GetSiblingIndex());
            Assert.Equal(c, window.GetSiblingIndex());

            // The small room image is made untappable first, so finding it tappable after the item
            // 41 drop shows that the drop turned it back on.
            Find(P + "/smallRoomImage").GetComponent<Image>().raycastTarget = false;
            Run("add " + P + "/cinderellaGameObject DropStage08CinderellaController",
                "set " + P + "/cinderellaGameObject DropStage08CinderellaController.beforeItemIds 41");
            Get(41);
            Run("drag 41 " + P + "/cinderellaGameObject");
            Assert.True(Logged("princeToCinderellaAnimator Play Move"));
            Assert.True(Find(P + "/smallRoomImage").GetComponent<Image>().raycastTarget);

            // ToBadEndDoorOpen is sent to the PrinceController attached to the prince, and game
            // over follows.
            Run("add " + P + "/princeGameObject PrinceController", "send " + P + "/princeGameObject ToBadEndDoorOpen");
            AssertGameOver();
        }

        [Theory]
        [InlineData("Sprite/UIMask", "evleraAnimator Play TakeAway")]
        [InlineData(null, "evleraAnimator Play ClothTakeAway")] // a fresh stage: boku's blank art
        public void Stage09BokuClothesDecideTheBadEnd(string sprite, string shown)
        {
            Enter(9);
            // Setting boku's standing image to a sprite gives TakeAway; keeping the stage's own
            // art gives ClothTakeAway.
            if (sprite != null) Run("set " + P + "/bokuStandingImage Image.m_Sprite " + sprite);
            Run("send " + P + " OnClickDoorOpen");
            Assert.True(Logged(shown));
            AssertGameOver();
        }

        [Fact]
        public void Stage09ThirdLaundryTapEndsTheGame()
        {
            Enter(9);
            // Two laundry taps move from the second laundry object to the third without game over;
            // the third tap plays Away and ends the game.
            Run("send " + P + " OnClickEvleraLaundry", "send " + P + " OnClickEvleraLaundry");
            Assert.False(Find(P + "/laundry02GameObject").activeSelf);
            Assert.True(Find(P + "/laundry03GameObject").activeSelf);
            Assert.False(Logged("gameOverDialog on"));
            Run("send " + P + " OnClickEvleraLaundry");
            Assert.True(Logged("tabakaLaundryAnimator Play Away"));
            AssertGameOver();
        }

        [Theory]
        [InlineData(0, "bokuMakibishiGameObject off")]
        [InlineData(evlera.EvleraItemId.Makibishi, "bokuMakibishiAndWarajiGameObject off")]
        public void Stage10DropWithoutConchShellFails(int held, string hidden)
        {
            Enter(10);
            // With held at 0, Get is skipped and only the trap item is got. Holding the makibishi
            // changes which object is hidden. Without the conch shell, both rows play
            // MakibishiBadHome and end in game over.
            if (held != 0) Get(held);
            Drop("trapZoneGameObject", 51);
            Run("send " + P + " OnClickDoorButtonForMakibishi");
            Assert.True(Logged("evleraAnimator Play MakibishiBadHome"));
            Assert.True(Logged(hidden));
            AssertGameOver();
        }
    }
}
