/*
 * Drives the third stage's two endings from taps. Tapping the door blocks input with the no-touch
 * collider, swaps the closed door for the open one, and reads the drop controller's success flag
 * to choose between the puppy-and-boku clear sequence and a failure branch that runs BadEnd on a
 * fresh Evlera instance. Tapping the kabin plays its animation and then shows the game-over
 * dialog. The clear and kabin sequences lift the input block when they finish; the failure branch
 * does not lift it in this class.
 */
using System.Collections;
using UnityEngine;

namespace evlera
{
    /// <summary>
    /// ステージの各ゲームオブジェクトをアタッチ
    /// </summary>
    public class Stage03PrefabController : StagePrefabController
    {
        [SerializeField]
        private Animator evleraKabinAnimator;

        [SerializeField]
        private DropController dropController;

        // 犬を撫でる動作
        [SerializeField]
        private Animator evleraPuppySitdownAnimator;

        /* 田中用のプレハブの位置調整 */
        [SerializeField]
        private GameObject evleraWrapGameObject;

        /// <summary>
        /// ドア開放ボタン押下イベント
        /// </summary>
        public void OnClickDoorOpenForPuppy()
        {
            NoTouchColliderManager.Instance.Show(true);
            doorCloseGameObject.SetActive(false);
            doorOpenGameObject.SetActive(true);

            // 成功したか確認
            bool isSuccess = dropController.IsSuccessFlg;

            // The flag is read once, when the door opens, so later changes on the drop controller
            // do not alter the ending.
            StartCoroutine(StageFinish(isSuccess));
        }

        // ゲーム終了アニメ
        private IEnumerator StageFinish(bool isSuccess = true)
        {
            if (isSuccess)
            {
                // 田中の犬モーション（初動）
                evleraPuppySitdownAnimator.gameObject.SetActive(true);

                // WaitForSeconds uses scaled game time, so the 1 + 1 + 3 second gaps put boku's
                // success animation five seconds after the door tap.
                yield return new WaitForSeconds(1);

                // テーブルに乗る
                evleraPuppySitdownAnimator.gameObject.SetActive(true);
                evleraPuppySitdownAnimator.Play("Looking");
                yield return new WaitForSeconds(1);

                // 犬が起き上がる
                evleraPuppySitdownAnimator.Play("PuppySitdown");
                bokuGameObject.SetActive(true);

                BokuPrefabController bokuPrefabController = bokuGameObject.GetComponent<BokuPrefabController>();

                yield return new WaitForSeconds(3);

                // Yielding on the nested coroutine holds the clear dialog until boku's success
                // animation has finished.
                yield return StartCoroutine(bokuPrefabController.PlaySuccess());

                // ゲームクリアのダイアログ表示
                stageSceneController.ShowGameClearDialog();
                NoTouchColliderManager.Instance.Show(false);
            }
            else
            {
                // 共通Prefabのインスタンス作成
                GameObject evlera = Instantiate(evleraGameObject);

                // オブジェクトの位置を調整
                evlera.transform.SetParent(evleraWrapGameObject.transform, false);

                // 田中用プレハブの取得
                EvleraPrefabController evleraPrefabController = evlera.GetComponent<EvleraPrefabController>();

                // SetParent with false keeps the prefab's local position, so it is placed relative
                // to the wrap object; BadEnd then runs as its own coroutine without this one
                // waiting for it.
                StartCoroutine(BadEnd(evlera, evleraPrefabController));
            }
        }

        /// <summary>
        /// カビンボタンタッチイベント
        /// </summary>
        public void OnClickKabinEvlera()
        {
            NoTouchColliderManager.Instance.Show(true);
            StartCoroutine(showKabinEvlera());
        }

        // カビンに吸い込んで終わり
        private IEnumerator showKabinEvlera()
        {
            evleraKabinAnimator.Play("Kabin");
            // Three seconds let the kabin animation play before the game-over dialog is requested.
            yield return new WaitForSeconds(3);

            stageSceneController.ShowGameOverDialog();
            NoTouchColliderManager.Instance.Show(false);
        }
    }
}
