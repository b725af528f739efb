/*
 * Accepts items dragged onto this target in stage 11. OnDrop reads the ItemPrefabController on the
 * dragged object and ignores the drop unless its itemId is listed in dropItemIds. A listed item is
 * destroyed, and item 55 then starts the stage controller's DropCatFood coroutine. The enter and
 * exit handlers only log.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

namespace evlera
{
    public class Stage11ItemDropController : BaseMonoBehaviour, IDropHandler, IPointerEnterHandler, IPointerExitHandler
    {
        [SerializeField]
        private List<int> dropItemIds;
        [SerializeField]
        private Stage11PrefabController stage11PrefabController;

        public void OnPointerEnter(PointerEventData pointerEventData)
        {
            Debug.Log("OnPointerEnter");
            if (pointerEventData.pointerDrag == null)
            {
                return;
            }
        }

        public void OnPointerExit(PointerEventData pointerEventData)
        {
            Debug.Log("OnPointerExit");
            if (pointerEventData.pointerDrag == null)
            {
                return;
            }
        }

        public void OnDrop(PointerEventData pointerEventData)
        {
            var droppedItem = pointerEventData.pointerDrag.GetComponent<ItemPrefabController>();
            if (droppedItem == null)
            {
                return;
            }

            var existIndex = dropItemIds.IndexOf(droppedItem.itemId);
            if (existIndex == -1)
            {
                return;
            }

            // Destroy takes effect at the end of the frame, so droppedItem.itemId can still be
            // read in the switch below.
            Destroy(droppedItem.gameObject);


            switch (droppedItem.itemId)
            {
                case 55:
                    // The coroutine is started on this component, so it stops if this object is
                    // disabled or destroyed before it ends.
                    StartCoroutine(stage11PrefabController.DropCatFood());
                    break;
            }
        }
    }
}
