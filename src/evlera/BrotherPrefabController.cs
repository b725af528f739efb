/*
 * Plays the brother's Cracker and FireExtinguisher animations, each on its own Animator. Both are
 * coroutines that return one second after the state starts, so callers can yield on them before
 * the next step.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

namespace evlera
{
    /// <summary>
    /// ブラザー処理
    /// </summary>
    public class BrotherPrefabController : BaseMonoBehaviour
    {
        [SerializeField]
        private Animator brotherCrackerAnimator;
        [SerializeField]
        private Animator brotherFireExtinguisherAnimator;

        public IEnumerator PlayCracker()
        {
            brotherCrackerAnimator.Play("Cracker");
            yield return new WaitForSeconds(1f);
        }

        public IEnumerator PlayFireExtinguisher()
        {
            brotherFireExtinguisherAnimator.Play("FireExtinguisher");
            yield return new WaitForSeconds(1);
        }
    }
}
