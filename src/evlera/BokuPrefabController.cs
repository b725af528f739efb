/*
 * Drives the Boku character's movement and hide animations as coroutines that callers yield on.
 * Each one starts a tween or an Animator state, then waits a fixed time before it returns.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

namespace evlera
{
    /// <summary>
    /// ボク処理
    /// </summary>
    public class BokuPrefabController : BaseMonoBehaviour
    {
        [SerializeField]
        private Animator BokuHideAnimator;

        public IEnumerator PlaySuccess()
        {
            Vector3 selfLocalPosition = this.transform.localPosition;
            // Targets a point 1200 units to the right in local space, e.g. from (100, 50, 0) to
            // (1300, 50, 0). The 2 second wait below does not track the tween itself.
            TweenHelper.MoveTo(gameObject, new Vector3(selfLocalPosition.x + 1200, selfLocalPosition.y, selfLocalPosition.z), 3);
            yield return new WaitForSeconds(2f);
        }

         public IEnumerator PlayShowFromCloth()
        {
            // ShowFromCloth
            BokuHideAnimator.Play("Show");
            yield return new WaitForSeconds(0.8f);
        }

        public IEnumerator PlayShowFromCarpet()
        {
            // FromCarpet
            BokuHideAnimator.Play("CarpetShow");
            yield return new WaitForSeconds(2f);
        }

        public IEnumerator PlayFenchAway()
        {
            // FenceAway
            BokuHideAnimator.Play("FenceAway");
            yield return new WaitForSeconds(3f);
        }
    }
}
