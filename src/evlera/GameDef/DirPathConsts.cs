/*
 * Path strings: one asset folder path and two Resources-relative sprite paths whose {0} slot is
 * filled with string.Format.
 */
using UnityEngine;

namespace evlera.GameDef
{
    public class DirPathConsts
	{
        public const string Resources = "Assets/Game/Datas/Resources/";

        public const string ResourcesStageSelectButton = "Sprite/TopStageNumberImage/button_stageselect{0}";       //  ボタン(ステージセレクト）の画像  
        public const string ResourcesStageNoSelectButton = "Sprite/TopStageNumberImage/Off/button_stageselect_Off{0}";       //  ボタン(ステージセレクト）の画像非選択時

    }
}
