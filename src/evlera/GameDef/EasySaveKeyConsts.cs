/*
 * Save key names. Localize equals the literal key that LocalizeManager passes to DataManager for
 * the chosen language.
 */
namespace evlera.GameDef
{
    public class EasySaveKeyConsts
    {
        public const string CheckOpening = "CheckOpening";
        public const string Localize = "Localize";
        public const string StageId = "StageId";
        public const string ClearStageId = "ClearStageId";
        public const string HintOpen = "HintOpen";
        public const string Stage01From = "Stage01From";
    }
}
