/*
 * Runs stage 15's mikan basket and its door ending. Each basket click hides the first visible
 * mikan, and taking the last one in the list plays the table-banging game-over. The door result
 * comes from the four othello pieces. Back cross with front circle shows the success board and
 * leads to the clear ending, back circle with front cross shows the failure board and the escape
 * game-over, and any other layout runs BadEnd. Board results and endings lock with Show(true) and
 * release with Show(false) after their dialog.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace evlera
{
    public class Stage15PrefabController : StagePrefabController
    {
        // ----------------------------------
        // SerializeFiled Field
        // ----------------------------------
        //  みかん入りかご（3個)
        [SerializeField]
        private List<GameObject> mikanGameObjects;
        //  机アニメーター
        [SerializeField]
        private Animator evleraTableImageAnimator;
        //  先生板
        //  正解
        [SerializeField]
        private GameObject boardSuccess;
        //  不正解
        [SerializeField]
        private GameObject boardFailure;
        [SerializeField]
        private GameObject evleraWrapGameObject;
        //  backオセロ
        [SerializeField]
        private GameObject backCircle;
        [SerializeField]
        private GameObject backCross;
        //  frontオセロ
        [SerializeField]
        private GameObject frontCircle;
        [SerializeField]
        private GameObject frontCross;

        // ----------------------------------
        // button Method
        // ----------------------------------
        //  みかん籠(左)
        public void OnClickLeftBacket()
        {
            //  全てのmikanGameObjectsを見ていく
            var mikanCount = mikanGameObjects.Count;
            // mikanCount is decremented for every element visited, so it tracks list position, not
            // how many mikans remain. With three mikans, the first click hides index 0 (count 2)
            // and the second hides index 1 (count 1), each calling OnClickItem. The third hides
            // index 2 (count 0) and starts the table game-over.
            foreach (var mikan in mikanGameObjects)
            {
                //  数の減少
                mikanCount--;
                //  表示されているかどうか
                if (mikan.activeInHierarchy)
                {
                    //  表示が有効の場合
                    mikan.SetActive(false);
                    // The game-over branch fires only when the visible mikan found is the last
                    // list element. A click with no visible mikan does nothing.
                    if (mikanCount <= 0)
                    {
                        //  みかんが尽きた場所の処理
                        StartCoroutine(playEvleraTableAnimator());
                    }
                    else
                    {
                        //  同時押し防止
                        OnClickItem((int)Stage15Items.MIKAN);
                    }
                    // break stops after the first visible mikan, so one click removes at most one.
                    break;
                }
            }
        }

        //  机を叩いているタナーカーのアニメーション
        private IEnumerator playEvleraTableAnimator()
        {
            MonoSingleton<NoTouchColliderManager>.Instance.Show(true);
            // A fixed 4 s wait covers the Table clip before the game-over dialog.
            evleraTableImageAnimator.Play("Table");
            yield return new WaitForSeconds(4f);
            stageSceneController.ShowGameOverDialog();
            MonoSingleton<NoTouchColliderManager>.Instance.Show(false);
        }
        //  タナカー先生板
        public void ActiveEvleraSuccessBoard(bool isActive)
        {
            // Exactly one board is shown, the one matching isActive, with the other hidden before
            // the result sequence starts.
            boardSuccess.SetActive(isActive);
            boardFailure.SetActive(!isActive);
            //  判定用ルーチン
            StartCoroutine(boradResult(isActive));
        }
        //  2枚の先生板を検出し、成功の場合、先生に鞄を提出するアニメーション、失敗の場合
        private IEnumerator boradResult(bool isSuccess)
        {
            //  操作をオフにする
            MonoSingleton<NoTouchColliderManager>.Instance.Show(true);
            //  演出のため時間
            yield return new WaitForSeconds(1);
            // Both branches play Go and then their board clip, with 2 s waits. The failure branch
            // adds EvleraLeave and then shows badBokuAndEvleraGameObject for BokuEvleraAway, so
            // that object must still exist at that point.
            if (isSuccess)
            {
                //  演出
                //  タナーカー先生登場
                boardSuccess.GetComponent<Animator>().Play("Go");
                yield return new WaitForSeconds(2f);
                //  先生板きた
                boardSuccess.GetComponent<Animator>().Play("BoardSuccess");
                // After this wait, SuccessEnd is started rather than yielded, and it is SuccessEnd
                // that releases the lock after the clear dialog.
                yield return new WaitForSeconds(2f);
                //  終了
                StartCoroutine(SuccessEnd());
            }
            else
            {
                //  演出
                //  タナーカー先生登場
                boardFailure.GetComponent<Animator>().Play("Go");
                yield return new WaitForSeconds(2f);
                //  先生板きた
                boardFailure.GetComponent<Animator>().Play("BoardFailure");
                yield return new WaitForSeconds(2f);
                //  タナーカー先生消える
                boardFailure.GetComponent<Animator>().Play("EvleraLeave");
                yield return new WaitForSeconds(2f);
                badBokuAndEvleraGameObject.SetActive(true);
                badBokuAndEvleraGameObject.GetComponent<Animator>().Play("BokuEvleraAway");
                //  逃走
                yield return new WaitForSeconds(2.5f);
                //  ボス捕獲ゲームオーバー処理
                stageSceneController.ShowGameOverDialog();
                //  操作をオンにする
                MonoSingleton<NoTouchColliderManager>.Instance.Show(false);
            }
        }
        //  ドア
        public void OnClickDoorBad()
        {
            MonoSingleton<NoTouchColliderManager>.Instance.Show(true);
            doorCloseGameObject.SetActive(false);
            doorOpenGameObject.SetActive(true);
            // The first match wins, so with all four pieces active the success board is chosen.
            // Any other layout, such as both circles or no pieces at all, goes to BadEnd.
            if (backCross.activeInHierarchy && frontCircle.activeInHierarchy)
            {
                ActiveEvleraSuccessBoard(true);
            }
            else if (backCircle.activeInHierarchy && frontCross.activeInHierarchy)
            {
                ActiveEvleraSuccessBoard(false);
            }
            else
            {
                StartCoroutine(BadEnd());
            }
        }

        //  タナーカー先生板成功終了
        private IEnumerator SuccessEnd()
        {
            // Repeats the door swap already done in OnClickDoorBad before boku's success clip.
            doorCloseGameObject.SetActive(false);
            doorOpenGameObject.SetActive(true);
            bokuGameObject.SetActive(true);
            var bokuPrefabController = bokuGameObject.GetComponent<BokuPrefabController>();
            yield return StartCoroutine(bokuPrefabController.PlaySuccess());

            //  ステージクリアのダイアログを表示
            stageSceneController.ShowGameClearDialog();
            MonoSingleton<NoTouchColliderManager>.Instance.Show(false);
        }
        //  ドア
        protected IEnumerator BadEnd()
        {
            //  初期化する。
            var evlera = Instantiate(evleraGameObject);
            //  元をコピー
            evlera.transform.SetParent(evleraWrapGameObject.transform, false);
            var evleraPrefabController = evlera.GetComponent<EvleraPrefabController>();
            // The clone appears 1 s before PlayCatch starts.
            yield return new WaitForSeconds(1);
            yield return StartCoroutine(evleraPrefabController.PlayCatch());

            // The bad boku and evlera object is destroyed for good; the board failure path also
            // uses it.
            Destroy(badBokuAndEvleraGameObject);
            Destroy(evlera);
            //  ステージゲームオーバーのダイアログを表示
            stageSceneController.ShowGameOverDialog();
            MonoSingleton<NoTouchColliderManager>.Instance.Show(false);
        }
    }
}
