/*
 * Starts the ending scene by activating the ending animation object and playing its Ending state.
 * It also handles the two buttons: End unloads Ending and loads Top, and Tweet opens the link
 * through TwitterController.
 */
using UnityEngine;

namespace evlera
{
    /// <summary> エンディングシーン</summary>
    public class EndingSceneController : BaseMonoBehaviour
    {
        [SerializeField]
        private GameObject endingAnimation;

        /// <summary> 初期処理 </summary>
        public override void Init()
        {
            base.Init();
            Debug.Log("Home Scene Ending");
            endingAnimation.SetActive(true);
            endingAnimation.GetComponent<Animator>().Play("Ending");
        }

        /// <summary> エンドボタン押す </summary>
        public void OnClickEndButton()
        {
            LoadSceneHelper.UnLoad("Ending");
            LoadSceneHelper.Load("Top");
        }

        /// <summary> ツイートボタン押す </summary>
        public void OnClickTweet()
        {
            TwitterController.OpenLink();
        }
    }
}
