/*
 * Ends the splash on the start screen. When the saved CheckOpening flag is false, it plays the
 * opening animation and the music and saves the flag as true. Otherwise it goes straight on to the
 * Top scene. A separate method shows the start button.
 */
using UnityEngine;

namespace evlera
{
    public class StartAnimation : BaseMonoBehaviour
    {
        [SerializeField] private AudioSource audioSource;
        [SerializeField] private GameObject startButton;
        [SerializeField] private GameObject splash;
        [SerializeField] private GameObject opening;
        [SerializeField] private StartSceneController startSceneController;

        public void EndSplash()
        {
            if (!MonoSingleton<DataManager>.Instance.GetData<bool>("CheckOpening"))
            {
                opening.SetActive(true);
                opening.GetComponent<Animator>().Play("Start");
                startSceneController.GetComponent<AudioSource>().Play();
                MonoSingleton<DataManager>.Instance.SaveData("CheckOpening", true);
            }
            else
            {
                startSceneController.OnClickStartButton(false);
            }

            // Runs on both branches, so the splash is hidden whether the opening plays or the
            // scene changes.
            splash.SetActive(false);
        }

        public void ShowStartButton()
        {
            startButton.SetActive(true);
        }
    }
}
