/*
 * Plays the Evlera character's animations as coroutines that callers yield on to sequence a stage.
 * Most routines first play Looking for one second, then a second state, and return after a fixed
 * wait. The total time is the sum of the waits; for example, PlayCatch takes 5 seconds. Two
 * routines take an Action that runs between their states, and GetMoney hides HideGameObject
 * partway through. Every routine drives evleraAnimator, so the state names here must match that
 * Animator's states.
 */
using System.Collections;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

namespace evlera
{
    /// <summary>
    /// タナカ処理
    /// </summary>
    public class EvleraPrefabController : BaseMonoBehaviour
    {
        [SerializeField]
        private Animator evleraAnimator;

        [SerializeField]
        private Animator evleraFallAnimator;
        
        // EvleraPrefab場合、お金を取ると非表示
        public GameObject HideGameObject;

        /// <summary>
        /// Plays Looking alone. The other routines that begin with Looking repeat this step inline
        /// instead of yielding on it.
        /// </summary>
        public IEnumerator PlayLooking()
        {
            evleraAnimator.Play("Looking");
            yield return new WaitForSeconds(1f);
        }

        /// <summary>
        /// Plays the same TakeAway state as PlayTakeAway, but preceded by Looking: 1 + 4 = 5
        /// seconds before it returns.
        /// </summary>
        public IEnumerator PlayCatch()
        {
            // Looking
            evleraAnimator.Play("Looking");
            yield return new WaitForSeconds(1f);
            // TakeAway
            evleraAnimator.Play("TakeAway");
            yield return new WaitForSeconds(4f);
        }

        public IEnumerator PlayTakeAway()
        {
            // TakeAway
            evleraAnimator.Play("TakeAway");
            yield return new WaitForSeconds(4f);
        }

        /// <summary>
        /// Returns 1.5 seconds after it starts: 1 second of Looking, then 0.5 seconds after Topple
        /// begins.
        /// </summary>
        public IEnumerator PlayDown(float topplePosision = 355)
        {
            // Looking
            evleraAnimator.Play("Looking");
            yield return new WaitForSeconds(1f);
            // Topple
            evleraAnimator.Play("Topple");
            yield return new WaitForSeconds(0.5f);
        }

        public IEnumerator PlayFall()
        {
            // Looking
            evleraAnimator.Play("Looking");
            yield return new WaitForSeconds(1f);
            // Fall
            evleraAnimator.Play("Fall");
            yield return new WaitForSeconds(4f);
        }

        public IEnumerator PlaySquat()
        {
            evleraAnimator.Play("Squat");
            yield return new WaitForSeconds(1f);
        }

        public IEnumerator PlaySitdown()
        {
            // Looking
            evleraAnimator.Play("Looking");
            yield return new WaitForSeconds(1f);
            // SitDown
            evleraAnimator.Play("SitDown");
            yield return new WaitForSeconds(1f);
        }

        public IEnumerator PlayStaring()
        {
            // Looking
            evleraAnimator.Play("Looking");
            yield return new WaitForSeconds(1f);
            // Staring
            evleraAnimator.Play("Staring");
            yield return new WaitForSeconds(2f);
        }

        /// <summary>
        /// The extra half second leaves Looking running before Makibishi starts, for 2.5 seconds in
        /// total.
        /// </summary>
        public IEnumerator PlayMakibishiDamage()
        {
            // Looking
            evleraAnimator.Play("Looking");
            yield return new WaitForSeconds(1f);
            // Makibishi Wait
            yield return new WaitForSeconds(0.5f);
            // Makibishi
            evleraAnimator.Play("Makibishi");
            yield return new WaitForSeconds(1f);
        }

        /// <summary>
        /// Konnyaku has no Looking step first and returns after 0.8 seconds.
        /// </summary>
        public IEnumerator PlayKonnyaku()
        {
            // Konnyaku
            evleraAnimator.Play("Konnyaku");
            yield return new WaitForSeconds(0.8f);
        }

        public IEnumerator PlayGoHome()
        {
            // Looking
            evleraAnimator.Play("Looking");
            yield return new WaitForSeconds(1f);
            // Go Home
            evleraAnimator.Play("GoHome");
            yield return new WaitForSeconds(1f);
        }

        public IEnumerator PlayLeave()
        {
            // Looking
            evleraAnimator.Play("Looking");
            yield return new WaitForSeconds(1f);
            // Leave
            evleraAnimator.Play("Leave");
            yield return new WaitForSeconds(1f);
        }

        /// <summary>
        /// The action runs 2 seconds in, after ClothLeave has played, and is skipped when null.
        /// ClothTakeAway starts 0.8 seconds after it, for 4.8 seconds in total.
        /// </summary>
        public IEnumerator PlayClothBadEnd(Action action)
        {
            // Looking
            evleraAnimator.Play("Looking");
            yield return new WaitForSeconds(1f);
            // ClothLeave
            evleraAnimator.Play("ClothLeave");
            yield return new WaitForSeconds(1f);
            action?.Invoke();
            // ClothTakeAway
            yield return new WaitForSeconds(0.8f);
            evleraAnimator.Play("ClothTakeAway");
            yield return new WaitForSeconds(2f);
        }

        /// <summary>
        /// The action runs 2 seconds in, between MakibishiBadToBoku and MakibishiBadHome. The
        /// routine returns after 4 seconds.
        /// </summary>
        public IEnumerator PlayMakibishiBad(Action action)
        {
            // Looking
            evleraAnimator.Play("Looking");
            yield return new WaitForSeconds(1f);
            // MakibishiBadToBoku
            evleraAnimator.Play("MakibishiBadToBoku");
            yield return new WaitForSeconds(1f);
            action?.Invoke();
            // MakibishiBadHome
            evleraAnimator.Play("MakibishiBadHome");
            yield return new WaitForSeconds(2f);
        }

        /// <summary>
        /// Runs over 7.2 seconds: Looking, SitDown and GetMoney play, then HideGameObject is
        /// hidden, and 0.2 seconds later TakeAwayForMoney plays for 4 seconds.
        /// </summary>
        public IEnumerator GetMoney()
        {
            // Looking
            evleraAnimator.Play("Looking");
            yield return new WaitForSeconds(1f);
            // SitDown
            evleraAnimator.Play("SitDown");
            yield return new WaitForSeconds(1f);
            // GetMoney
            evleraAnimator.Play("GetMoney");
            yield return new WaitForSeconds(1f);
            HideGameObject.SetActive(false);
            yield return new WaitForSeconds(0.2f);
            // TakeAwayForMoney
            evleraAnimator.Play("TakeAwayForMoney");
            yield return new WaitForSeconds(4f);
        }

        /// <summary>
        /// The longest routine here: 1 second of Looking plus 7 seconds after Wind starts, 8
        /// seconds in total.
        /// </summary>
        public IEnumerator PlayColudBad()
        {
            // Looking
            evleraAnimator.Play("Looking");
            yield return new WaitForSeconds(1f);
            // Wind
            evleraAnimator.Play("Wind");
            yield return new WaitForSeconds(7f);
        }

        public IEnumerator PlaySun()
        {
            // Looking
            evleraAnimator.Play("Looking");
            yield return new WaitForSeconds(1f);
            // Sun
            evleraAnimator.Play("Sun");
            yield return new WaitForSeconds(3f);
        }

        /// <summary>
        /// Ends on the RoomAway state and returns 2 seconds after starting.
        /// </summary>
        public IEnumerator PlayStage12EscapeRoom()
        {
            // Looking
            evleraAnimator.Play("Looking");
            yield return new WaitForSeconds(1f);
            evleraAnimator.Play("RoomAway");
            yield return new WaitForSeconds(1f);
        }

        /// <summary>
        /// Move and Crouch skip Looking and return after half a second.
        /// </summary>
        public IEnumerator PlayMove()
        {
            evleraAnimator.Play("Move");
            yield return new WaitForSeconds(0.5f);
        }

        public IEnumerator PlayCrouch()
        {
            evleraAnimator.Play("Crouch");
            yield return new WaitForSeconds(0.5f);
        }
    }
}
