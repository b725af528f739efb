/*
 * Handles drops on the brother in stage 13, using the same acceptance check as the other drop
 * targets. Item 5 swaps this object for brotherOrange, and item 68 plays the Angry state and then
 * shows game over. The dropped item is destroyed in every accepted case. This handler does not
 * call base.OnDrop.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

namespace evlera
{
    public class DropStage13BrotherController : DropController, IDropHandler
    {
        [SerializeField]
        private StagePrefabController stagePrefabController;

        [SerializeField]
        private GameObject brotherOrange;

        [SerializeField]
        private GameObject moneyAngry;

        public void OnDrop(PointerEventData pointerEventData)
        {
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

            switch (itemPrefabController.itemId)
            {
                case 5:
                    brotherOrange.SetActive(true);
                    // This branch starts no coroutine, which matters because StartCoroutine cannot
                    // run on an inactive GameObject.
                    gameObject.SetActive(false);
                    moneyAngry.SetActive(false);
                    NoTouchColliderManager.Instance.Show(false);
                    break;
                
                // MoneyOrange
                case 68:
                    StartCoroutine(playAngry());
                    break;
            }
            // Runs for any id that passed the beforeItemIds check, including ids that match
            // neither case.
            Destroy(itemPrefabController.gameObject);
        }

        private IEnumerator playAngry()
        {
            NoTouchColliderManager.Instance.Show(true);
            gameObject.GetComponent<Animator>().Play("Angry");
            yield return new WaitForSeconds(1.5f);
            stagePrefabController.ShowGameOver();
            NoTouchColliderManager.Instance.Show(false);
        }
    }
}
