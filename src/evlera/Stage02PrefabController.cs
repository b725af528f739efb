/*
 * Ends stage 2 when the door is tapped, choosing the outcome from the DropController's
 * IsSuccessFlg. On success the fall objects appear, the fall and success animations run in turn,
 * and the clear dialog opens. Otherwise an evlera instance is placed in evleraWrapGameObject and
 * BadEnd is started after one second. Tapping the window evlera plays Lookin and opens the game
 * over dialog two seconds later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace evlera
{
    public class Stage02PrefabController : StagePrefabController
    {
        [SerializeField]
        private DropController dropController;

        [SerializeField]
        private GameObject evleraFallGameObject;

        [SerializeField]
        private GameObject fallUnderGameObject;

        /// <summary>
        /// 窓のたなか
        /// </summary>
        [SerializeField]
        private Animator evleraLookinAnimator;

        [SerializeField]
        private GameObject evleraWrapGameObject;

        /// <summary>
        /// ドアをクリックしたら実行
        /// </summary>
        public void OnClickDoorButtonForDig()
        {
            //ボタンを押せない
            MonoSingleton<NoTouchColliderManager>.Instance.Show(true);

            // Read once at tap time; the DropController sets this flag when its drop counts as a
            // success.
            bool isSuccess = dropController.IsSuccessFlg;

            //ドアを開ける
            doorCloseGameObject.SetActive(false);
            doorOpenGameObject.SetActive(true);

            StartCoroutine(StageFinish(isSuccess));
        }

        private IEnumerator StageFinish(bool isSuccess)
        {
            if (isSuccess)
            {
                evleraFallGameObject.SetActive(true);
                fallUnderGameObject.SetActive(true);

                EvleraPrefabController evleraPrefabController = evleraFallGameObject.GetComponent<EvleraPrefabController>();

                yield return new WaitForSeconds(1.0f);

                bokuGameObject.SetActive(true);
                BokuPrefabController bokuPrefabController = bokuGameObject.GetComponent<BokuPrefabController>();

                // The fall finishes before the success animation starts.
                yield return StartCoroutine(evleraPrefabController.PlayFall());

                yield return StartCoroutine(bokuPrefabController.PlaySuccess());

                bokuGameObject.SetActive(false);

                stageSceneController.ShowGameClearDialog();

                // On success the blocker is lifted only after the clear dialog opens; the failure
                // branch does not lift it here.
                MonoSingleton<NoTouchColliderManager>.Instance.Show(false);

            }
            else
            {
                //Failの時は飛ばす
                GameObject evlera = Instantiate(evleraGameObject);
                evlera.transform.SetParent(evleraWrapGameObject.transform, false);
                EvleraPrefabController evleraPrefabController = evlera.GetComponent<EvleraPrefabController>();

                // BadEnd is started without waiting for it, so StageFinish ends right after.
                yield return new WaitForSeconds(1.0f);

                //失敗したら窓開けがまず動く
                StartCoroutine(BadEnd(evleraGameObject, evleraPrefabController));
            }

            yield return null;
        }

        public void OnClickWindowEvlera()
        {
            //ボタンを押せない
            MonoSingleton<NoTouchColliderManager>.Instance.Show(true);

            evleraLookinAnimator.Play("Lookin");
            StartCoroutine(AnimatorPlayEvleraLookin());
        }

        //アニメーションの後に判定
        private IEnumerator AnimatorPlayEvleraLookin()
        {
            // The two-second wait is the only link to the Lookin animation; the blocker stays on
            // until the dialog is shown.
            yield return new WaitForSeconds(2.0f);
            stageSceneController.ShowGameOverDialog();

            MonoSingleton<NoTouchColliderManager>.Instance.Show(false);
        }
    }
}
