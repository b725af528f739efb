/*
 * Runs the ninth stage with three separate outcomes. Tapping the brother shows the scared boku and
 * the angry brother, slides him 400 units left and ends in game over. Tapping Evlera by the
 * laundry advances a three-step counter that hides one laundry object per tap and, on the third,
 * plays Evlera standing up and leaving before game over. Opening the door uses the public
 * IsSuccessFlg and the sprite on boku's standing image to pick the carpet clear route, the clothes
 * bad end, or the shared BadEnd.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using static TweenHelper;

namespace evlera
{
    /// <summary>
    /// ステージの各ゲームオブジェクトをアタッチ
    /// </summary>
    public class Stage09PrefabController : StagePrefabController
    {
        // 兄が登場するイベント時に表示するプレハブ
        [SerializeField]
        private GameObject angryBrotherGameObject;

        // 兄が登場するイベント前のボク
        [SerializeField]
        private GameObject scaredBokuGameObject;

        // 兄の怒りの演出関連
        [SerializeField]
        private Animator angryBrotherAnimator;

        // 共通Prefabの配置位置調整用
        [SerializeField]
        private GameObject evleraWrapGameObject;

        // ボクの服がだめじゃない場合
        [SerializeField]
        private Image bokuStandingImage;

        [Header("田中と洗濯物")]
        // 田中が洗濯物を監視する親
        [SerializeField]
        private Animator tabakaLaundryAnimator;

        [SerializeField]
        private GameObject laundry01GameObject;

        [SerializeField]
        private GameObject laundry02GameObject;

        [SerializeField]
        private GameObject laundry03GameObject;

        [SerializeField]
        private BokuPrefabController bokuPrefabController;

        [SerializeField]
        private GameObject bokuEscapeGameObject;

        // 落下オブジェクトの成否
        [SerializeField]
        private DropController dropController;

        /// <summary>
        /// Public and not set anywhere in this class; it starts false, and the door tap reads it as
        /// it stands at that moment.
        /// </summary>
        public bool IsSuccessFlg = false;

        /// <summary>
        /// The steps run in order, one for each tap on Evlera.
        /// </summary>
        private enum LaundryStep
        {
            Step1,
            Step2,
            Step3
        }

        // どの時点でパンツを洗っているか把握するステップ
        private LaundryStep laundryStep = LaundryStep.Step1;

        /// <summary>
        /// 兄タッチイベント
        /// </summary>
        public void OnClickAngryBrother()
        {
            NoTouchColliderManager.Instance.Show(true);
            scaredBokuGameObject.SetActive(true);
            angryBrotherGameObject.SetActive(true);

            StartCoroutine(ShowAngryBrother());
        }

        /// <summary>
        /// 怒った兄を出現させお尻叩きへ
        /// </summary>
        private IEnumerator ShowAngryBrother()
        {
            // 怒る兄を中心へ移動
            var selfLocalPosition = angryBrotherGameObject.transform.localPosition;
            // The target is 400 units left of the brother's current local position with y and z
            // kept, e.g. x 600 becomes 200; the wait that follows is also one second.
            TweenHelper.MoveTo(
                angryBrotherGameObject,
                new Vector3(selfLocalPosition.x - 400, selfLocalPosition.y, selfLocalPosition.z),
                1f);

            yield return new WaitForSeconds(1);

            // 怒る演出
            angryBrotherAnimator.Play("Angry");

            yield return new WaitForSeconds(2);

            stageSceneController.ShowGameOverDialog();
            NoTouchColliderManager.Instance.Show(false);
        }

        /// <summary>
        /// 田中タッチタッチイベント、パンツのエスカレート
        /// </summary>
        public void OnClickEvleraLaundry()
        {
            // Step3 is never advanced past, so each tap after the third hides the same object
            // again and starts another bad-end coroutine.
            switch (laundryStep)
            {
                case LaundryStep.Step1:
                    laundry01GameObject.SetActive(false);
                    laundryStep = LaundryStep.Step2;
                    break;

                case LaundryStep.Step2:
                    laundry02GameObject.SetActive(false);
                    laundryStep = LaundryStep.Step3;
                    break;

                case LaundryStep.Step3:
                    laundry03GameObject.SetActive(false);
                    StartCoroutine(landryBadEnd());
                    break;
            }
        }

        // 田中が洗おうとしたり、外を見てからベッドルームから出て行くと、ゲームオーバー
        private IEnumerator landryBadEnd()
        {
            NoTouchColliderManager.Instance.Show(true);
            // StandUp gets one second and Away 4.5, so the dialog appears 5.5 seconds after the
            // third tap.
            tabakaLaundryAnimator.Play("StandUp");

            yield return new WaitForSeconds(1);

            tabakaLaundryAnimator.Play("Away");

            yield return new WaitForSeconds(4.5f);

            stageSceneController.ShowGameOverDialog();
            NoTouchColliderManager.Instance.Show(false);
        }

        /// <summary>
        /// ドア開放ボタン押下イベント
        /// </summary>
        public void OnClickDoorOpen()
        {
            NoTouchColliderManager.Instance.Show(true);
            doorCloseGameObject.SetActive(false);
            doorOpenGameObject.SetActive(true);

            // 成功したか確認
            bool isSuccess = IsSuccessFlg;
            // 洗濯を浴びた服を着ているか確認
            bool isClothBad = checkClothBad(isSuccess);

            // Both results are fixed at the tap; the cloth check returns false whenever the flag
            // is true, so success always takes priority.
            StartCoroutine(StageFinish(isSuccess, isClothBad));
        }

        /// <summary>
        /// ボクが洗濯を浴びた状態で扉を開けようとしているか判定
        /// </summary>
        private bool checkClothBad(bool isSuccess)
        {
            // 成功していたらどういう状態でもだめではない
            if (isSuccess)
            {
                return false;
            }

            // ボクの画像がUIMaskの場合はだめではない
            if (bokuStandingImage.sprite.name == "UIMask")
            {
                return false;
            }

            // Any other sprite, with no success, selects the clothes bad end.
            return true;
        }

        /// <summary>
        /// ゲーム終了演出
        /// </summary>
        private IEnumerator StageFinish(bool isSuccess = true, bool isClothBad = false)
        {
            //　田中プレハブ作成
            GameObject evlera = Instantiate(evleraGameObject);

            // 位置調整
            evlera.transform.SetParent(evleraWrapGameObject.transform, false);

            // 田中用プレハブの取得
            EvleraPrefabController evleraPrefabController = evlera.GetComponent<EvleraPrefabController>();

            yield return new WaitForSeconds(1);

            if (isSuccess)
            {
                yield return StartCoroutine(evleraPrefabController.PlayLeave());
                // The serialized boku controller is used directly, and its reveal from the carpet
                // is awaited before the clear dialog.
                yield return StartCoroutine(bokuPrefabController.PlayShowFromCarpet());

                // ゲームクリアのダイアログ表示
                stageSceneController.ShowGameClearDialog();

                NoTouchColliderManager.Instance.Show(false);
            }
            else if (isClothBad)
            {
                // The clothes bad end takes precedence over BadEnd only when isClothBad is true;
                // neither is awaited here.
                StartCoroutine(clothBadEnd(evlera, evleraPrefabController));
            }
            else
            {
                StartCoroutine(BadEnd(evlera, evleraPrefabController));
            }
        }

        /// <summary>
        /// このまま服を着替えて登場してきたら、田中にボコボコにされるゲームオーバー
        /// </summary>
        private IEnumerator clothBadEnd(GameObject evlera, EvleraPrefabController evleraPrefabController)
        {
            // The callback lets the Evlera animation start boku's clothes appearance at a point it
            // chooses, without waiting for it.
            yield return StartCoroutine(
                evleraPrefabController.PlayClothBadEnd(
                    () => StartCoroutine(
                        bokuPrefabController.PlayShowFromCloth())));

            // ボクのプレハブの非表示
            Destroy(badBokuAndEvleraGameObject);
            // The shared bad-end object and this Evlera instance are destroyed only after
            // PlayClothBadEnd has finished, and before the dialog is requested.
            Destroy(evlera);

            stageSceneController.ShowGameOverDialog();
            NoTouchColliderManager.Instance.Show(false);
        }
    }
}
