/*
 * Keeps game-wide static counters and flags on an object that survives scene loads, and checks
 * adCount each frame: at exactly 6 it resets the count to 0 and, if haveAd is set and isVivo is
 * not, calls the static ShowVideo method on the Android activity class named in the string.
 */
using UnityEngine;

public class BGLayer : MonoBehaviour
{
    public static int adCount = 0;

    public static int stageId = 0;

    public static bool isVivo = false;

    // Use this for initialization
    void Start()
    {
        DontDestroyOnLoad(this.gameObject);
    }

    // Update is called once per frame
    void Update()
    {
        // Only the exact value 6 triggers this, and the count is reset even when no video is
        // requested.
        if (BGLayer.adCount == 6)
        {
            BGLayer.adCount = 0;

            if (BGLayer.haveAd)
            {
                if (BGLayer.isVivo)
                    return;

                using (AndroidJavaClass activityClass =
                    new AndroidJavaClass("com.norrevo.evlera.UnityPlayerActivity"))
                {
                    activityClass.CallStatic("ShowVideo", null);
                }
            }
        }
    }

    public static bool haveAd = true;
}
