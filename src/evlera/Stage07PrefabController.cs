/*
 * Runs the seventh stage, where the door ending depends on which objects are active when the door
 * opens. The clear result is whether the falling fish cake is active; otherwise an active hora
 * shell, or boku having fallen into the pond, each plays a sit-down ending with boku and Evlera
 * leaving together, and anything else falls back to BadEnd. Tapping the right window once shows
 * the cat with the fish cake and plays its move animation; tapping the pond with no items held
 * floats boku and turns off the left and right buttons. Two flags record these one-time events for
 * later taps and for the ending.
 */
using System.Collections;
using UnityEngine;

namespace evlera
{
    public class Stage07PrefabController : StagePrefabController
    {
        // 落下オブジェクトの成否
        [SerializeField]
        private DropController dropController;

        // ゲーム成功時のボクを格納している親
        [SerializeField]
        private GameObject bokuWaterInImageGameObject;

        [SerializeField]
        private GameObject bokuFloatGameObject;

        // 落下するかまぼこ
        [SerializeField]
        private GameObject fishCakeGameObject;

        // かまぼこを蹴るホラ貝
        [SerializeField]
        private GameObject horagaiGameObject;

        // 共通Prefabの配置位置調整用
        [SerializeField]
        private GameObject evleraWrapGameObject;

        [SerializeField]
        private GameObject catAndFishCake;

        [SerializeField]
        private Animator catMoveAnimator;


        // ネコ&さかなは最初は表示していないため、判定用フラグ
        private bool isCatchFishCake = false;

        // 池に浮くボクのフラグ
        private bool isFloatBoku = false;


        /// <summary>
        /// かまぼこアイテムを入手してない状態での扉開放
        /// </summary>
        public void OnclickDoorButton()
        {
            // Input is blocked for the whole ending; the branches written in this class lift the
            // block when their dialog is shown, and the BadEnd branch does not lift it here.
            NoTouchColliderManager.Instance.Show(true);

            doorCloseGameObject.SetActive(false);
            doorOpenGameObject.SetActive(true);

            // 扉の開閉
            bool isSuccess = IsStageClear();

            StartCoroutine(StageFinish(isSuccess));
        }

        /// <summary>
        /// ゲームの最終成果判定
        /// </summary>
        protected new bool IsStageClear()
        {
            // Uses activeSelf, so only the fish cake's own flag counts, not whether its parents
            // are active. The door handler in this class calls this version because it hides the
            // base method with new.
            return fishCakeGameObject.activeSelf;
        }

        private IEnumerator StageFinish(bool isSuccess = true)
        {
            //　田中プレハブ作成
            GameObject evlera = Instantiate(evleraGameObject);

            // 位置調整
            evlera.transform.SetParent(evleraWrapGameObject.transform, false);

            // 田中用プレハブの取得
            EvleraPrefabController evleraPrefabController = evlera.GetComponent<EvleraPrefabController>();

            // Every branch starts after the same one-second pause following the creation of the
            // Evlera instance.
            yield return new WaitForSeconds(1);

            if (isSuccess)
            {
                // 田中を帰らせる
                yield return StartCoroutine(evleraPrefabController.PlayGoHome());

                yield return new WaitForSeconds(1);
                // 田中を非表示にしてからボクを表示
                evleraPrefabController.gameObject.SetActive(false);
                // Evlera and the boku-in-water image are hidden together, and the 0.2-second gap
                // that follows separates them from boku appearing.
                bokuWaterInImageGameObject.gameObject.SetActive(false);

                yield return new WaitForSeconds(0.2f);

                bokuGameObject.SetActive(true);
                // ボクプレハブ取得
                BokuPrefabController bokuPrefabController = bokuGameObject.GetComponent<BokuPrefabController>();

                yield return StartCoroutine(bokuPrefabController.PlaySuccess());

                bokuGameObject.SetActive(false);
                // ゲームクリアダイアログ表示
                stageSceneController.ShowGameClearDialog();
                NoTouchColliderManager.Instance.Show(false);
            }
            else if (horagaiGameObject.activeSelf)
            {
                // 田中ゲームオーバー
                yield return StartCoroutine(evleraPrefabController.PlaySitdown());

                // The hora shell branch is tested before the floating-boku branch, so when both
                // apply this one plays; it also stops the audio, which the pond branch does not.
                yield return new WaitForSeconds(1);
                evleraPrefabController.gameObject.SetActive(false);
                bokuWaterInImageGameObject.gameObject.SetActive(false);
                AudioManager.Instance.Stop();

                badBokuAndEvleraGameObject.SetActive(true);
                // Plays BokuEvleraAway on the shared bad-end object's Animator, then allows 2.5
                // seconds before the game-over dialog.
                badBokuAndEvleraGameObject.GetComponent<Animator>().Play("BokuEvleraAway");

                yield return new WaitForSeconds(2.5f);

                stageSceneController.ShowGameOverDialog();
                NoTouchColliderManager.Instance.Show(false);
            }
            else if (isFloatBoku)
            {
                // 田中ゲームオーバー（ボクが池に浮いていた場合）
                yield return StartCoroutine(evleraPrefabController.PlaySitdown());

                yield return new WaitForSeconds(1);
                // In the pond ending the floating boku is hidden instead of the boku-in-water
                // image.
                evleraPrefabController.gameObject.SetActive(false);

                // 池にいるボクを非表示
                bokuFloatGameObject.gameObject.SetActive(false);

                badBokuAndEvleraGameObject.SetActive(true);
                badBokuAndEvleraGameObject.GetComponent<Animator>().Play("BokuEvleraAway");

                yield return new WaitForSeconds(2.5f);

                stageSceneController.ShowGameOverDialog();
                NoTouchColliderManager.Instance.Show(false);
            }
            else
            {
                // BadEnd is started without yielding, so this coroutine ends while it keeps
                // running.
                StartCoroutine(BadEnd(evlera, evleraPrefabController));
            }

        }

        /// <summary>
        /// 池の左側をタッチしたら、ボクが池に落ちるイベント
        /// </summary>
        public void OnClickPond()
        {
            // アイテムを所持していない場合だけ処理を有効にする
            if (stageSceneController.UserItems.Count != 0)
            {
                // Holding even one item ends the tap here; boku can fall only while the item list
                // is empty.
                return;
            }

            bokuFloatGameObject.SetActive(true);

            // 左右移動ボタン無効化
            stageSceneController.LeftButton.SetActive(false);
            stageSceneController.RightButton.SetActive(false);

            // The flag stays set for the rest of the stage and selects the pond ending when the
            // door opens without the fish cake or the hora shell.
            isFloatBoku = true;
        }

        /// <summary>
        /// かまぼこを降らせて救出するクリアルート
        /// </summary>
        public void OnClickRightWindow()
        {
            if (isCatchFishCake)
            {
                // Once the cat has appeared, further window taps return here, so it appears at
                // most once.
                return;
            }

            StartCoroutine(showWindowCat());
        }

        /// <summary>
        /// 右窓ネコ出現処理
        /// </summary>
        private IEnumerator showWindowCat()
        {
            // Nothing in this coroutine yields before its end, so the input block shown here is
            // lifted in the same frame while the cat's movement continues in the animator.
            NoTouchColliderManager.Instance.Show(true);
            // ネコを表示
            catAndFishCake.gameObject.SetActive(true);

            // 移動アニメ実行
            catMoveAnimator.Play("CatMove");

            // ネコと魚のオブジェクトをタッチできないように判定
            isCatchFishCake = true;

            NoTouchColliderManager.Instance.Show(false);
            yield break;
        }
    }
}
