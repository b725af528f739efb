/*
 * Each time its object becomes active, OnEnable calls NoTouchColliderManager Show(true). Nothing
 * in this class calls Show(false).
 */
using UnityEngine;
using UnityEngine.UI;

namespace evlera
{
    public class Stage14TrapImageController : MonoBehaviour
    {

        // ----------------------------------
        // Publick Method
        // ----------------------------------
        //  心を読む能力がある、切り株になりすまします
        public void OnEnable()
        {
            MonoSingleton<NoTouchColliderManager>.Instance.Show(true);
        }
    }
}
