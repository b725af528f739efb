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
            Assert.True(SceneManager.GetSceneByName("Start").isLoaded);
            Assert.Equal("SChinese", Saved<string>("Localize"));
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
