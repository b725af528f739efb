/*
 * Plays sound effects and toggles the no-touch overlay in response to animation events. Each
 * public parameterless method forwards one fixed pair to AudioManager.Instance.Play: a stage group
 * from AudioStageEnums and a clip from that group's own enum, cast to int. Two methods also start
 * the private audioStop coroutine, so their sound is stopped after a fixed delay. AnimationStart
 * and AnimationEnd switch NoTouchColliderManager on and off around a clip. The component keeps no
 * state of its own; its only timing is in those delayed stops.
 */
using System.Collections;
using UnityEngine;

namespace evlera
{
    /// <summary> アニメーションイベント </summary>
    public class AnimationEventHelper : MonoBehaviour
    {
        /// <summary>
        /// Animation events reach these methods by name, so renaming or removing one breaks every
        /// clip that still names it. The stage group passed first must match the enum the clip
        /// value comes from, since only the int of the second value is sent.
        /// </summary>
        public void StageCommonBrotherAngy()
        {
            AudioManager.Instance.Play(AudioStageEnums.Common, (int)AudioCommonEnums.BrotherAttack);
        }

        public void StartChaimu()
        {
            AudioManager.Instance.Play(AudioStageEnums.Start, (int)AudioStartEnums.Chaimu);
        }

        /// <summary>
        /// The method name is spelled differently from the clip it plays, EvleraSlip. Clips bind to
        /// the method name, so that spelling must stay as it is.
        /// </summary>
        public void Stage1EvleraSrip()
        {
            AudioManager.Instance.Play(AudioStageEnums.Stage1, (int)AudioStage1Enums.EvleraSlip);
        }

        public void Stage2BokuDigHoll()
        {
            AudioManager.Instance.Play(AudioStageEnums.Stage2, (int)AudioStage2Enums.EvleraDigHoll);
            // Through audioStop, audio is stopped 2 seconds after the dig sound starts instead of
            // letting it run on.
            StartCoroutine(audioStop(2));
        }

        public void Stage2BokuDropHoll()
        {
            AudioManager.Instance.Play(AudioStageEnums.Stage2, (int)AudioStage2Enums.EvleraDropHoll);
        }

        public void Stage4BrotherBananaEat()
        {
            AudioManager.Instance.Play(AudioStageEnums.Stage4, (int)AudioStage4Enums.EatBanana);
        }
        
        public void Stage4EvleraBananaSlip()
        {
            AudioManager.Instance.Play(AudioStageEnums.Stage4, (int)AudioStage4Enums.SlideBanana);
        }

        public void Stage5Cracker(){
            AudioManager.Instance.Play(AudioStageEnums.Stage5, (int)AudioStage5Enums.Cracker);
        }

        public void Stage5FireExtinguisherAction(){
            AudioManager.Instance.Play(AudioStageEnums.Stage5, (int)AudioStage5Enums.FireExtinguisherAction);
        }

        public void Stage6Ranpe(){
            AudioManager.Instance.Play(AudioStageEnums.Stage6, (int)AudioStage6Enums.Ranpe);
        }

        public void Stage6MasgicAction(){
            AudioManager.Instance.Play(AudioStageEnums.Stage6, (int)AudioStage6Enums.MagicAction);
        }

        public void Stage6MagicRefrect(){
            AudioManager.Instance.Play(AudioStageEnums.Stage6, (int)AudioStage6Enums.MagicRefrect);
        }

        public void Stage7Conch(){
            AudioManager.Instance.Play(AudioStageEnums.Stage7, (int)AudioStage7Enums.Conch);
        }

        public void Stage8Rappa(){
            AudioManager.Instance.Play(AudioStageEnums.Stage8, (int)AudioStage8Enums.Rappa);
        }

        public void Stage8TakeAway(){
            AudioManager.Instance.Play(AudioStageEnums.Stage8, (int)AudioStage8Enums.TakeAway);
        }

        public void Stage11CatJump(){
            AudioManager.Instance.Play(AudioStageEnums.Stage11, (int)AudioStage11Enums.CatJump);
        }

        public void Stage11CatDoorOpen(){
            // Plays CatJumpDoorOpen, not a clip named after the method; event bindings use the
            // method name.
            AudioManager.Instance.Play(AudioStageEnums.Stage11, (int)AudioStage11Enums.CatJumpDoorOpen);
        }

        public void Stage12CrowAttack(){
            AudioManager.Instance.Play(AudioStageEnums.Stage12, (int)AudioStage12Enums.CrowAttacked);
        }

        public void Stage12FenceOpen(){
            AudioManager.Instance.Play(AudioStageEnums.Stage12, (int)AudioStage12Enums.GrillOpen);
            // The GrillOpen sound started just above is cut off 3 seconds later by audioStop.
            StartCoroutine(audioStop(3));
        }

        public void Stage13EatApple(){
            AudioManager.Instance.Play(AudioStageEnums.Stage13, (int)AudioStage13Enums.EatApple);
        }

        public void Stage13BatWood(){
            AudioManager.Instance.Play(AudioStageEnums.Stage13, (int)AudioStage13Enums.BatWood);
        }

        public void Stage13EvleraDrop(){
            AudioManager.Instance.Play(AudioStageEnums.Stage13, (int)AudioStage13Enums.EvleraDrop);
        }

        public void Stage14Mask(){
            AudioManager.Instance.Play(AudioStageEnums.Stage14, (int)AudioStage14Enums.Mask);
        }

        public void Stage14MusicBox(){
            AudioManager.Instance.Play(AudioStageEnums.Stage14, (int)AudioStage14Enums.MusicBox);
        }

        public void Stage15JumpIn(){
            AudioManager.Instance.Play(AudioStageEnums.Stage15, (int)AudioStage15Enums.JumpIn);
        }

        public void Stage16Burn(){
            AudioManager.Instance.Play(AudioStageEnums.Stage16, (int)AudioStage16Enums.Burn);
        }

        public void Stage16WindBlow(){
            AudioManager.Instance.Play(AudioStageEnums.Stage16, (int)AudioStage16Enums.WindBlow);
        }
        
        public void Stage17Chocorate(){
            AudioManager.Instance.Play(AudioStageEnums.Stage17, (int)AudioStage17Enums.Chocorate);
        }

        public void Stage17Stone(){
            AudioManager.Instance.Play(AudioStageEnums.Stage17, (int)AudioStage17Enums.Stone);
        }

        public void Stage17Mirror1(){
            AudioManager.Instance.Play(AudioStageEnums.Stage17, (int)AudioStage17Enums.Mirror1);
        }

        public void Stage17Mirror2(){
            AudioManager.Instance.Play(AudioStageEnums.Stage17, (int)AudioStage17Enums.Mirror2);
        }

        public void Stage17Mirror3(){
            AudioManager.Instance.Play(AudioStageEnums.Stage17, (int)AudioStage17Enums.Mirror3);
        }

        public void Stage18CatBig(){
            AudioManager.Instance.Play(AudioStageEnums.Stage18, (int)AudioStage18Enums.CatBig);
        }

        public void Stage18CatThreat(){
            AudioManager.Instance.Play(AudioStageEnums.Stage18, (int)AudioStage18Enums.CatThreat);
        }

        public void Stage18CatEvlera(){
            // Plays CatToEvlera; animation clips reference the method name, not the clip name.
            AudioManager.Instance.Play(AudioStageEnums.Stage18, (int)AudioStage18Enums.CatToEvlera);
        }

        public void Stage19WallKick(){
            AudioManager.Instance.Play(AudioStageEnums.Stage19, (int)AudioStage19Enums.WallKick);
        }

        public void Stage20Robot(){
            AudioManager.Instance.Play(AudioStageEnums.Stage20, (int)AudioStage20Enums.Robot);
        }

        public void AnimationStart()
        {
            // AnimationStart and AnimationEnd work as a pair on one clip. If the clip is
            // interrupted before its end event fires, the overlay stays shown until some other
            // code calls Show(false).
            NoTouchColliderManager.Instance.Show(true);
        }

        public void AnimationEnd()
        {
            NoTouchColliderManager.Instance.Show(false);
        }

        /// <summary>
        /// Waits playTime seconds of scaled game time, then calls AudioManager.Instance.Stop. The
        /// coroutine runs on this component, so disabling or destroying its GameObject before the
        /// wait ends cancels the stop.
        /// </summary>
        private IEnumerator audioStop(float playTime) {
            yield return new WaitForSeconds(playTime);
            AudioManager.Instance.Stop();
        }
    }
}
