/*
 * Runs stage 11's scripted outcomes. Dropping the cat food calls DropCatFood, which switches rooms
 * and calls OpenWindow when the open window is showing; OpenWindow then plays the cat's walk into
 * the center room. The door button decides success by whether connyakuDoorGameObject is active.
 * Success plays the konnyaku and boku clips and shows the clear dialog, while failure falls
 * through to OnClickDoorBad and the catch ending. The kitchen button plays a separate game-over
 * clip. The ending sequences call Show(true) before animating and Show(false) after their dialog.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace evlera
{
    public class Stage11PrefabController : StagePrefabController
    {
        // ----------------------------------
        // SerializeFiled Field
        // ----------------------------------
        [SerializeField]
        private GameObject connyakuDoorGameObject;
        [SerializeField]
        private GameObject doorkonnyakugameobject;
        [SerializeField]
        private GameObject doorkonnyakuopengameobject;
        [SerializeField]
        private GameObject doorLittleOpenGameObject;
        [SerializeField]
        private GameObject catLeftGameObject;
        [SerializeField]
        private GameObject catCenterGameObject;
        [SerializeField]
        private GameObject leftCloseWindowGameObject;
        [SerializeField]
        private GameObject leftRightOpenWindowGameObject;
        [SerializeField]
        private GameObject catFoodGameObject;
        [SerializeField]
        private GameObject evleraSinkGameObject;
        [SerializeField]
        private GameObject evleraOrigGameObject;
        [SerializeField]
        private GameObject evleraWrapGameObject;

        // ----------------------------------
        // Publick Method
        // ----------------------------------
        // 窓（開いため）
        public void OpenWindow()
        {
            // The cat only plays when the food is active in the hierarchy. Without it, OpenWindow
            // calls Show(false) and returns, so the call just releases the lock.
            if (!catFoodGameObject.activeInHierarchy)
            {
                //  操作をロック解除
                MonoSingleton<NoTouchColliderManager>.Instance.Show(false);
                return;
            }
            //  操作をロック
            MonoSingleton<NoTouchColliderManager>.Instance.Show(true);
            //  猫が出現
            catLeftGameObject.SetActive(true);
            //  アニメーション開始
            StartCoroutine(playCatAnimation());
        }
        //  アニメーション
        private IEnumerator playCatAnimation()
        {
            // The room change runs on fixed waits, not on the Move clip ending. One second after
            // Move starts, the view goes to the center room, and 0.5 s later the center cat
            // appears with CenterMove.
            catLeftGameObject.GetComponent<Animator>().Play("Move");
            yield return new WaitForSeconds(1);
            //  真ん中の部屋に移動する
            stageSceneController.ToCenterRoom();
            //  操作をロック
            MonoSingleton<NoTouchColliderManager>.Instance.Show(true);
            yield return new WaitForSeconds(0.5f);
            //  猫が右側へ移動
            catCenterGameObject.SetActive(true);
            catCenterGameObject.GetComponent<Animator>().Play("CenterMove");
        }

        // ----------------------------------
        // ボタン
        // ----------------------------------
        //  キッチンボタン
        public void OnClickKitchenButtom()
        {
            StartCoroutine(playEvleraBad());
        }

        //  バッドエンディングアニメーション(evleraBad)
        private IEnumerator playEvleraBad()
        {
            MonoSingleton<NoTouchColliderManager>.Instance.Show(true);
            // Show(true) is set before the sink clip and Show(false) only after the game-over
            // dialog, so the lock covers the whole 3 s wait.
            evleraSinkGameObject.GetComponent<Animator>().Play("Show");
            yield return new WaitForSeconds(3);
            stageSceneController.ShowGameOverDialog();
            MonoSingleton<NoTouchColliderManager>.Instance.Show(false);
        }

        //  きゃっとふーど真ん中にに置く
        public IEnumerator DropCatFood()
        {
            // The food is activated whether or not the window is open, so any later OpenWindow
            // call finds it active.
            catFoodGameObject.SetActive(true);
            // The sequence continues only while leftRightOpenWindowGameObject is active: wait 0.5
            // s, switch to the left room, wait another 0.5 s, then call OpenWindow. Otherwise the
            // coroutine ends after placing the food.
            if (leftRightOpenWindowGameObject.activeInHierarchy)
            {
                MonoSingleton<NoTouchColliderManager>.Instance.Show(true);

                yield return new WaitForSeconds(0.5f);

                stageSceneController.OnClickLeftButton();

                // Show(true) is called again after the room switch so the lock is in force for the
                // wait before the cat appears.
                MonoSingleton<NoTouchColliderManager>.Instance.Show(true);

                //  間隔を開けて猫をスポーンさせる
                yield return new WaitForSeconds(0.5f);
                OpenWindow();
            }
        }

        //  ドア（完全に開いためコンにゃくあり）
        public void OnClickDoorOpenKonnyaku()
        {
            MonoSingleton<NoTouchColliderManager>.Instance.Show(true);
            doorCloseGameObject.SetActive(false);
            doorOpenGameObject.SetActive(true);
            // The outcome is fixed here. activeInHierarchy is false if the konnyaku door or any of
            // its parents is inactive.
            var isSuccess = connyakuDoorGameObject.activeInHierarchy;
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
            // The clone is parented with worldPositionStays false, so the prefab's local transform
            // applies under evleraWrapGameObject.
            var evleraPrefabController = evlera.GetComponent<EvleraPrefabController>();
            //  判定
            if (isSuccess)
            {
                doorkonnyakugameobject.SetActive(false);
                doorkonnyakuopengameobject.SetActive(true);
                // Each yield return StartCoroutine waits for that clip coroutine to finish. The
                // konnyaku clip, the 1 s pause and boku's success clip therefore run strictly in
                // order before the clear dialog.
                yield return StartCoroutine(evleraPrefabController.PlayKonnyaku());

                yield return new WaitForSeconds(1);
                bokuGameObject.SetActive(true);
                var bokuPrefabController = bokuGameObject.GetComponent<BokuPrefabController>();
                yield return StartCoroutine(bokuPrefabController.PlaySuccess());

                //  ステージクリアのダイアログを表示
                stageSceneController.ShowGameClearDialog();
                MonoSingleton<NoTouchColliderManager>.Instance.Show(false);
            }
            else
            {
                // On failure this clone is destroyed at once, and OnClickDoorBad spawns
                // evleraOrigGameObject instead. It also repeats the lock and door swap the caller
                // already did.
                Destroy(evlera);
                OnClickDoorBad();
            }
        }

        // ドア（開いたが不完全）
        public void OnClickDoorBad()
        {
            MonoSingleton<NoTouchColliderManager>.Instance.Show(true);
            // Both the closed and the little-open door images are hidden, so this works whichever
            // of them was showing.
            doorLittleOpenGameObject.SetActive(false);
            doorCloseGameObject.SetActive(false);
            doorOpenGameObject.SetActive(true);
            StartCoroutine(BadEnd());
        }
        //  バッドエンディング（背後からの捕まる）
        protected IEnumerator BadEnd()
        {
            //  発生したアイテムを初期化する。
            var evlera = Instantiate(evleraOrigGameObject);
            //  元をコピー
            evlera.transform.SetParent(evleraWrapGameObject.transform, false);
            var evleraPrefabController = evlera.GetComponent<EvleraPrefabController>();
            // One second passes between spawning the clone and starting PlayCatch. The game-over
            // dialog opens only after the catch clip has finished and both objects are gone.
            yield return new WaitForSeconds(1);
            yield return StartCoroutine(evleraPrefabController.PlayCatch());

            // The bad boku and evlera object is destroyed for good, so this ending can run only
            // once per stage load.
            Destroy(badBokuAndEvleraGameObject);
            Destroy(evlera);
            //  ステージゲームオーバーのダイアログを表示
            stageSceneController.ShowGameOverDialog();
            MonoSingleton<NoTouchColliderManager>.Instance.Show(false);
        }
    }
}
