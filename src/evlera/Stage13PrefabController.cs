/*
 * Runs stage 13's door ending and the brother's game-over. The door button takes its result from
 * the DropController's IsSuccessFlg and passes it to StageFinish. StageFinish spawns an evlera
 * clone and plays one of three branches: the sit-down and trap clear, the money game-over when the
 * inherited trapItemId is 88, or the inherited BadEnd for any other failure. Combining items shows
 * the item-get dialog for id 90.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace evlera
{
    public class Stage13PrefabController : StagePrefabController
    {
        // ----------------------------------
        // SerializeFiled Field
        // ----------------------------------
        [SerializeField]
        private Animator trapAnimator;
        [SerializeField]
        private DropController dropController;
        [SerializeField]
        private GameObject evleraWrapGameObject;
        [SerializeField]
        private GameObject brotherGameObject;

        // ----------------------------------
        // Protected Method
        // ----------------------------------
        //  アイテム合成
        protected override void CallbackCombineItems()
        {
            // マスクを取得したことをプレイヤーに表示する
            stageSceneController.ItemGetDialog(90);

        }
        // ----------------------------------
        // ボタン
        // ----------------------------------
        public void OnclickDoorButton()
        {
            MonoSingleton<NoTouchColliderManager>.Instance.Show(true);
            // The value passed on is dropController.IsSuccessFlg, which overwrites the result of
            // IsStageClear() on the next line.
            var isSuccess = IsStageClear();
            // ゴミを引き裂く判定は、２つ目のアイテムが捨て場ゾーンにかぶるかで設定する
            isSuccess = dropController.IsSuccessFlg;
            Debug.Log(isSuccess);
            doorCloseGameObject.SetActive(false);
            doorOpenGameObject.SetActive(true);
            StartCoroutine(StageFinish(isSuccess));
        }

        //  成功・失敗条件を満たしているかを判定し、ステージクリアのアニメーション
        //  define
        //  isSuccess : true > Success
        //  isSuccess : false > Error
        private IEnumerator StageFinish(bool isSuccess = true)
        {
            //  発生したアイテムを初期化する。
            var evlera = Instantiate(evleraGameObject);
            //  元をコピー
            evlera.transform.SetParent(evleraWrapGameObject.transform, false);
            var evleraPrefabController = evlera.GetComponent<EvleraPrefabController>();
            // All three branches start after this same 1 s wait, with the clone already under
            // evleraWrapGameObject.
            yield return new WaitForSeconds(1f);
            //  判定
            if (isSuccess)
            {
                //  いつもの食事処へいくアニメーションを再生
                yield return StartCoroutine(evleraPrefabController.PlaySitdown());
                // Evlera is hidden after sitting down so the trap animation plays over an empty
                // seat.
                evleraPrefabController.gameObject.SetActive(false);
                // トラップアニメーション
                trapAnimator.Play("Trap");
                // The 2.5 s wait is a fixed timer for the Trap clip. Boku appears after it whether
                // or not the clip has finished.
                yield return new WaitForSeconds(2.5f);
                //  ステージクリアアニメーション
                bokuGameObject.SetActive(true);
                var bokuPrefabController = bokuGameObject.GetComponent<BokuPrefabController>();
                yield return StartCoroutine(bokuPrefabController.PlaySuccess());

                //  ステージクリアのダイアログを表示
                stageSceneController.ShowGameClearDialog();
                MonoSingleton<NoTouchColliderManager>.Instance.Show(false);
            }
            else if (trapItemId == 88)
            {
                //  トラップアイコンを隠す
                evleraPrefabController.HideGameObject = trapItemGameObject;
                //  ボスキャラにお金をもらうアニメーション
                yield return StartCoroutine(evleraPrefabController.GetMoney());

                //  ステージゲームオーバーのダイアログを表示
                stageSceneController.ShowGameOverDialog();
                // The money branch ends with the game-over dialog, not the clear one.
                // HideGameObject was set to the trap item object before GetMoney ran.
                MonoSingleton<NoTouchColliderManager>.Instance.Show(false);
            }
            else
            {
                // Any failure other than item 88 hands the clone and its controller to BadEnd
                // without waiting for it. This coroutine ends here, and the rest of the flow
                // belongs to BadEnd.
                StartCoroutine(BadEnd(evlera, evleraPrefabController));
            }
        }

        public void OnClickBrotherAngry()
        {
            StartCoroutine(PlayBrotherAngry());
        }

        //  アニメーション
        private IEnumerator PlayBrotherAngry()
        {
            // Show(true) holds through the 1.5 s Angry wait and is cleared only after the
            // game-over dialog opens.
            MonoSingleton<NoTouchColliderManager>.Instance.Show(true);
            // 歯ブラシの兄が怒るアニメーション
            brotherGameObject.GetComponent<Animator>().Play("Angry");
            //  ゲームオーバー
            yield return new WaitForSeconds(1.5f);
            stageSceneController.ShowGameOverDialog();
            MonoSingleton<NoTouchColliderManager>.Instance.Show(false);
        }
    }
}
