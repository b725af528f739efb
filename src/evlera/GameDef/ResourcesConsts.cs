/*
 * Holds the path prefixes for sound effect and background music resources.
 */
namespace evlera.GameDef
{
    public class ResourcesConsts
    {
        // サウンドパス
        public static string AudioSEPath = "Sounds/SE/";
        public static string AudioBGMPath = "Sounds/BGM/";
    }
}
