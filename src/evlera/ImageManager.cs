/*
 * Swaps a UI Image's sprite for the version in the saved language. Init takes the sprite already
 * assigned. ChangeForLocalize then builds a Resources path from the language's folder and that
 * sprite's name, loads it, assigns it and adjusts the RectTransform size. A missing sprite or a
 * failed load logs a message and leaves the image unchanged.
 */
using com.norriria.gameworks;
using evlera.GameDef;
using UnityEngine;
using UnityEngine.UI;

namespace evlera
{

    public class ImageManager : BaseMonoBehaviour
    {
        Sprite imageSprite;                                   //  画像Sprite

        /// <summary>
        /// {0} takes a LocalizePathConsts folder and {1} the sprite name. English with a sprite
        /// named title gives Sprite/Localize/En/title.
        /// </summary>
        string localizeResourcesPath = "Sprite/Localize/{0}/{1}"; //  ローカライズの画像Path

        public override void Init()
        {
            //  UnityのコンポーネントからSpriteを取得
            imageSprite = gameObject.GetComponent<Image>().sprite;
            //  画像がアタッチされているか確認
            if (!imageSprite)
            {
                Debug.Log("画像がアタッチされていません");
                return;
            }
            //  画像をローカライズに合わせて変更
            ChangeForLocalize();
        }

        //  画像をローカライズに合わせて変更
        void ChangeForLocalize()
        {
            //  ローカライズされている言語を取得
            string language = LocalizeManager.Instance.GetLanguage();

            //  画像の名前を取得
            string imageName = imageSprite.name;

            //  ローカライズする際の画像を読み込むIDのpath
            string spritePath = localizeResourcesPath;
            // Pairs the two arrays by index. If the saved language matches none of them,
            // spritePath keeps its braces, the load finds nothing and the method returns at the
            // error log.
            for (int i = 0; i < LocalizeTypeConsts.Consts.Length; i++)
            {
                if (LocalizeTypeConsts.Consts[i] == language)
                {
                    spritePath = string.Format(spritePath, LocalizePathConsts.Consts[i], imageName);
                }

            }

            //  ローカライズされた画像を読み込む
            var sprite = Resources.Load<Sprite>(spritePath);

            //  画像が読み込めたか確認
            if (!sprite)
            {
                Debug.Log("画像ロードエラー");
                return;
            }

            //  画像を変更する
            gameObject.GetComponent<Image>().sprite = sprite;

            //  RectTransformのanchoredPositionが（０，０）か判定
            bool isAnchor = gameObject.GetComponent<RectTransform>().anchoredPosition != new Vector2(0f, 0f);
            //  anchoredPositionが（０，０）でない場合は画像をリサイズ
            if (isAnchor)
            {
                //  画像をリサイズする
                gameObject.GetComponent<Image>().SetNativeSize();
            }

            //  Y軸
            float y = gameObject.GetComponent<RectTransform>().sizeDelta.y;

            //  X軸
            float x = gameObject.GetComponent<RectTransform>().sizeDelta.x;

            // Runs after any SetNativeSize and caps the size only when both sides are larger.
            // 750x1334 becomes 640x1136, while 700x1000 stays as it is.
            if (y > 1136f && x > 640f)
            {
                //  画像サイズを端末画面のサイズに合わせて変更する
                gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(640f, 1136f);
                return;
            }

        }

    }
}
