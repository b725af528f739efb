/*
 * Runs stage 14's endings. The door succeeds when trapStumpImage is active: the scene's own evlera
 * plays its staring clip, boku plays success and the clear dialog opens. Otherwise OnClickDoorBad
 * spawns a clone for the catch ending. Grabbing a mask, opening the shelf to play the two-step
 * formation clip, and the brother's anger each end in game-over, with ShowStageGameOver as the
 * shared tail for the mask and shelf paths. Every ending calls Show(true) before animating and
 * Show(false) after its dialog.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace evlera
{
    public class Stage14PrefabController : StagePrefabController
    {
        // ----------------------------------
        // SerializeFiled Field
        // ----------------------------------
        [SerializeField]
        private GameObject trapStumpImage;
        [SerializeField]
        private EvleraPrefabController evleraPrefabController;
        [SerializeField]
        private GameObject evleraShelfTopGameObject;
        [SerializeField]
        private GameObject evleraShelfTopGameObject2;
        [SerializeField]
        private GameObject evleraWrapGameObject;
        [SerializeField]
        private GameObject brotherGameObject;
        [SerializeField]
        private GameObject shelfTopOpen;
        [SerializeField]
        private GameObject shelfTopClose;
        [SerializeField]
        private GameObject shelfMiddleOpen;
        [SerializeField]
        private GameObject shelfMiddleClose;
        [SerializeField]
        private GameObject shelfBottomOpen;
        [SerializeField]
        private GameObject shelfBottomClose;
        [SerializeField]
        private GameObject musicBox;

        // ----------------------------------
        // Publick Method
        // ----------------------------------
        //  ドア
        public void OnClickDoor()
        {
            MonoSingleton<NoTouchColliderManager>.Instance.Show(true);
            doorCloseGameObject.SetActive(false);
            doorOpenGameObject.SetActive(true);
            // activeInHierarchy is false if trapStumpImage or any of its parents is inactive, so
            // the stump must actually be showing for success.
            var isSuccess = trapStumpImage.activeInHierarchy;
            StartCoroutine(StageFinish(isSuccess));
        }
        //  成功・失敗条件を満たしているかを判定し、ステージクリアのアニメーション
        //  define
        //  isSuccess : true > Success
        //  isSuccess : false > Error
        private IEnumerator StageFinish(bool isSuccess = true)
        {
            //  判定
            if (isSuccess)
            {
                // Uses the evlera already placed in the scene, not a fresh instance.
                evleraPrefabController.gameObject.SetActive(true);
                //  見つめているタナカーズ
                yield return StartCoroutine(evleraPrefabController.PlayStaring());

                bokuGameObject.SetActive(true);
                var bokuPrefabController = bokuGameObject.GetComponent<BokuPrefabController>();
                yield return StartCoroutine(bokuPrefabController.PlaySuccess());

                //  ステージクリアのダイアログを表示
                stageSceneController.ShowGameClearDialog();
                MonoSingleton<NoTouchColliderManager>.Instance.Show(false);
            }
            else
            {
                // The failure path calls OnClickDoorBad, which repeats the lock and door swap
                // OnClickDoor already did. The repeated calls set the same states.
                OnClickDoorBad();
            }
        }

        // ドア
        public void OnClickDoorBad()
        {
            MonoSingleton<NoTouchColliderManager>.Instance.Show(true);
            doorCloseGameObject.SetActive(false);
            doorOpenGameObject.SetActive(true);
            StartCoroutine(BadEnd());
        }
        //  バッドエンディング（背後からの捕まる）
        protected IEnumerator BadEnd()
        {
            //  初期化する。
            var evlera = Instantiate(evleraGameObject);
            //  元をコピー
            evlera.transform.SetParent(evleraWrapGameObject.transform, false);
            var evleraPrefabController = evlera.GetComponent<EvleraPrefabController>();
            // BadEnd spawns a fresh clone from evleraGameObject rather than using the serialized
            // evleraPrefabController from the success path. It then waits 1 s before PlayCatch.
            yield return new WaitForSeconds(1);
            yield return StartCoroutine(evleraPrefabController.PlayCatch());

            // The bad boku and evlera object is destroyed for good, so the bad ending can run
            // only once per load.
            Destroy(badBokuAndEvleraGameObject);
            Destroy(evlera);
            //  ステージゲームオーバーのダイアログを表示
            stageSceneController.ShowGameOverDialog();
            MonoSingleton<NoTouchColliderManager>.Instance.Show(false);
        }
        protected override void CallbackCombineItems()
        {
            // マスクを取得したことをプレイヤーに表示する
            stageSceneController.ItemGetDialog(75);
        }
        //  特訓終了
        private IEnumerator ShowStageGameOver(GameObject maskStandingObject = null)
        {
            // With a mask object, its name picks the clip: BlackMaskManImage plays MaskmanBlack,
            // YellowMaskManImage plays MaskmanYello, and any other name plays nothing but still
            // waits 1.5 s. With null, only the 1 s wait and the dialog remain.
            if (maskStandingObject != null)
            {
                if (maskStandingObject.name == "BlackMaskManImage")
                {
                    maskStandingObject.GetComponent<Animator>().Play("MaskmanBlack");
                }
                else if (maskStandingObject.name == "YellowMaskManImage")
                {
                    maskStandingObject.GetComponent<Animator>().Play("MaskmanYello");
                }
                yield return new WaitForSeconds(1.5f);
            }
            // Show(true) is set here even when the caller already set it, so the lock holds for
            // the final 1 s before the game-over dialog.
            MonoSingleton<NoTouchColliderManager>.Instance.Show(true);
            yield return new WaitForSeconds(1);
            stageSceneController.ShowGameOverDialog();
            MonoSingleton<NoTouchColliderManager>.Instance.Show(false);

        }
        //  マスクを取得して台パンをしてしまう
        public void GetMaskToBadend(GameObject maskStandingObject)
        {
            MonoSingleton<NoTouchColliderManager>.Instance.Show(true);
            // maskStandingObject must not be null, because it is activated here before
            // ShowStageGameOver checks it.
            maskStandingObject.SetActive(true);
            StartCoroutine(ShowStageGameOver(maskStandingObject));
        }

        //  タナカー陣形をそっとみる
        public void OnClickShelfTop()
        {
            StartCoroutine(moveShelfTopAnimation());
        }
        private IEnumerator moveShelfTopAnimation()
        {
            // The shelf sequence runs on fixed waits: 0.5 s, open the doors, 0.5 s, Move, 2 s,
            // swap to the second formation and play Move2, then 1.5 s. That is 4.5 s in all before
            // the game-over tail starts.
            MonoSingleton<NoTouchColliderManager>.Instance.Show(true);
            //  待ち時間
            yield return new WaitForSeconds(0.5f);
            //  扉を開ける
            openShelfDoor();

            //  待ち時間
            yield return new WaitForSeconds(0.5f);
            //  陣形 来襲
            //  待機モーションをしているタナカーを奥にひく
            evleraShelfTopGameObject.GetComponent<Animator>().Play("Move");
            yield return new WaitForSeconds(2);
            //  間合いを詰めてくる陣形
            evleraShelfTopGameObject.SetActive(false);
            evleraShelfTopGameObject2.SetActive(true);
            evleraShelfTopGameObject2.GetComponent<Animator>().Play("Move2");
            yield return new WaitForSeconds(1.5f);
            // ShowStageGameOver is started rather than yielded, so this coroutine finishes while
            // the tail runs on its own.
            StartCoroutine(ShowStageGameOver(null));
        }

        //  兄激おこ
        public void OnClickBrotherAngry()
        {
            StartCoroutine(PlayAngry());
        }

        //  アニメーション
        private IEnumerator PlayAngry()
        {
            MonoSingleton<NoTouchColliderManager>.Instance.Show(true);
            // 歯ブラシの兄が怒るアニメーション
            brotherGameObject.GetComponent<Animator>().Play("Angry");
            // ゲームオーバー
            yield return new WaitForSeconds(1.5f);
            stageSceneController.ShowGameOverDialog();
            MonoSingleton<NoTouchColliderManager>.Instance.Show(false);
        }

        //  ドアを開ける
        private void  openShelfDoor()
        {
            // Hides musicBox and, for each of the top, middle and bottom shelves, shows the open
            // image in place of the closed one.
            musicBox.SetActive(false);
            shelfTopOpen.SetActive(true);
            shelfTopClose.SetActive(false);
            shelfMiddleOpen.SetActive(true);
            shelfMiddleClose.SetActive(false);
            shelfBottomOpen.SetActive(true);
            shelfBottomClose.SetActive(false);
        }
    }
}
