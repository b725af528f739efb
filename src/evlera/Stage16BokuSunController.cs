/*
 * Hides the serialized sun object when OnCatchSunFromAnimator is called; the method takes no
 * arguments and does nothing else.
 */
using UnityEngine;
using UnityEngine.UI;

namespace evlera
{
    public class Stage16BokuSunController : MonoBehaviour
    {
        [SerializeField]
        private GameObject sun;

        // ----------------------------------
        // Publick Method
        // ----------------------------------
        //  空中にある太陽をボスが取得する
        public void OnCatchSunFromAnimator()
        {
            sun.SetActive(false);
        }
    }
}
