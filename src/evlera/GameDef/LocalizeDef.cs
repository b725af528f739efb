/*
 * Language identifiers shared by the localization code. LocalizeTypeConsts holds the names that
 * LocalizeManager saves and compares, and LocalizePathConsts gives the folder or file suffix for
 * each one. ImageManager pairs the two arrays by index. LocalizeTextConsts holds keys into the
 * loaded JSON dictionaries.
 */
using com.norriria.gameworks;

namespace evlera.GameDef
{
    //  言語の種類
    public class LocalizeTypeConsts    {

        public const string JA    = "Japanese";    //  日本語
        public const string EN    = "English";    //  英語
        public const string ZHCN  = "SChinese";     //  簡体字
        public const string ZHTW  = "TChinese";     //  繁体字

        /// <summary>
        /// The index order must match LocalizePathConsts.Consts: index 2 here, SChinese, selects
        /// ZhCN there.
        /// </summary>
        public static string[] Consts = {
            LocalizeTypeConsts.JA,
            LocalizeTypeConsts.EN,
            LocalizeTypeConsts.ZHCN,
            LocalizeTypeConsts.ZHTW,
        };
    }

    //  言語セッティングのパス　JA, EN, CN, TW順に合わせること
    public class LocalizePathConsts
    {
        public const string JA   = "Ja";    //  日本語
        public const string EN   = "En";    //  英語
        public const string ZHCN = "ZhCN";  //  簡体字（CN）
        public const string ZHTW = "ZhTW";  //  繁体字（TW）

        /// <summary>
        /// These values also form the Resources names loc_Ja, loc_En, loc_ZhCN and loc_ZhTW that
        /// LocalizeManager loads.
        /// </summary>
        public static string[] Consts = {
            LocalizePathConsts.JA,
            LocalizePathConsts.EN,
            LocalizePathConsts.ZHCN,
            LocalizePathConsts.ZHTW,
        };
    }


    //  言語の文字
    public class LocalizeTextConsts
    {
        /// <summary>
        /// Keys looked up by TextManager. A key with no entry is shown as the key itself.
        /// </summary>
        public static string startText                     = "START_TEXT";            //  Startテキスト
        public static string commonPrivacyPoricyText       = "COMMON_PRIVACY";        //  Common プライバーシーポリシー
        public static string commonItemGetText             = "COMMON_ITEM_GET_TEXT";  //  アイテム取得テキスト
        public static string nextworkErrorText             = "NETWORK_ERROR_TEXT";           //  ネットワークエラー
        public static string commonItemFullText            = "COMMON_ITEM_FULL_TEXT"; //  アイテム一杯テキスト

        public static string commonItemLockText            = "COMMPN_ITEM_LOCK_TEXT";     // Common アイテムロックテキスト
        public static string commonRecommendText           = "COMMON_RECOMMEND_TEXT";     // Common おすすめテキスト
        public static string commonRecipitLockText         = "COMMON_RECIPT_LOCK_TEXT";     // Common ロックテキスト
        public static string adwErrorText                  = "COMMON_ADW_ERROR_TEXT";      //  ADMobが読み込まれていない場合のエラー

    }
}
