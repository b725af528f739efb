/*
 * Handles a drop on the Cinderella target. An item is accepted only if it carries an
 * ItemPrefabController whose itemId is in beforeItemIds. Accepted drops go through the
 * DropController handling and then start the stage 8 follow-up animation; rejected ones only
 * release the no-touch overlay.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace evlera
{
    public class DropStage08CinderellaController : DropController, IDropHandler
    {
        [SerializeField]
        private Stage08PrefabController stage08PrefabController;

        public void OnDrop(PointerEventData pointerEventData)
        {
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
            base.OnDrop(pointerEventData);

            StartCoroutine(stage08PrefabController.afterCinderellaAnimation());
        }
    }
}
