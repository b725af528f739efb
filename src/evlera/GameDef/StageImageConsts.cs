namespace evlera.GameDef
{
    //  カードの画像
	public class StageImageConsts
	{

        /// <summary>
        /// ステージのIDからResourcesファイルのPath取得 
        /// </summary>
        /// <param name="stageId">カードのId</param>
        /// <returns>Pathの文字列を返却</returns>
        public static string GetStageImagePath(int stageId)
        {
            //  カード画像の配列からカードのIDに一致する配列を探す
            var idName = idNames[stageId];
            // stageId indexes idNames directly from 0, so only 0 to 19 are valid and others throw.
            // 0 gives Sprite/ItemImage/item_26. item_66 appears twice, so two ids share one image.
            return string.Format("Sprite/ItemImage/{0}", idName);
        }

        //  カードのId
        public static string[] idNames =
        {
            "item_26",    //  合鍵
            "item_8",     //  金庫
            "item_15",    //  スパナ
            "item_1",     //  ハンマー
            "item_34",    //  ドライバー
            "item_35",    //  アイテム_35       
            "item_36",    //  お金
            "item_39",    //  部長の印鑑
            "item_72",    //  連絡ノート
            "item_73",    //  名刺入れ
            "item_66",    //  ロープ
            "item_74",    //  部長の机
            "item_88",    //  会社の見取り図
            "item_75",    //  パソコン
            "item_76",    //  上下水道の図面
            "item_91",    //  重要な発注書
            "item_78",    //  外出記録
            "item_66",    //  ロープ：変身（仮面マスク型）
            "item_77",    //  おやつ
            "item_86",    //  会社の備品台帳
        };
    }
}
