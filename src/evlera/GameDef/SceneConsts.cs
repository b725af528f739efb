/*
 * Scene names as plain strings. SceneManager finds scenes by name, so each value must equal a
 * scene name exactly.
 */
namespace evlera.GameDef
{
    public class SceneConsts
	{
		public const string                     Bootstrap               = "Bootstrap";
        public const string                     Start                   = "Start";
        public const string                     Ending                  = "Ending";
        public const string                     Top                     = "Top";
        public const string                     Stage                   = "Stage";
    }
}
