using System;
using System.IO;
using System.Linq;
using Player;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    /// <summary>
    /// Boots the game through the player on a fresh save folder; each test then runs player commands.
    /// </summary>
    public abstract class GameTest : IDisposable
    {
        protected readonly string DataPath = Path.Combine(Path.GetTempPath(), "evlera-test-" + Guid.NewGuid().ToString("N"));

        protected GameTest()
        {
            EngineHost.PersistentDataPath = DataPath;
            BGLayer.adCount = 0;
            BGLayer.stageId = 0;
            BestHTTP.HTTPRequest.HostOverride = "http://127.0.0.1:1"; // the start-up's requests stay on this machine and fail at once
            GamePlayer.Boot();
        }

        /// <summary>Starts the game again on the same save folder.</summary>
        protected void Restart() { GamePlayer.Boot(); }

        protected void Run(params string[] lines)
        {
            foreach (var line in lines) GamePlayer.Run(line);
        }

        /// <summary>From the start screen through Top into stage n, as the buttons do.</summary>
        protected void EnterStage(int n)
        {
            Run("send StartSceneController OnClickStartButton", "send TopSceneController OnClickStageSelect " + n);
        }

        protected static bool Logged(string text) { return EngineHost.Lines.Any(l => l.Contains(text)); }

        protected static GameObject Find(string name) { return EngineHost.FindObject(name); }

        protected static T Saved<T>(string key) { return evlera.MonoSingleton<evlera.DataManager>.Instance.GetData<T>(key); }

        public virtual void Dispose()
        {
            var errors = EngineHost.Exceptions.ToList();
            EngineHost.Reset();
            if (Directory.Exists(DataPath)) Directory.Delete(DataPath, true);
            Assert.Empty(errors);
        }
    }
}
