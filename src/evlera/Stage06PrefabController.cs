/*
 * Runs the sixth stage: the sliding right window, the magician shown on it, and the door ending.
 * The first tap on the right window slides it 250 units left and checks the held items; a CD
 * cassette starts the magic-circle and hanging-boku animations and makes the window image
 * tappable, otherwise boku squats and the game-over dialog follows. Tapping the magician hides
 * those effects and passes the item id on to OnClickItem. Opening the door reads the drop
 * controller's flag and plays either the squat-and-magic clear sequence or the shared BadEnd on a
 * new Evlera instance.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace evlera
{
    /// <summary>
    /// ステージの各ゲームオブジェクトをアタッチ
    /// </summary>
    public class Stage06PrefabController : StagePrefabController
    {
        // 落下オブジェクトの成否
        [SerializeField]
        private DropController dropController;

        [SerializeField]
        private GameObject rightWindowGameObject;

        [SerializeField]
        private Animator magicEffectLeftRoomAnimator;

        [SerializeField]
        private GameObject windowMagicion;

        [SerializeField]
        private GameObject magicEffectCenterRoomGameObject;

        [SerializeField]
        private GameObject bokuSquat;

        [SerializeField]
        private Animator bokuPendant;

        [SerializeField]
        private WindowController windowController;

        // 共通Prefabの配置位置調整用
        [SerializeField]
        private GameObject evleraWrapGameObject;

        [SerializeField]
        private Image windowImage;

        /// <summary>
        /// タオルアイテムかCDカセットアイテムを入手してない状態での扉開放
        /// </summary>
        public void OnClickDoorButtonForMagician()
        {
            // The window-route objects are hidden before the ending so only the door sequence
            // remains on screen.
            NoTouchColliderManager.Instance.Show(true);
            // 魔法陣エフェクトを非表示
            magicEffectLeftRoomAnimator.gameObject.SetActive(false);

            // 魔術師の画像を非表示
            windowMagicion.SetActive(false);

            // 吊り下がるボクの非表示
            bokuPendant.gameObject.SetActive(false);

            // 扉の開閉
            bool isSuccess = dropController.IsSuccessFlg;
            Debug.Log(isSuccess);
            doorCloseGameObject.SetActive(false);
            doorOpenGameObject.SetActive(true);

            // The flag is read once at the tap, so the ending is fixed from here on.
            StartCoroutine(StageFinish(isSuccess));
        }

        private IEnumerator StageFinish(bool isSuccess)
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
                // ボク有効化
                bokuGameObject.SetActive(true);
                // ボクプレハブ取得
                BokuPrefabController bokuPrefabController = bokuGameObject.GetComponent<BokuPrefabController>();

                yield return StartCoroutine(evleraPrefabController.PlayLooking());

                // 田中を屈める
                Vector3 localPosition = evlera.transform.localPosition;
                // The target is 200 units below the current local position, e.g. y 50 becomes
                // -150, with z forced to 0.
                TweenHelper.MoveTo(
                    evlera,
                    new Vector3(localPosition.x, localPosition.y - 200f, 0),
                    0.8f);

                // The squat is started without yielding so it plays alongside the downward move;
                // the 0.5 and 0.8 second waits that follow time the center magic effect against
                // it.
                StartCoroutine(evleraPrefabController.PlaySquat());

                yield return new WaitForSeconds(0.5f);

                // 魔法陣エフェクト
                magicEffectCenterRoomGameObject.SetActive(true);
                yield return new WaitForSeconds(0.8f);

                // Boku's success animation is awaited before the clear dialog, and the center
                // magic effect is hidden only after the dialog is requested.
                yield return StartCoroutine(bokuPrefabController.PlaySuccess());

                bokuGameObject.SetActive(false);

                // ゲームクリアダイアログ表示
                stageSceneController.ShowGameClearDialog();

                // 魔法陣エフェクト削除
                magicEffectCenterRoomGameObject.SetActive(false);

                NoTouchColliderManager.Instance.Show(false);
            }
            else
            {
                StartCoroutine(BadEnd(evlera, evleraPrefabController));
            }
            yield return null;
        }

        /// <summary>
        /// 魔法陣のウィンドウタッチイベント
        /// </summary>
        public void OnClickRightWindow()
        {
            StartCoroutine(OpenWindow());
        }

        // フラグ用
        private bool isOneClickWindow = false;

        /// <summary>
        /// Runs only once: after the first call sets the flag, later taps leave at once. The slide
        /// target is 250 units left of the window's current local position, e.g. x 300 becomes 50.
        /// </summary>
        public IEnumerator OpenWindow()
        {
            if (isOneClickWindow)
            {
                yield break;
            }

            NoTouchColliderManager.Instance.Show(true);
            // 窓全体を左にスライド
            TweenHelper.MoveTo(
                windowController.gameObject,
                new Vector3(windowController.transform.localPosition.x - 250, windowController.transform.localPosition.y, 0),
                0.8f);

            // The flag is set in the same frame as the check with no yield in between, so two taps
            // cannot both get past it.
            isOneClickWindow = true;
            StartCoroutine(showWindowMagician());
        }

        // スライド後に出る魔法のアニメーションを再生
        private IEnumerator showWindowMagician()
        {
            // The coroutine leaves as soon as one CD cassette is found; the squat and game-over
            // steps below run only when no held item is a CD cassette.
            foreach (GameObject userItem in stageSceneController.UserItems)
            {
                ItemPrefabController itemPrefabController = userItem.GetComponent<ItemPrefabController>();

                // CDカセット所持なら魔法陣のアニメーション再生
                if (itemPrefabController.itemId == EvleraItemId.CD_Cassette)
                {
                    magicEffectLeftRoomAnimator.gameObject.SetActive(true);
                    magicEffectLeftRoomAnimator.Play("MagicEffectRight");

                    bokuPendant.gameObject.SetActive(true);
                    bokuPendant.Play("BokuPendant");

                    // ウィンドウタッチ可能にする
                    windowImage.raycastTarget = true;

                    // Turning raycastTarget on lets the window image receive taps from here on;
                    // the input block lifts one second later.
                    yield return new WaitForSeconds(1);

                    NoTouchColliderManager.Instance.Show(false);
                    yield break;
                }
            }

            // かがむ
            bokuSquat.SetActive(true);
            yield return new WaitForSeconds(0.5f);

            // CDカセットを所持してない場合はゲームオーバーモーション
            magicEffectLeftRoomAnimator.gameObject.SetActive(true);
            magicEffectLeftRoomAnimator.Play("MagicEffectRight");

            yield return new WaitForSeconds(2);

            stageSceneController.ShowGameOverDialog();
            // The left-room effect is hidden right after the game-over dialog is requested.
            magicEffectLeftRoomAnimator.gameObject.SetActive(false);

            NoTouchColliderManager.Instance.Show(false);

            yield return null;
        }

        /// <summary>
        /// 魔術師を見たタッチイベント JSONのonTouch定義でインスペクタから割り当て
        /// </summary>
        /// <param name="itemId"></param>
        public void OnClickWindowMagician(int itemId)
        {
            // Undoes what the CD-cassette branch showed, the magic circle, the magician and the
            // hanging boku, before the item id goes on to the inherited OnClickItem.
            magicEffectLeftRoomAnimator.gameObject.SetActive(false);

            // 魔術師の画像を非表示
            windowMagicion.SetActive(false);

            // 吊り下がるボクの非表示
            bokuPendant.gameObject.SetActive(false);

            OnClickItem(itemId);
        }
    }
}
