/*
 * Switches the NoTouchColliderManager overlay from music events. MusicStart and OnEnable call
 * Show(true), and MusicEnd calls Show(false). OnEnable runs each time the object becomes active,
 * so re-enabling it shows the overlay again.
 */
using UnityEngine;
using UnityEngine.UI;

namespace evlera
{
    public class Stage14MusicBoxController : MonoBehaviour
    {

        // ----------------------------------
        // Publick Method
        // ----------------------------------
        //  音楽が流れている際にecの無効化
        public void MusicStart()
        {
            MonoSingleton<NoTouchColliderManager>.Instance.Show(true);
        }
        //  音楽が止まった際にecの有効化
        public void MusicEnd()
        {
            MonoSingleton<NoTouchColliderManager>.Instance.Show(false);
        }

        public void OnEnable()
        {
            MonoSingleton<NoTouchColliderManager>.Instance.Show(true);
        }
    }
}
