/*
 * Maps a zero-based stage index to that stage's hint keys. The list is built lazily on the first
 * call from the twenty static arrays and reused afterwards. Each array holds one to three string
 * keys in order.
 */
namespace evlera.GameDef
{
    public class HintConsts
    {
        /// <summary>
        /// Filled in stage order, so list position n holds the keys of stage n + 1.
        /// </summary>
        private static System.Collections.Generic.List<string[]> StageHintList;

        /// <summary> ステージヒントモデル取得 </summary>
        public static string[] GetStageHint(int stageId)
        {
            // The list is rebuilt if it is null or exists but is empty. The static field
            // initializers for the arrays have already run by the time this method is reached, so
            // no entry added here is null.
            if (StageHintList == null || StageHintList.Count == 0)
            {
                StageHintList = new System.Collections.Generic.List<string[]>();
                StageHintList.Add(stage1);
                StageHintList.Add(stage2);
                StageHintList.Add(stage3);
                StageHintList.Add(stage4);
                StageHintList.Add(stage5);
                StageHintList.Add(stage6);
                StageHintList.Add(stage7);
                StageHintList.Add(stage8);
                StageHintList.Add(stage9);
                StageHintList.Add(stage10);
                StageHintList.Add(stage11);
                StageHintList.Add(stage12);
                StageHintList.Add(stage13);
                StageHintList.Add(stage14);
                StageHintList.Add(stage15);
                StageHintList.Add(stage16);
                StageHintList.Add(stage17);
                StageHintList.Add(stage18);
                StageHintList.Add(stage19);
                StageHintList.Add(stage20);
            }
            // Indexes from zero: GetStageHint(0) returns stage1's single key, and GetStageHint(7)
            // returns stage8's three keys. An index below 0 or above 19 throws
            // ArgumentOutOfRangeException. A caller passing a one-based stage id gets the next
            // stage's hints.
            return StageHintList[stageId];
        }

        /// <summary>
        /// Keys follow the pattern HINT_STAGE{stage}_{index}. The arrays are returned directly, so
        /// a caller that writes into one changes it for later calls.
        /// </summary>
        private static string[] stage1 = {"HINT_STAGE1_0"};
        private static string[] stage2 = {"HINT_STAGE2_0", "HINT_STAGE2_1"};
        private static string[] stage3 = {"HINT_STAGE3_0", "HINT_STAGE3_1"};
        private static string[] stage4 = {"HINT_STAGE4_0", "HINT_STAGE4_1"};
        private static string[] stage5 = { "HINT_STAGE5_0", "HINT_STAGE5_1" };
        private static string[] stage6 = { "HINT_STAGE6_0", "HINT_STAGE6_1" };
        private static string[] stage7 = {"HINT_STAGE7_0", "HINT_STAGE7_1"};
        private static string[] stage8 = {"HINT_STAGE8_0", "HINT_STAGE8_1", "HINT_STAGE8_2"};
        private static string[] stage9 = {"HINT_STAGE9_0", "HINT_STAGE9_1"};
        private static string[] stage10 = {"HINT_STAGE10_0", "HINT_STAGE10_1"};
        private static string[] stage11 = {"HINT_STAGE11_0", "HINT_STAGE11_1", "HINT_STAGE11_2"};
        private static string[] stage12 = {"HINT_STAGE12_0", "HINT_STAGE12_1", "HINT_STAGE12_2"};
        private static string[] stage13 = {"HINT_STAGE13_0", "HINT_STAGE13_1", "HINT_STAGE13_2"};
        private static string[] stage14 = {"HINT_STAGE14_0", "HINT_STAGE14_1", "HINT_STAGE14_2"};
        private static string[] stage15 = {"HINT_STAGE15_0", "HINT_STAGE15_1", "HINT_STAGE15_2"};
        private static string[] stage16 = {"HINT_STAGE16_0", "HINT_STAGE16_1"};
        private static string[] stage17 = {"HINT_STAGE17_0", "HINT_STAGE17_1", "HINT_STAGE17_2"};
        private static string[] stage18 = {"HINT_STAGE18_0", "HINT_STAGE18_1"};
        private static string[] stage19 = {"HINT_STAGE19_0", "HINT_STAGE19_1", "HINT_STAGE19_2"};
        private static string[] stage20 = {"HINT_STAGE20_0", "HINT_STAGE20_1", "HINT_STAGE20_2"};
    }
}
