using UnityEngine;

namespace com.norriria.gameworks
{
    /// <summary>
    /// Keeps the save-on-quit and save-on-background hooks alive across scene loads.
    /// </summary>
    public class XPlayerPrefsAppListener : SingletonMono<XPlayerPrefsAppListener>
    {
        bool isPause;
        bool isFocus; 
 
        public XPlayerPrefsAppListener(){ }

        private void Start()
        {
            // Without this, a scene change would destroy the listener and the pause and quit saves
            // would stop.
            DontDestroyOnLoad(this.transform);
            XPlayerPrefs.Init();
        }

        public void Init() {
            XPlayerPrefs.Init();
        }

        /// <summary>
        /// Intentionally empty. Calling it only forces the singleton instance to exist.
        /// </summary>
        public void HookListener()
        {

        }

        public void NormalSave()
        {
            XPlayerPrefs.Save();
        }

        private void OnApplicationQuit()
        {
            XPlayerPrefs.Save();
        }
 
        private void OnApplicationPause(bool state)
        {
            isPause = state;
            Debug.Log(string.Format("[OnApplicationPause]isPause {0} isFocus {1}", isPause, isFocus));
            // Focus loss may come first; then this pause is what sends the app to the background.
            if (isPause && !isFocus) {
                NormalSave();
            }
        }
 
        private void OnApplicationFocus(bool state)
        {
            isFocus = state;
            Debug.Log(string.Format("[OnApplicationFocus]isPause {0} isFocus {1}", isPause, isFocus));
 
            if (isFocus && isPause)
            {
                // Back to game
            }
            // Pause and focus loss come in either order; whichever is second saves. Saving here
            // matters because mobile apps may be killed without OnApplicationQuit.
            if (isPause && !isFocus) {
                // switch to back.
                NormalSave();
            }
        }  

    }
}
