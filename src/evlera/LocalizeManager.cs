/*
 * Supplies localized strings. SetLanguage settles the language from the saved Localize value, or
 * else from the device language, and saves it through DataManager. GetLanguage reads that saved
 * value back, so lookups follow the stored setting rather than the languageType field.
 * GetLocalizedText loads four JSON dictionaries from Resources on its first call and picks one by
 * language name. It falls back to the id and turns literal backslash-n sequences into line breaks.
 */
using com.norriria.gameworks;
using System.Collections.Generic;
using UnityEngine;

namespace evlera
{
    public class LocalizeManager : MonoSingleton<LocalizeManager>
    {
        /// <summary>
        /// Static, and replaced wholesale by the first LoadTextDictionary call. The empty initial
        /// dictionaries matter only before that call.
        /// </summary>
        static Dictionary<string, string> jpDict = new Dictionary<string, string>();    //  辞書（JA）
        static Dictionary<string, string> enDict = new Dictionary<string, string>();    //  辞書（EN）
        static Dictionary<string, string> cnDict = new Dictionary<string, string>();    //  辞書（CN）
        static Dictionary<string, string> twDict = new Dictionary<string, string>();    //  辞書（TW）

        /// <summary>
        /// Kept per instance while the dictionaries are static, so a new instance reloads all four
        /// files on its first lookup.
        /// </summary>
        private bool IsInitialized = false;                                             //  初期化済みか

        //  ローカライズの種類
        public string languageType;

        /// <summary>
        /// 言語設定
        /// </summary>
        public void SetLanguage()
        {
            //　言語設定が保存されているか調べる
            string stringLanguage = MonoSingleton<DataManager>.Instance.GetData<string>("Localize");
            // Null or empty means no choice has been saved yet, as on first launch.
            if (string.IsNullOrEmpty(stringLanguage))
            {
                //  初回起動時の場合は端末設定の言語を取得
                var language = GetSystemLanguage();
                languageType = language;

                //  保存されたデータに言語情報を保存する
                MonoSingleton<DataManager>.Instance.SaveData("Localize", languageType);
            }
            else
            {
                //  保存データに保存されていたら、現在の言語を保存データの言語に変更
                languageType = stringLanguage;
            }
            //  言語設定を表示
            Debug.Log("言語 : " + languageType);
        }

        //  言語を取得
        public string GetLanguage()
        {
            // Returns the stored value, not languageType, so SetLanguage must have saved a
            // language for lookups to match a dictionary.
            return MonoSingleton<DataManager>.Instance.GetData<string>("Localize");
        }

        /// <summary>
        /// 指定した言語のローカライズテキストの取得
        /// </summary>
        /// <param name="id">ローカライズリストのキー</param>
        /// <param name="language">言語設定</param>
        /// <returns>ローカライズされた文字列（見つからない場合はID）</returns>
        public string GetLocalizedText(string id, string language)
        {
            //  言語設定を読み込む
            LoadTextDictionary();

            // Default result. An unknown language, or a key missing from that language's
            // dictionary, returns the id unchanged, for example START_TEXT.
            string returnText = id;
            if (language.Equals("Japanese") && jpDict.ContainsKey(id))
            {
                returnText = jpDict[id];
            }
            else if (language.Equals("English") && enDict.ContainsKey(id))
            {
                returnText = enDict[id];
            }
            else if (language.Equals("SChinese") && cnDict.ContainsKey(id))
            {
                returnText = cnDict[id];
            }
            else if (language.Equals("TChinese") && twDict.ContainsKey(id))
            {
                returnText = twDict[id];
            }
            // Dictionary text stores the two characters backslash and n. They become a real
            // newline, so A\nB in the file shows on two lines.
            returnText = returnText.Replace("\\n", "\n");
            return returnText;    //  ローカライズテキストを返却
        }

        /// <summary>
        /// ローカライズテキストの取得
        /// </summary>
        /// <param name="id">ローカライズリストのキー</param>
        public string GetLocalizedText(string id)
        {
            //  現在の言語を取得
            string currentLanguage = GetLanguage();
            //  string処理クラスにIDと現在の言語を送る
            return GetLocalizedText(id, currentLanguage);
        }

        /// <summary>
        ///  言語テキストを読込
        /// </summary>
        void LoadTextDictionary()
        {
            //  Resourcesに保存された辞書を読み込む
            if (false == IsInitialized)
            {
                // Set before the loads run, so later calls never load again, even if one of the
                // loads fails.
                IsInitialized = true;

                //  辞書ファイルを読み込む
                jpDict = Resources.Load<TextAsset>("ScriptableObjects/loc_Ja").text.JsonDeserialize<Dictionary<string, string>>();
                enDict = Resources.Load<TextAsset>("ScriptableObjects/loc_En").text.JsonDeserialize<Dictionary<string, string>>();
                cnDict = Resources.Load<TextAsset>("ScriptableObjects/loc_ZhCN").text.JsonDeserialize<Dictionary<string, string>>();
                twDict = Resources.Load<TextAsset>("ScriptableObjects/loc_ZhTW").text.JsonDeserialize<Dictionary<string, string>>();
            }
        }

        //  端末の言語設定を取得
        static string GetSystemLanguage()
        {
            // Only the Chinese variants are told apart. Every other device language, Japanese and
            // English included, falls to SChinese, so this method never yields Japanese or
            // English.
            string language = "SChinese";
            switch (Application.systemLanguage)
            {
                case SystemLanguage.Chinese:
                case SystemLanguage.ChineseSimplified:
                    language = "SChinese";
                    break;
                case SystemLanguage.ChineseTraditional:
                    language = "TChinese";
                    break;
                default:
                    language = "SChinese";
                    break;
            }
            return language;
        }
    }
}
