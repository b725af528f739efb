/*
 * Runs the tenth stage's door ending. The door tap reads the success flag of the DropController on
 * the trap zone; on failure the shared BadEnd plays. On success the held items are scanned: a
 * Horagai leads to Evlera's makibishi damage and the boots boku's success animation before the
 * clear dialog, otherwise one of two makibishi bokus is shown, chosen by whether a Makibishi item
 * is held, and a game over follows.
 */
using System.Collections;
using UnityEngine;

namespace evlera
{
    public class Stage10PrefabController : StagePrefabController
    {
        /*
         * ボクが籠りきた際、
         * ズボンを履く・工作などでゲームオーバーアニメーションのルートが分かれる
         */
        [SerializeField]
        private GameObject bokuMakibishiGameObject;

        [SerializeField]
        private GameObject bokuMakibishiAndWarajiGameObject;

        [SerializeField]
        private GameObject bokuBootsGameObject;

        // プレハブの差し込み先
        [SerializeField]
        private GameObject evleraParentGamewObject;

        /// <summary>
        /// まきびしアイテムを入手してない状態での扉開放
        /// </summary>
        public void OnClickDoorButtonForMakibishi()
        {
            NoTouchColliderManager.Instance.Show(true);
            DropController dropController = trapZoneGameObject.GetComponent<DropController>();
            // 扉の開閉
            bool isSuccess = dropController.IsSuccessFlg;
            Debug.Log(isSuccess);
            doorCloseGameObject.SetActive(false);
            doorOpenGameObject.SetActive(true);

            StartCoroutine(StageFinish(isSuccess));
        }

        /// <summary>
        /// 草鞋を元に戻したら、わらじを履くBadEnd、草鞋を履いている場合は、負傷アニメーションへ
        /// </summary>
        private bool isWarajiBad = false;

        private bool isSuccessForMakibishi()
        {
            bool isSuccess = false;
            // Null entries are skipped. One pass yields both results: a Horagai anywhere makes the
            // method return true, and a Makibishi anywhere sets isWarajiBad as a side effect read
            // by StageFinish, e.g. items [Makibishi, Horagai] return true and also set the field.
            foreach (GameObject userItem in stageSceneController.UserItems)
            {
                if (userItem==null)
                {
                    continue;
                }
                ItemPrefabController itemPrefabController = userItem.GetComponent<ItemPrefabController>();

                if (itemPrefabController.itemId == EvleraItemId.Horagai)
                {
                    isSuccess = true;
                }
                else if (itemPrefabController.itemId == EvleraItemId.Makibishi)
                {
                    // The field is only ever set to true and is not reset in this class.
                    isWarajiBad = true;
                }
            }

            return isSuccess;
        }
        private IEnumerator StageFinish(bool isSuccess)
        {
            //　田中プレハブ作成
            GameObject evlera = Instantiate(evleraGameObject);

            // 位置調整
            evlera.transform.SetParent(evleraParentGamewObject.transform, false);

            // 田中用プレハブの取得
            EvleraPrefabController evleraPrefabController = evlera.GetComponent<EvleraPrefabController>();

            if (isSuccess)
            {
                // The item scan runs only after the drop controller reported success; a failure
                // skips it entirely.
                if (!isSuccessForMakibishi())
                {
                    // This local bokuGameObject hides the inherited field of the same name, so
                    // only the chosen makibishi boku is shown and later hidden through the lambda
                    // passed below.
                    GameObject bokuGameObject = isWarajiBad ? bokuMakibishiAndWarajiGameObject : bokuMakibishiGameObject;

                    bokuGameObject.SetActive(true);
                    yield return new WaitForSeconds(1);
                    // うろちょろしちゃだめじゃ、屁をこいてゲームオーバー
                    yield return StartCoroutine(evleraPrefabController.PlayMakibishiBad(() => bokuGameObject.SetActive(false)));

                    // Game over is shown only after PlayMakibishiBad finishes, and yield break
                    // keeps the clear path below from running.
                    stageSceneController.ShowGameOverDialog();
                    NoTouchColliderManager.Instance.Show(false);

                    yield break;
                }
                // 屁しながら踏まれたボクをクリア
                yield return StartCoroutine(evleraPrefabController.PlayMakibishiDamage());

                bokuBootsGameObject.SetActive(true);
                // The boots boku is activated before its BokuPrefabController is fetched and its
                // success animation awaited.
                yield return StartCoroutine(bokuBootsGameObject.GetComponent<BokuPrefabController>().PlaySuccess());

                // ゲームクリアダイアログ表示
                stageSceneController.ShowGameClearDialog();
                NoTouchColliderManager.Instance.Show(false);
            }
            else
            {
                // BadEnd starts with no pause and is not awaited; the final yield only ends this
                // coroutine a frame later.
                StartCoroutine(BadEnd(evlera, evleraPrefabController));
            }
            yield return null;
        }
    }
}
