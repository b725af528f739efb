/*
 * Runs the eighth stage, whose clear depends on a chain of taps. Tapping the window swaps the
 * sibling order of Cinderella and the window after a short delay; afterCinderellaAnimation, a
 * public coroutine, brings in the prince, shows the hearts and makes the small room accept
 * raycasts. Tapping the small room plays boku hiding there and, after two seconds, sets the clear
 * flag. Opening the door reads that flag to choose between Evlera leaving with boku going away, or
 * the shared BadEnd.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace evlera
{
    /// <summary>
    /// ステージの各ゲームオブジェクトをアタッチ
    /// </summary>
    public class Stage08PrefabController : StagePrefabController
    {
        [SerializeField]
        private Animator cinderellaAnimator;

        [SerializeField]
        private Animator princeToCinderellaAnimator;

        [SerializeField]
        private Animator cinderellaHeartAnimator;

        [SerializeField]
        private Animator cinderellaHeart2Animator;

        // かくれ部屋のボク
        [SerializeField]
        private Animator bokuHideRoomAnimator;

        [SerializeField]
        private Animator bokuGoAwayAnimator;

        [SerializeField]
        private Image smallRoomImage;

        [SerializeField]
        private GameObject cinderellaGameObject;

        [SerializeField]
        private GameObject princeAnimationGameObject;

        [SerializeField]
        private GameObject princeGameObject;

        [SerializeField]
        private GameObject heart1GameObject;

        [SerializeField]
        private GameObject heart2GameObject;

        [SerializeField]
        private GameObject windowGameObject;

        [SerializeField]
        private GameObject evleraWrapGameObject;

        [SerializeField]
        private GameObject bokuGoAwayGameObject;

        /// <summary>
        /// Set only by the small-room sequence and never cleared in this class; while it is false a
        /// door tap takes the BadEnd route.
        /// </summary>
        private bool stageClearFlag;

        /// <summary>
        /// シンデレラで終わるクリア条件を満たしているか確認
        /// </summary>
        protected new bool IsStageClear()
        {
            // Hides the base method with new; the door handler in this class calls this version.
            return stageClearFlag;
        }

        /// <summary>
        /// ドア開放ボタン押下イベント
        /// </summary>
        public void OnclickDoorButton()
        {
            NoTouchColliderManager.Instance.Show(true);

            doorCloseGameObject.SetActive(false);
            doorOpenGameObject.SetActive(true);

            // 扉の開閉
            bool isSuccess = IsStageClear();

            StartCoroutine(StageFinish(isSuccess));
        }

        private IEnumerator StageFinish(bool isSuccess = true)
        {
            //　田中プレハブ作成
            GameObject evlera = Instantiate(evleraGameObject);

            // 位置調整
            evlera.transform.SetParent(evleraWrapGameObject.transform, false);

            // 田中用プレハブの取得
            EvleraPrefabController evleraPrefabController = evlera.GetComponent<EvleraPrefabController>();

            yield return new WaitForSeconds(1);

            if (isSuccess)
            {
                // Evlera's leave is awaited; the hide-room boku then switches to GoAway, and 1.5
                // seconds later the separate go-away boku appears playing its own GoAway state.
                yield return StartCoroutine(evleraPrefabController.PlayLeave());

                bokuHideRoomAnimator.Play("GoAway");

                yield return new WaitForSeconds(1.5f);
                bokuGoAwayGameObject.SetActive(true);
                bokuGoAwayAnimator.Play("GoAway");

                yield return new WaitForSeconds(2);
                NoTouchColliderManager.Instance.Show(false);
                stageSceneController.ShowGameClearDialog();
            }
            else
            {
                // BadEnd runs on its own; this coroutine ends without waiting for it or lifting
                // the input block.
                StartCoroutine(BadEnd(evlera, evleraPrefabController));
            }

        }

        /// <summary>
        /// 小部屋タッチ入封
        /// </summary>
        public void OnClickSmallRoom()
        {
            StartCoroutine(showHideRoomBoku());
        }

        // 隠れ部屋で体育座りのボクを出現させる
        private IEnumerator showHideRoomBoku()
        {
            NoTouchColliderManager.Instance.Show(true);

            bokuHideRoomAnimator.Play("HideRoom");

            yield return new WaitForSeconds(2);
            // The flag is set only after the two-second hide animation, so the door cannot be
            // opened for a clear during it; repeated taps restart the animation and set the flag
            // again.
            stageClearFlag = true;

            NoTouchColliderManager.Instance.Show(false);
        }

        /// <summary>
        /// ウィンドウタッチイベント
        /// </summary>
        public void OnClickWindow()
        {
            StartCoroutine(replaceHierarchy());
        }

        // シンデレラの階層をウィンドウの上に上げる
        private IEnumerator replaceHierarchy()
        {
            // タッチ直後にシンデレラを読み込まないように待つ
            yield return new WaitForSeconds(0.12f);

            /* シンデレラを上げて、ウィンドウは下げる */
            int cinderellaIndex = cinderellaGameObject.transform.GetSiblingIndex();
            // Both indices are read before either move so the swap uses the original positions;
            // with Cinderella at 2 and the window at 5, moving Cinderella to 5 shifts the window
            // to 4, and setting the window to 2 leaves Cinderella at 5. In Unity UI later siblings
            // draw on top, so this exchanges which of the two is drawn above.
            int windowIndex = windowGameObject.transform.GetSiblingIndex();

            cinderellaGameObject.transform.SetSiblingIndex(windowIndex);
            windowGameObject.transform.SetSiblingIndex(cinderellaIndex);

            // The trailing one-second wait only delays the end of the coroutine; nothing follows
            // it.
            yield return new WaitForSeconds(1);
        }

        /// <summary>
        /// 王子がやってくるアニメーション、終了後に小部屋をタッチ可能にする
        /// </summary>
        public IEnumerator afterCinderellaAnimation()
        {
            NoTouchColliderManager.Instance.Show(true);

            // Input stays blocked through 2.5 seconds before the prince appears and 2 more for his
            // move before Cinderella smiles.
            yield return new WaitForSeconds(2.5f);

            princeAnimationGameObject.SetActive(true);
            princeToCinderellaAnimator.Play("Move");

            yield return new WaitForSeconds(2);

            cinderellaAnimator.Play("Smile");
            heart1GameObject.SetActive(true);
            heart2GameObject.SetActive(true);

            cinderellaHeartAnimator.Play("Scale");
            cinderellaHeart2Animator.Play("Scale");

            princeGameObject.SetActive(false);

            // 小部屋にタッチ可能にする
            smallRoomImage.raycastTarget = true;

            // Only from here on does the small-room image receive raycasts.
            NoTouchColliderManager.Instance.Show(false);
        }
    }
}
