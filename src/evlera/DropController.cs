/*
 * Drop target that reacts when a dragged item icon is released over it. OnDrop turns on the
 * NoTouchColliderManager blocker, finds the item's id in beforeItemIds and hides the dragged
 * object. execOptions then hides the configured objects and either reveals the matching
 * afterItemGameObject at once or sets the animator's Action parameter. In the animated case the
 * blocker stays on until EndAnimationEvent, EndAnimationForEndFlg or BadEnd turns it off. Stage
 * controllers read IsSuccessFlg afterwards to decide the outcome.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using evlera.GameDef;

namespace evlera
{
    /// <summary>
    /// ItemのDrop後の挙動制御をするクラス
    /// </summary>
    public class DropController : BaseMonoBehaviour, IDropHandler, IPointerEnterHandler, IPointerExitHandler
    {
        [SerializeField]
        protected Animator animator = null;

        [SerializeField]
        private bool isOwnObjectHide = false;

        [SerializeField]
        private GameObject HideOwnObject;

        /// <summary>
        /// Accepted item ids; an id's position here is also its index into afterItemGameObject and
        /// the Action value minus one.
        /// </summary>
        [SerializeField]
        protected List<int> beforeItemIds = new List<int>();

        [SerializeField]
        protected List<GameObject> afterItemGameObject = new List<GameObject>();

        /// <summary>
        /// The dragged object, kept inactive until itemShow destroys it.
        /// </summary>
        protected GameObject tmpPointerDragData = null;

        // 死亡までの猶予がある場合
        public bool IsSuccessFlg = false;

        /// <summary>
        /// When true, execOptions sets IsSuccessFlg as soon as an accepted item is dropped.
        /// </summary>
        [SerializeField]
        private bool dropEndSuccessed = false;

        [SerializeField]
        private GameObject stagePrefabForBadEnd = null;

        /// <summary>
        /// When true, itemShow leaves the dragged object alive (still inactive) instead of
        /// destroying it.
        /// </summary>
        [SerializeField]
        private bool isLevedUseItem = false;

        public void OnPointerEnter(PointerEventData pointerEventData)
        {
            Debug.Log("OnPointerEnter");

            if (pointerEventData.pointerDrag == null)
            {
                //スクロール中のDrag
                return;
            }
        }

        public void OnPointerExit(PointerEventData pointerEventData)
        {
            Debug.Log("OnPointerExit");

            if (pointerEventData.pointerDrag == null)
            {
                //スクロール中のDrag
                return;
            }
        }

        public void OnDrop(PointerEventData pointerEventData)
        {
            Debug.Log("OnDrop");
            MonoSingleton<NoTouchColliderManager>.Instance.Show(true);

            //マウスやスワイプで移動させているオブジェクト
            ItemPrefabController itemPrefabController = pointerEventData.pointerDrag.GetComponent<ItemPrefabController>();
            // Each early return turns the blocker back off, since nothing else will.
            if (itemPrefabController == null)
            {
                MonoSingleton<NoTouchColliderManager>.Instance.Show(false);
                return;
            }

            //アイテムのIDからアニメーター呼び出し
            int index = beforeItemIds.IndexOf(itemPrefabController.itemId);
            // Example: beforeItemIds [12, 30] and a dropped item 30 give index 1; an id not in the
            // list gives -1 and the drop is ignored.
            if (index == -1)
            {
                MonoSingleton<NoTouchColliderManager>.Instance.Show(false);
                return;
            }

            //スクロール中のDropオブジェクトを非表示
            pointerEventData.pointerDrag.SetActive(false);

            //スクロール中のDropオブジェクトの情報を保持
            tmpPointerDragData = pointerEventData.pointerDrag;

            //アイテムを移動する
            StartCoroutine(execOptions(index));
        }

        // ドロップされたらアイテムと入れ替える
        private IEnumerator execOptions(int itemIndex)
        {
            if (stagePrefabForBadEnd != null)
            {
                //アニメーションの間にBadEndを表示する場合
                showBadEndDialog(itemIndex);
            }

            if (isOwnObjectHide)
            {
                gameObject.SetActive(false);
            }

            //階段をたたむとか、使われたら別のオブジェクトを消したい
            if (HideOwnObject)
            {
                HideOwnObject.SetActive(false);
            }

            //死亡猶予で終了
            if (dropEndSuccessed)
            {
                IsSuccessFlg = true;
            }

            // Without an animator the swap happens immediately and itemShow lifts the blocker.
            if (animator == null)
            {
                itemShow(itemIndex);
                yield break;
            }

            // Action is the list index plus one (index 1 gives 2), so 0 stays free as the idle
            // value that EndAnimationEvent restores.
            animator.SetInteger("Action", (itemIndex + 1));
        }

        // アニメーション終了後に実行
        public IEnumerator EndAnimationEvent(int index)
        {
            itemShow(index);

            animator.SetInteger("Action", 0);

            MonoSingleton<NoTouchColliderManager>.Instance.Show(false);
            yield break;
        }

        public IEnumerator EndAnimationForEndFlg()
        {
            IsSuccessFlg = true;

            MonoSingleton<NoTouchColliderManager>.Instance.Show(false);
            yield break;
        }

        /// <summary>
        /// Requires stagePrefabForBadEnd to carry a StagePrefabController; shows its game over and
        /// lifts the blocker.
        /// </summary>
        public void BadEnd()
        {
            StagePrefabController stagePrefabController = stagePrefabForBadEnd.GetComponent<StagePrefabController>();
            stagePrefabController.ShowGameOver();

            MonoSingleton<NoTouchColliderManager>.Instance.Show(false);
        }

        private void itemShow(int index)
        {
            MonoSingleton<NoTouchColliderManager>.Instance.Show(false);
            
            // With no after-objects the dragged object stays deactivated and is not destroyed.
            if (afterItemGameObject.Count == 0)
            {
                return;
            }

            afterItemGameObject[index].SetActive(true);

            if (!isLevedUseItem && tmpPointerDragData != null)
            {
                Destroy(tmpPointerDragData);
            }
        }

        /// <summary>
        /// Sets the same Action value that execOptions sets again afterwards when an animator is
        /// present.
        /// </summary>
        private void showBadEndDialog(int itemIndex)
        {
            if (animator != null)
            {
                animator.SetInteger("Action", (itemIndex + 1));
            }
        }
    }
}
