/*
 * Accepts items dropped on this target in stage 16. An item whose ItemPrefabController itemId is
 * in dropItemIds is destroyed. Item 58 then starts Stage16PrefabController.OnDropSun, and item 59
 * starts OnDropCloud. The enter and exit handlers only log.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

namespace evlera
{
    public class Stage16ItemDropController : BaseMonoBehaviour, IDropHandler, IPointerEnterHandler, IPointerExitHandler
    {
        [SerializeField]
        private List<int> dropItemIds;
        [SerializeField]
        private Stage16PrefabController stage16PrefabController;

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

            // Destroy takes effect at the end of the frame, so itemId can still be read in the
            // switch.
            Destroy(droppedItem.gameObject);

            // A listed id without a case here is removed with no further effect, while an unlisted
            // id left the item untouched above. Both coroutines run on this component, so they
            // stop if it is disabled.
            switch (droppedItem.itemId)
            {
                case 58:
                    StartCoroutine(stage16PrefabController.OnDropSun());
                    break;
                case 59:
                    StartCoroutine(stage16PrefabController.OnDropCloud());
                    break;
            }
        }
    }
}
