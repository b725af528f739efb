/*
 * Start scene controller. Init activates the splash object and plays its Splash animation, and the
 * button handler swaps the Start scene for Top.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

namespace evlera
{
    public class StartSceneController : BaseMonoBehaviour
    {
        [SerializeField] GameObject splashAnimation;

        public override void Init()
        {
            base.Init();
            // 生成SplashAnimation
            splashAnimation.SetActive(true);
            // 播放SpalshAnimation动画
            splashAnimation.GetComponent<Animator>().Play("Splash");
        }

        /// <summary>
        /// Also called with false from StartAnimation.EndSplash when the opening has already been
        /// seen.
        /// </summary>
        public void OnClickStartButton(bool isOnClick = true)
        {
            LoadSceneHelper.UnLoad("Start");
            LoadSceneHelper.Load("Top");
        }
    }
}
