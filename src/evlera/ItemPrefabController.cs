/*
 * Item icon that can be dragged from the item list onto drop targets. initialize loads the sprite
 * for itemId from Resources and scales tall images down. OnBeginDrag records the start position
 * and parent and stops the icon blocking raycasts, so the target underneath receives OnDrop.
 * OnDrag follows the pointer in the parent's local space, and OnEndDrag snaps the icon back and
 * restores raycast blocking. Setting isDrag to false leaves the icon in place.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace evlera
{
    /// <summary>
    /// アイテムのDrag終了処理を定義
    /// </summary>
    public class ItemPrefabController : BaseMonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
    {
        [SerializeField]
        private Image itemImage;

        public int itemId; //unity側の同期されるだけ
        
        public bool isDrag = true;            

        public Transform parentTransform;

        private RectTransform parentRectTransform;

        // 画像の最初のpsoitionを記入
        private Vector2 initLocalPosition;

        /// <summary>
        /// Heights above this are scaled down to it.
        /// </summary>
        private const int MaxItemHeight = 300;

        public void initialize()
        {
            Sprite sp = Resources.Load<Sprite>("Sprite/ItemImage/item_" + itemId.ToString());
            itemImage.sprite = sp;
            itemImage.SetNativeSize();

            float height = itemImage.GetComponent<RectTransform>().sizeDelta.y;
            float width = itemImage.GetComponent<RectTransform>().sizeDelta.x;

            //アイテムをShowされた子オブジェクトとして生成する為、
            //縦幅が規定の値だったらはみ出て全く見えないので調整する
            if (height > MaxItemHeight)
            {
                // MaxItemHeight is converted to float, so a 400x600 image gets ratio 0.5 and
                // becomes 200x300, keeping its aspect.
                float heightRatio = MaxItemHeight / height;

                itemImage.GetComponent<RectTransform>().sizeDelta = new Vector2(width * heightRatio, height * heightRatio);

                // Item ids 49 through 53 are also moved down by 25 units after scaling.
                if (itemId >= 49 && itemId <= 53)
                {
                    Vector3 posision = itemImage.GetComponent<RectTransform>().localPosition;
                    itemImage.GetComponent<RectTransform>().localPosition = new Vector2(posision.x, posision.y - 25.0f);
                }
            }
        }

        public void OnBeginDrag(PointerEventData pointerEventData)
        {
            // Recorded even when dragging is off.
            initLocalPosition = transform.localPosition;
            
            if (!isDrag)
            {
                return;
            }

            // parentRectTransform is set only here, and OnDrag's coordinate conversion needs it,
            // so OnBeginDrag must run first.
            parentTransform = transform.parent;
            parentRectTransform = transform.parent.GetComponent<RectTransform>();

            //Dropのロジックを実行させるためにブロックしない
            GetComponent<CanvasGroup>().blocksRaycasts = false;

        }

        /// <summary>
        /// Does nothing when isDrag is false; otherwise the pointer position, converted with the
        /// parent rect and Camera.main, replaces localPosition directly.
        /// </summary>
        public void OnDrag(PointerEventData pointerEventData)
        {
            if (!isDrag)
            {
                return;
            }

            //スクロール中のドラッグ位置をそのままオブジェクトの移動に適用
            transform.localPosition = getLocalPosition(pointerEventData.position);
        }

        /// <summary>
        /// When isDrag is false, parentTransform still holds whatever it had before this drag,
        /// because OnBeginDrag returned before updating it.
        /// </summary>
        public void OnEndDrag(PointerEventData pointerEventData)
        {
            //Dropは無事受け取ったので戻す
            transform.SetParent(parentTransform, false);

            if (isDrag)
            {
                //アイテムのドラッグ実装
                transform.localPosition = initLocalPosition;
            }

            // Re-enabled in every case so the icon can be tapped and dragged again.
            GetComponent<CanvasGroup>().blocksRaycasts = true;
        }

        /// <summary>
        /// スクリーン座標をローカル座標に
        /// </summary>
        /// <param name="screenPosition">ドラッグ座標</param>
        /// <returns>ドラッグ座標</returns>
        private Vector2 getLocalPosition(Vector2 screenPosition)
        {
            //変換した座標を格納する変数を定義
            Vector2 localPoint = Vector2.zero;
            //変換を行う。(現在のscroll rectのRecttransform、ドラッグ中座標、メインカメラ、変換座標を格納する変数)
            RectTransformUtility.ScreenPointToLocalPointInRectangle(this.parentRectTransform, screenPosition, Camera.main, out localPoint);
            //戻り値としてローカル座標を返す
            return localPoint;
        }

        private void AddItemGetEvent()
        {
            //処理クラスを探す  UnityEngin.Object が必要
            StageSceneController controller = FindObjectOfType(typeof(StageSceneController)) as StageSceneController;
            if (controller)
            {
                //このスクリプトがアタッチされているゲームオブジェクトのButtonコンポーネントのオブジェクトの値ボタンの配置を削除する
                itemImage.GetComponent<Button>().onClick.RemoveAllListeners();
                itemImage.GetComponent<Button>().onClick.AddListener(() =>
                {
                    //イベントをボタンに追加する
                    controller.GetItemId = itemId;
                    controller.ItemGet();
                    Destroy(this.gameObject);
                });
            }
        }

    }
}
