/*
 * Enables or disables this singleton's Image, used to stop button presses during scripted
 * sequences.
 */
using UnityEngine;
using UnityEngine.UI;

namespace evlera
{
    public class NoTouchColliderManager : MonoSingleton<NoTouchColliderManager>
    {
        public void Show(bool isActive)
        {
            gameObject.GetComponent<Image>().enabled = isActive;
        }
    }
}
