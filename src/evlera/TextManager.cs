/*
 * Fills a UI Text with localized content on Init. A serialized enum value picks one
 * LocalizeTextConsts key, LocalizeManager looks it up in the saved language, and the result
 * replaces the Text's contents. Without a Text component, Init logs a message and stops with
 * nothing changed.
 */
using com.norriria.gameworks;
using evlera.GameDef;
using UnityEngine;
using UnityEngine.UI;

namespace evlera
{
    public class TextManager : BaseMonoBehaviour
    {
        /// <summary>
        /// Set in the Inspector. Each enum member maps to the LocalizeTextConsts field of the same
        /// name in the switch below.
        /// </summary>
        [SerializeField]
        //  ローカライズテキスト
        LocalizeTextEnums localizeTextEnum;

        /// <summary>
        /// Relies on the language that LocalizeManager.SetLanguage has saved, since the lookup
        /// reads that stored value and not the languageType field.
        /// </summary>
        public override void Init()
        {
            //  UnityのコンポーネントからTextを取得
            if (gameObject.GetComponent<Text>() == null)
            {
                Debug.Log("テキストがアタッチされていません");
                return;
            }
            
            //  指定したC#TextをUnityのテキストに置き換える
            ChangeForLocalize();

        }

        //  指定したC#TextをUnityのテキストに置き換える
        void ChangeForLocalize()
        {
            //  テキストを入れる
            string localizedText = string.Empty;

            //  指定したテキストを取得
            switch (localizeTextEnum)
            {
                // Values with no case below leave localizedText empty and blank the Text, so each new
                // enum value needs a case here.
                default:
                    break;
                case LocalizeTextEnums.startText:
                    // A key missing from the dictionary comes back unchanged, so the Text would
                    // show START_TEXT. The first lookup through any case also loads all four
                    // dictionaries.
                    localizedText = LocalizeManager.Instance.GetLocalizedText(LocalizeTextConsts.startText);                   //  スタートテキスト
                    break;
                case LocalizeTextEnums.commonItemGetText:
                    localizedText = LocalizeManager.Instance.GetLocalizedText(LocalizeTextConsts.commonItemGetText);            //  アイテム取得テキスト
                    break;
                case LocalizeTextEnums.commonPrivacyPoricyText:
                    localizedText = LocalizeManager.Instance.GetLocalizedText(LocalizeTextConsts.commonPrivacyPoricyText);    //  プライバーシーポリシー
                    break;
                case LocalizeTextEnums.nextworkErrorText:
                    localizedText = LocalizeManager.Instance.GetLocalizedText(LocalizeTextConsts.nextworkErrorText);           //  ネットワークエラーテキスト
                    break;
                case LocalizeTextEnums.commonItemFullText:
                    localizedText = LocalizeManager.Instance.GetLocalizedText(LocalizeTextConsts.commonItemFullText);          //  アイテム一杯テキスト
                    break;
                case LocalizeTextEnums.commonItemLockText:
                    localizedText = LocalizeManager.Instance.GetLocalizedText(LocalizeTextConsts.commonItemLockText);          //  アイテムロックテキスト
                    break;
                case LocalizeTextEnums.commonRecommendText:
                    localizedText = LocalizeManager.Instance.GetLocalizedText(LocalizeTextConsts.commonRecommendText);         //  おすすめテキスト
                    break;
                case LocalizeTextEnums.commonRecipitLockText:
                    localizedText = LocalizeManager.Instance.GetLocalizedText(LocalizeTextConsts.commonRecipitLockText);         //  レシピでアイテムロックテキスト
                    break;
                case LocalizeTextEnums.adwErrorText:
                    localizedText = LocalizeManager.Instance.GetLocalizedText(LocalizeTextConsts.adwErrorText);               //  ＡｄＷｏｒｋｓ用エラーテキスト
                    break;

            }

            //  テキストを変更する
            gameObject.GetComponent<Text>().text = localizedText;
        }
    }
}
