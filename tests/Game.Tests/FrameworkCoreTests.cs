/*
 * Exercises the framework core through the player: focus and pause commands, the save file with
 * its header and checksum, the save worker thread and its write lock, sound pausing, the tracker
 * start-up and small tools. The constructor subscribes two counters to the kernel-layer focus and
 * background events, and Dispose removes them again. Tests that await a save poll the log for the
 * worker's message through WaitSaved, so the log is emptied first. LoadModel then reads the file
 * back through a fresh model, apart from XPlayerPrefs' memory.
 */
using System;
using System.IO;
using System.Reflection;
using System.Text;
using System.Threading;
using com.norriria.gameworks;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>The framework core: app state, save file, sound pause, tracker and small tools.</summary>
    public class FrameworkCoreTests : GameTest
    {
        /// <summary>
        /// Counts of APP_ISFOCUS and APP_ISBACKGROUND events received through the event bus since
        /// this test object was built.
        /// </summary>
        int focusEvents, backgroundEvents;

        void OnFocus(int key, params object[] args) { focusEvents++; }
        void OnBackground(int key, params object[] args) { backgroundEvents++; }

        public FrameworkCoreTests()
        {
            Singleton<GameEventMgr>.Instance.Subscribe(TGlobalEvents.APP_ISFOCUS, OnFocus, TEventLayer.LayerEnum.KERNEL_EVT);
            Singleton<GameEventMgr>.Instance.Subscribe(TGlobalEvents.APP_ISBACKGROUND, OnBackground, TEventLayer.LayerEnum.KERNEL_EVT);
            lock (EngineHost.Lines) EngineHost.Lines.Clear(); // the start-up's own save is not the one awaited
        }

        /// <summary>
        /// The handlers were subscribed on a singleton bus, so they are taken off before the host
        /// is reset rather than left pointing at this object's counters.
        /// </summary>
        public override void Dispose()
        {
            Singleton<GameEventMgr>.Instance.Unsubscribe(TGlobalEvents.APP_ISFOCUS, OnFocus, TEventLayer.LayerEnum.KERNEL_EVT);
            Singleton<GameEventMgr>.Instance.Unsubscribe(TGlobalEvents.APP_ISBACKGROUND, OnBackground, TEventLayer.LayerEnum.KERNEL_EVT);
            base.Dispose();
        }

        string SaveFile { get { return Path.Combine(DataPath, "xplayerprefs.sav"); } }

        /// <summary>The save runs on a worker thread that logs when the file is written.</summary>
        static void WaitSaved()
        {
            // Polls up to 500 times at 10 ms, about five seconds, under the same lock the save
            // worker uses when it appends to Lines. The message is only present if a save finished
            // after the constructor cleared the log.
            for (int i = 0; i < 500; i++)
            {
                lock (EngineHost.Lines) if (EngineHost.Lines.Contains("XPlayerPref Data saved.")) return;
                Thread.Sleep(10);
            }
            Assert.Fail("the save file was not written");
        }

        static XPlayerPrefsSaveModel LoadModel(string dir)
        {
            // A new model reads the file from disk, so the values checked come from the bytes
            // written and not from XPlayerPrefs' memory.
            var model = new XPlayerPrefsSaveModel();
            model.LoadFromData(dir, "xplayerprefs.sav");
            return model;
        }

        [Fact]
        public void AppStateRunsBoundActionsWhenTheAppLeavesAndReturns()
        {
            int background = 0, focused = 0;
            GWAppState.Instance.BindEvent_OnGameInBackgroud(() => background++, "test");
            GWAppState.Instance.BindEvent_OnGameIsFocused(() => focused++, "test");
            // One pause-and-refocus cycle, in which each bound action is expected to run once.
            Run("pause true", "focus false", "focus true");
            Assert.Equal(1, background);
            Assert.Equal(1, focused);
            Assert.True(Logged("[GWAppState]应用切入到了后台"));
        }

        [Theory]
        [InlineData("pause true,focus true", 1, 0)]
        [InlineData("pause true,focus false", 0, 1)]
        [InlineData("pause true,pause false,focus true", 0, 0)]
        public void FocusAfterPauseSendsExactlyOneEvent(string commands, int focus, int background)
        {
            // Cases: a pause followed by focus gained gives one focus event. A pause followed by
            // focus lost gives one background event. A pause lifted before focus returns gives
            // none.
            Run(commands.Split(','));
            Assert.Equal(focus, focusEvents);
            Assert.Equal(background, backgroundEvents);
        }

        [Fact]
        public void UnbindingByNameDropsBothActionsOfThatNameOnly()
        {
            string ran = "";
            var state = GWAppState.Instance;
            state.BindEvent_OnGameInBackgroud(() => ran += "a", "a");
            state.BindEvent_OnGameInBackgroud(() => ran += "b", "b");
            state.BindEvent_OnGameInBackgroud(() => ran += "B", "b");
            state.BindEvent_OnGameIsFocused(() => ran += "A", "a");
            // Unbinding an unknown name must not throw. The expected "B" means the later
            // background binding under "b" replaced the earlier one, and "a" was removed from both
            // the background and focus lists.
            state.UnBindEvent("a");
            state.UnBindEvent("unknown");
            Run("pause true", "focus false", "focus true");
            Assert.Equal("B", ran);
        }

        [Theory]
        [InlineData("quit")]
        [InlineData("focus true,pause true,focus false")] // the app has focus from its start, as in Unity
        [InlineData("focus true,focus false,pause true")]
        public void SaveFileIsWrittenOnQuitAndInTheBackgroundAndReadBack(string commands)
        {
            // Adds the listener that turns the quit and background commands below into a save.
            Run("add BGLayer XPlayerPrefsAppListener");
            XPlayerPrefs.SetInt("n", 7);
            XPlayerPrefs.SetFloat("f", 1.5f);
            XPlayerPrefs.SetString("s", "こんにちは");
            XPlayerPrefs.SetBool("b", true);
            XPlayerPrefs.SetVector3("v", new Vector3(1, 2, 3));
            Run(commands.Split(','));
            WaitSaved();

            // Header layout traced here: bytes 0 to 7 hold ASCII SAVEDATA, 8 to 11 the CRC32 of
            // the payload, and 12 to 15 the payload length. The payload starts at byte 16.
            byte[] raw = File.ReadAllBytes(SaveFile);
            Assert.Equal("SAVEDATA", Encoding.ASCII.GetString(raw, 0, 8));
            byte[] payload = raw[16..];
            Assert.Equal(payload.Length, BitConverter.ToInt32(raw, 12));
            Assert.Equal(CRC32.GetCrc32(payload), BitConverter.ToInt32(raw, 8));

            var model = LoadModel(DataPath);
            Assert.True(model.IsLoaded);
            Assert.Equal(7, model.GetInt("n", 0));
            Assert.Equal(1.5f, model.GetFloat("f", 0));
            Assert.Equal("こんにちは", model.GetString("s", null));
            Assert.True(model.GetBool("b", false));
            Assert.Equal(new Vector3(1, 2, 3), model.GetVector3("v", Vector3.zero));
        }

        [Fact]
        public void ASaveThatHasBegunKeepsTheProcessAliveUntilWritten()
        {
            bool? background = null;
            // The callback runs on the worker thread and records whether that thread is a
            // background one. A foreground thread keeps the process running until it ends, so a
            // started save is not cut off at exit.
            new XPlayerPrefsSaveModel().Save(DataPath, "x.sav", () => background = Thread.CurrentThread.IsBackground);
            for (int i = 0; i < 500 && background == null; i++) Thread.Sleep(10);
            Assert.False(background);
        }

        [Fact]
        public void TwoQuickSavesEachWriteTheirOwnFile()
        {
            // Reads the private static lock by reflection. Holding its write lock makes both Save
            // calls return before either writer can run.
            var writeLock = (ReaderWriterLockSlim)typeof(XPlayerPrefsSaveModel).GetField("FWriteLock", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            var model = new XPlayerPrefsSaveModel();
            writeLock.EnterWriteLock(); // both writers wait until the second Save has returned
            model.Save(Path.Combine(DataPath, "a"), "a.sav", () => { });
            model.Save(Path.Combine(DataPath, "b"), "b.sav", () => { });
            writeLock.ExitWriteLock();
            // The first save's file must still appear once the lock is released, so the second
            // Save does not displace the first's pending write.
            var first = Path.Combine(DataPath, "a", "a.sav");
            for (int i = 0; i < 100 && !File.Exists(first); i++) Thread.Sleep(10);
            Assert.True(File.Exists(first));
        }

        [Fact]
        public void AFailedWriteIsLoggedAndANullCallbackIsSkipped()
        {
            var blocked = Path.Combine(DataPath, "blocked");
            // A plain file named blocked sits where the save expects a folder, so that write
            // fails.
            File.WriteAllText(blocked, "");
            bool completed = false;
            new XPlayerPrefsSaveModel().Save(blocked, "x.sav", () => completed = true);
            new XPlayerPrefsSaveModel().Save(DataPath, "n.sav", null);
            // Waits until both the error line and the second save's file exist. The failed save
            // logs an error and never runs its callback, while the save with a null callback still
            // writes its file.
            for (int i = 0; i < 100 && !(Logged("Error:") && File.Exists(Path.Combine(DataPath, "n.sav"))); i++) Thread.Sleep(10);
            Assert.True(Logged("Error:"));
            Assert.False(completed);
        }

        [Theory]
        [InlineData(0)]    // header
        [InlineData(-1)]   // the stored 7, which becomes a 6
        public void DamagedSaveFileStartsEmpty(int offset)
        {
            XPlayerPrefs.SetInt("n", 7);
            XPlayerPrefs.Save();
            WaitSaved();
            byte[] raw = File.ReadAllBytes(SaveFile);
            // Offset 0 flips a header byte. For -1 the bytes are read as Latin-1, one char per
            // byte, so the string index equals the byte offset. The digit sits 12 chars into the
            // match, and XOR 1 turns '7' into '6', so the stored CRC no longer matches.
            raw[offset >= 0 ? offset : Encoding.Latin1.GetString(raw).IndexOf("\"n\",\"Value\":7") + 12] ^= 1;
            File.WriteAllBytes(SaveFile, raw);

            var model = LoadModel(DataPath);
            Assert.False(model.HasKey("n"));
        }

        [Fact]
        public void GamePauseSetsTheAudioSourcesPitch()
        {
            // Points SoundPauseComponents at BGLayer's own AudioSource, then sends the pause
            // message: pitch is 0 while paused and 1 once live again.
            Run("add BGLayer AudioSource", "add BGLayer SoundPauseComponents",
                "set BGLayer SoundPauseComponents.CAudiosources BGLayer", "send GameworksAdMgr SEND_GAME_PAUSE");
            var source = Find("BGLayer").GetComponent<AudioSource>();
            Assert.Equal(0f, source.pitch);
            Run("send GameworksAdMgr SEND_GAME_LIVE");
            Assert.Equal(1f, source.pitch);
        }

        [Fact]
        public void TrackerStartsFromTheAssetConfigAndSetsItsUserAndServer()
        {
            // Clears the recorded calls so that only the restarted session's calls are compared,
            // in order.
            TapDB.Calls.Clear();
            Restart(); // the old session's tracker stops; WelletecRec runs GameworksSystem.InitAllSystem
            Assert.Equal(new[] { "onStop()", "onStart(evlera-tapdb-appid, googleplay, null, True)",
                "setUser(android, TGTTypeRegistered, TGTSexMale, 0, android)", "setServer(googleplay)" }, TapDB.Calls);
            Assert.Equal("googleplay", GameworksTrackerMgr.Instance.GetChannelID());
        }

        [Fact]
        public void SmallToolsRunFromThePlayer()
        {
            // ReviewManager's request is expected to log the review URL.
            Run("add BGLayer ReviewManager", "send BGLayer Request", "add BGLayer LocalPositionPrinter");
            Assert.True(Logged(GameConsts.GAME_REVIEW_URL));

            Find("BGLayer").transform.localPosition = new Vector3(4, 5, 0);
            Run("wait 0.1");
            // The private field must hold the position set before the wait, so the printer picks
            // it up during a frame.
            var field = typeof(LocalPositionPrinter).GetField("LocalPosition", BindingFlags.Instance | BindingFlags.NonPublic);
            Assert.Equal(new Vector3(4, 5, 0), field.GetValue(Find("BGLayer").GetComponent<LocalPositionPrinter>()));

            GameworksAppRate.Init();
            GameworksAppRate.ShowRateApp();
            Run("pause true");
            Assert.True(Logged("Show RateApp"));
            Assert.True(Logged("AppGoesToBackground"));
        }
    }
}
