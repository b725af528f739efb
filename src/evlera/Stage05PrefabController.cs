/*
 * Runs the fifth stage's ending when the door is opened. The outcome comes from whether the
 * fire-extinguisher brother is active in the hierarchy; a new Evlera instance is then placed under
 * the wrap object and, after a one-second pause, one of three sequences plays: the clean-up clear
 * route with the extinguisher brother and boku, the cracker route when the cracker brother is
 * showing, or the shared BadEnd. Input stays blocked by the no-touch collider from the door tap
 * until the clear or cracker route finishes.
 */
using System.Collections;
using UnityEngine;

namespace evlera
{
    public class Stage05PrefabController : StagePrefabController
    {
        // 落下オブジェクトの成否
        [SerializeField]
        private DropController dropController;

        [SerializeField]
        private GameObject brotherCrackerGameobject;

        [SerializeField]
        private GameObject brotherFireExtinguisherGameobject;

        // 共通Prefabの配置位置調整用
        [SerializeField]
        private GameObject evleraWrapGameObject;

        /// <summary>
        /// 花火アイテムを入手してない状態での扉開放
        /// </summary>
        public void OnClickDoorButtonForCracker()
        {
            NoTouchColliderManager.Instance.Show(true);
            // 扉の開閉
            bool isSuccess = IsStageClear();

            // The outcome used below is whether the fire-extinguisher brother is active.
            isSuccess = isBrotherStatusSuccess();

            Debug.Log(isSuccess);

            doorCloseGameObject.SetActive(false);
            doorOpenGameObject.SetActive(true);

            StartCoroutine(StageFinish(isSuccess));
        }

        private IEnumerator StageFinish(bool isSuccess = false)
        {
            //　田中プレハブ作成
            GameObject evlera = Instantiate(evleraGameObject);

            // 位置調整
            evlera.transform.SetParent(evleraWrapGameObject.transform, false);

            // 田中用プレハブの取得
            EvleraPrefabController evleraPrefabController = evlera.GetComponent<EvleraPrefabController>();

            yield return new WaitForSeconds(1);

            // Each clear step is yielded, so Evlera looking and moving, the brother's
            // extinguisher, Evlera crouching and boku's success play strictly one after another.
            if (isSuccess)
            {
                // 田中に掃除しろモーション
                yield return StartCoroutine(evleraPrefabController.PlayLooking());

                // 田中を移動させる
                yield return StartCoroutine(evleraPrefabController.PlayMove());

                // 兄に消火器モーション
                BrotherPrefabController brotherPrefabController = brotherFireExtinguisherGameobject.GetComponent<BrotherPrefabController>();
                yield return StartCoroutine(brotherPrefabController.PlayFireExtinguisher());

                // ボク有効化
                bokuGameObject.SetActive(true);
                // ボクプレハブ取得
                BokuPrefabController bokuPrefabController = bokuGameObject.GetComponent<BokuPrefabController>();

                yield return new WaitForSeconds(1);

                yield return StartCoroutine(evleraPrefabController.PlayCrouch());

                yield return StartCoroutine(bokuPrefabController.PlaySuccess());

                // Boku is hidden again after its success animation and before the clear dialog
                // appears.
                bokuGameObject.SetActive(false);

                // ゲームクリアダイアログ表示
                stageSceneController.ShowGameClearDialog();
                NoTouchColliderManager.Instance.Show(false);
            }
            else if (brotherCrackerGameobject.activeInHierarchy)
            {
                // 兄に花火モーション
                BrotherPrefabController brotherPrefabController =
                    brotherCrackerGameobject.GetComponent<BrotherPrefabController>();
                // This route applies only when success is false and the cracker brother is
                // showing; activeInHierarchy is also false when any parent is inactive.
                yield return StartCoroutine(brotherPrefabController.PlayCracker());

                // BadEndCracker runs on its own; this coroutine does not wait for it.
                StartCoroutine(BadEndCracker(evlera, evleraPrefabController));
            }
            else
            {
                StartCoroutine(BadEnd(evlera, evleraPrefabController));
            }
            // One extra frame before this coroutine ends; the bad-end coroutines started above
            // keep running independently.
            yield return null;
        }

        /// <summary>
        /// 花火で田中に怒られるBadEnd
        /// </summary>
        private IEnumerator BadEndCracker(GameObject evlera, EvleraPrefabController evleraPrefabController)
        {
            // The take-away animation must finish before the evlera instance and
            // badBokuAndEvleraGameObject are destroyed.
            yield return StartCoroutine(evleraPrefabController.PlayTakeAway());

            // ボクのプレハブの非表示
            Destroy(badBokuAndEvleraGameObject);
            // The shared bad boku/Evlera object and this stage's Evlera instance are both
            // destroyed before the game-over dialog is requested.
            Destroy(evlera);

            stageSceneController.ShowGameOverDialog();
            NoTouchColliderManager.Instance.Show(false);
        }

        private bool isBrotherStatusSuccess()
        {
            // True only while the extinguisher brother and all its parents are active.
            if (brotherFireExtinguisherGameobject.activeInHierarchy)
            {
                return true;
            }

            return false;
        }


    }
}
