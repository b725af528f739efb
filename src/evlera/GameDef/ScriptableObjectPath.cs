/*
 * Resources-relative load paths for the MaItems and MaStages assets.
 */
namespace evlera.GameDef
{
    public class ScriptableObjectPath
    {
        public const string MaItems = "ScriptableObjects/MaItems";
        public const string MaStages = "ScriptableObjects/MaStages";
    }
}
