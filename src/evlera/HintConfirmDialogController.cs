using UnityEngine;
using UnityEngine.UI;
using evlera.GameDef;

namespace evlera
{
    /// <summary>
    /// Confirms watching a rewarded video before a hint opens; the video result comes back through
    /// CallBack.
    /// </summary>
    public class HintConfirmDialogController : MonoBehaviour
    {
        public static HintConfirmDialogController instance = null;

        [SerializeField]
        private HintDialogController hintDialogController;

        [SerializeField]
        private GameObject adStirMovieRewardManager;

        [SerializeField]
        private StageSceneController stageSceneController;

        [SerializeField]
        private GameObject networkErrorDialog;

        [SerializeField]
        private GameObject adwErrorDialog;

        [SerializeField]
        private Button hintCloseButton;

        private bool isAdstirStarted = false;

        private bool isClicked;

        private void Start()
        {
            instance = this;
        }

        /// <summary>
        /// Reached from the Android side once the video is done; opens the hint, lets the OK button
        /// work again, hides this dialog and turns sound back on.
        /// </summary>
        public void CallBack(string str)
        {
            hintDialogController.OpenHint();

            //動画タップOKしたので連打可能に
            isClicked = false;

            gameObject.SetActive(false);

            MonoSingleton<AudioManager>.Instance.Play();

            stageSceneController.GetComponent<AudioSource>().mute = false;
        }

        public void OnClickOk()
        {
            // Blocks repeated taps while a video request is pending; CallBack, adstirMoiveStop or
            // hiding the dialog clears the flag.
            if (isClicked)
            {
                return;
            }
            
            isClicked = true;

            //判定
            if (BGLayer.haveAd)
            {
                // With no ad available nothing happens here and isClicked stays true until the
                // dialog is shown again.
                using (AndroidJavaClass pluginClass = new AndroidJavaClass("com.norrevo.evlera.UnityPlayerActivity"))
                {
                    pluginClass.CallStatic("ShowIncentiveVideo", null);              
                }            
            }
        }

        /// <summary>
        /// ヒント表示 タイマー
        /// </summary>
        private void adstirMoiveStop()
        {
            if (!isAdstirStarted)
            {
                //ダイアログ表示
                adwErrorDialog.SetActive(true);
                isClicked = false;
            }
        }

        /// <summary>
        /// Always re-enables the hint close button, lets the OK button work again when the dialog
        /// is next shown and cancels any pending adstirMoiveStop call scheduled with Invoke.
        /// </summary>
        private void OnDisable()
        {
            hintCloseButton.enabled = true;
            isClicked = false;

            CancelInvoke("adstirMoiveStop");
        }
    }
}
