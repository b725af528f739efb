/*
 * Handles drops on the tree in stage 13 through a fixed sequence: the first accepted item plays
 * Tree and then shows the bat, and the second plays Evlera. Every accepted item is destroyed, and
 * rejected items leave the counter as it is.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace evlera
{
    public class DropStage13TreeController : DropController, IDropHandler
    {
        [SerializeField]
        private GameObject batGameObject;

        /// <summary>
        /// Counts accepted drops: the first plays the tree, the second the Evlera clip, later ones
        /// do nothing.
        /// </summary>
        private int showAnimationNum = 1;

        public void OnDrop(PointerEventData pointerEventData)
        {
            // The overlay goes up before any check, so every early return below must take it down
            // again.
            NoTouchColliderManager.Instance.Show(true);
            Debug.Log("OnDrop");
            // 肉じゃなかったら何もしない
            ItemPrefabController itemPrefabController = pointerEventData.pointerDrag.GetComponent<ItemPrefabController>();
            if (itemPrefabController == null)
            {
                NoTouchColliderManager.Instance.Show(false);
                return;
            }
            int index = beforeItemIds.IndexOf(itemPrefabController.itemId);
            // 批判する配列の中にない場合何もしない
            if (index == -1)
            {
                NoTouchColliderManager.Instance.Show(false);
                return;
            }
            tmpPointerDragData = pointerEventData.pointerDrag;

            Destroy(tmpPointerDragData);

            if (showAnimationNum == 1)
            {
                StartCoroutine(PlayTree());
            } 
            else if (showAnimationNum == 2)
            {
                animator.Play("Evlera");
            }
            else
            {
                NoTouchColliderManager.Instance.Show(false);
            }

            // Only accepted drops reach this line, and it runs for the third and later ones too,
            // so the value can grow past 3.
            showAnimationNum++;
        }

        private IEnumerator PlayTree()
        {
            animator.Play("Tree");
            // The bat appears only after the 2 second Tree wait, and touch is released at the same
            // moment.
            yield return new WaitForSeconds(2f);
            batGameObject.SetActive(true);
            NoTouchColliderManager.Instance.Show(false);
        }
    }
}
