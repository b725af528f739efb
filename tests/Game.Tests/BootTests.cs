/*
 * Boots the game under set saved and device languages and checks three things: which language it
 * settles on, that the Start scene loads, and that the splash animation plays.
 */
using System.Globalization;
using evlera;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Game.Tests
{
    public class BootTests : GameTest
    {
        [Fact]
        public void BootLoadsLanguageAndOpensStart()
        {
            // The UI culture is put back right after Restart and before any assertion, so a failed
            // check cannot leave zh-TW set for later tests.
            var machine = CultureInfo.CurrentUICulture;
            CultureInfo.CurrentUICulture = new CultureInfo("zh-TW"); // the device's language on a first run
            MonoSingleton<DataManager>.Instance.DeleteData("Localize");
            Restart();
            CultureInfo.CurrentUICulture = machine;
            Assert.True(SceneManager.GetSceneByName("Start").isLoaded);
            Assert.Equal("TChinese", Saved<string>("Localize"));
            Assert.Equal("Splash", Find("splashAnimation").GetComponent<Animator>().state);
        }

        [Fact]
        public void SavedLanguageWinsOverDeviceLanguage()
        {
            MonoSingleton<DataManager>.Instance.SaveData("Localize", "English");
            Restart();
            Assert.Equal("English", LocalizeManager.Instance.languageType);
        }
    }
}
