/*
 * Handles drops on one picture in stage 12. Accepted items first go through the DropController
 * handling. The item matching this picture's successItemId records that id in the list shared
 * through Stage12PrefabController and may reveal the wrench. Any other accepted item sets off the
 * crow attack, which ends in game over.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

namespace evlera
{
    public class DropStage12PictureController : DropController, IDropHandler
    {
        [SerializeField]
        private Stage12PrefabController stage12PrefabController;

        // 成功したid
        [SerializeField]
        private int successItemId;

        [SerializeField]
        private Animator crowAnimator;

        [SerializeField]
        private GameObject perchCrowGameObject;

        [SerializeField]
        private GameObject bokuSquatGameObject;

        [SerializeField]
        private GameObject colliderGameObject;
        
        [SerializeField]
        private GameObject wrenchGameObject;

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
            
            // Each picture records its own id at most once, so the shared count reaches 5 only
            // when five distinct success ids have been dropped. For example, dropping the same
            // correct item twice leaves the count unchanged.
            if (itemPrefabController.itemId == successItemId)
            {
                colliderGameObject.SetActive(true);
                if(!stage12PrefabController.SuccessItemIds.Contains(successItemId) ){
                    stage12PrefabController.SuccessItemIds.Add(successItemId);
                }
                // The check is for exactly 5, so the wrench appears on the drop that brings in the
                // fifth id.
                if(stage12PrefabController.SuccessItemIds.Count == 5 )
                {
                    wrenchGameObject.SetActive(true);
                }
                NoTouchColliderManager.Instance.Show(false);
                return;
            }
            StartCoroutine(showAnimation());
        }

        private IEnumerator showAnimation() {
            // Blocks touch for the 2 second attack, then shows game over and stops audio before
            // releasing it.
            NoTouchColliderManager.Instance.Show(true);
            perchCrowGameObject.SetActive(false);
            bokuSquatGameObject.SetActive(true);
            crowAnimator.Play("Attack");
            yield return new WaitForSeconds(2f);
            stage12PrefabController.ShowGameOver();
            AudioManager.Instance.Stop();
            crowAnimator.gameObject.SetActive(false);
            NoTouchColliderManager.Instance.Show(false);
        }
    }
}
