/*
 * Handles item pickups and item-driven game overs in a stage. Init must first cache the
 * StageSceneController found by object name; until then OnEnable and OnDisable do nothing. Once it
 * is cached, enabling or disabling the object opens the item dialog for activeGetItemId or
 * disableGetItemId when those are nonzero. The click handlers grant an item, refuse it when the
 * item list is full, or run toGameOver.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using evlera.GameDef;

namespace evlera
{
    /// <summary>
    /// アイテム取得後の挙動制御をするクラス
    /// </summary>
    public class ItemGetController : BaseMonoBehaviour
    {
        [SerializeField]
        private Animator badAnimator;

        // 取得条件なるアイテムId
        [SerializeField]
        private int conditionalItemId;

        /// <summary>
        /// 0 means no dialog on enable; the same holds for disableGetItemId on disable.
        /// </summary>
        [SerializeField]
        private int activeGetItemId;

        [SerializeField]
        private int disableGetItemId;

        [SerializeField]
        private StagePrefabController stagePrefabController;

        /// <summary>
        /// StageSceneControllerをキャッシュしておく
        /// </summary>
        private StageSceneController stageSceneController = null;

        private void OnEnable()
        {
            //初期化前enableが呼ばれてしまった場合
            if (stageSceneController == null)
            {
                return;
            }

            if (activeGetItemId != 0)
            {
                stageSceneController.ItemGetDialog(activeGetItemId);
            }
        }

        private void OnDisable()
        {
            //初期化前disableが呼ばれてしまった場合
            if (stageSceneController == null)
            {
                return;
            }

            if (disableGetItemId != 0)
            {
                stageSceneController.ItemGetDialog(disableGetItemId);
            }
        }

        public override void Init()
        {
            if (stageSceneController == null)
            {
                GameObject stageSceneGameObject = GameObject.Find("StageSceneController");
                if (stageSceneGameObject != null)
                {
                    stageSceneController = stageSceneGameObject.GetComponent<StageSceneController>();
                }
            }
        }

        public void OnClickGetConditionally(int itemId)
        {
            // 0 disables the check, so the item is granted unconditionally.
            if (conditionalItemId == 0)
            {
                stageSceneController.ItemGetDialog(itemId);
                return;
            }

            //何も取得していない状態からの分岐を考えてのフラグ
            //どれか一つでも選ぶとfalseがひっくり返る
            bool hasItem = false;

            // hasItem is set when the item is found, and true skips the game-over path.
            foreach (GameObject itemGameObject in stageSceneController.UserItems)
            {
                // The search compares UserItems with the itemId argument; a nonzero
                // conditionalItemId only switches the check on.
                ItemPrefabController itemPrefabController = itemGameObject.GetComponent<ItemPrefabController>();

                if (itemPrefabController.itemId == itemId)
                {
                    stageSceneController.ItemGetDialog(itemId);
                    hasItem = true;
                    break;
                }
            }

            if (!hasItem)
            {
                StartCoroutine(toGameOver());
            }
        }

        public void OnClickGameOver()
        {
            StartCoroutine(toGameOver());
        }

        //ゲームオーバー共通メソッド
        private IEnumerator toGameOver()
        {
            // With badAnimator set, its Action state plays for one second before the game over
            // dialog opens; without it the dialog opens at once.
            if (badAnimator != null)
            {
                badAnimator.Play("Action");
                yield return new WaitForSeconds(1.0f);
            }

            stageSceneController.ShowGameOverDialog();
        }

        /// <summary>
        /// Counts the item list's children, so with four or more items the pickup is refused and
        /// this object stays active.
        /// </summary>
        public void OnClickItemGetCheckItemMax(int itemId)
        {
            //4件以上ある場合
            if (stageSceneController.ItemList.transform.childCount >= 4)
            {
                stageSceneController.ShowItemFullDialog();
                return;
            }

            stageSceneController.ItemGetDialog(itemId);
            // Deactivating also runs OnDisable, which opens a second item dialog if
            // disableGetItemId is nonzero.
            gameObject.SetActive(false);
        }
    }
}
