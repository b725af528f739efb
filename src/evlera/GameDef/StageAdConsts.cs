/*
 * Holds SHOW_RATE, the stage interval between ad displays.
 */
namespace evlera.GameDef
{
    //  ステージ広告表示用コンストクラス
	public class StageAdConsts
	{
        public const int SHOW_RATE = 3;    //  3ステージに1度表示
	}
}
