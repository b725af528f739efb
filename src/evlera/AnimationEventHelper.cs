using System.Collections;
using UnityEngine;

namespace evlera
{
    /// <summary> アニメーションイベント </summary>
    public class AnimationEventHelper : MonoBehaviour
    {
        /// <summary>
        /// Methods here are invoked by name from animation events; renaming one breaks the event
        /// binding. The integer picks a clip within the stage's sound group.
        /// </summary>
        public void StageCommonBrotherAngy()
        {
            AudioManager.Instance.Play(AudioStageEnums.Common, 11);
        }

        public void StartChaimu()
        {
            AudioManager.Instance.Play(AudioStageEnums.Start, 0);
        }

        public void Stage1EvleraSrip()
        {
            AudioManager.Instance.Play(AudioStageEnums.Stage1, 0);
        }

        public void Stage2BokuDigHoll()
        {
            AudioManager.Instance.Play(AudioStageEnums.Stage2, 0);
            // The dig sound is cut off after 2 seconds instead of playing to its end.
            StartCoroutine(audioStop(2));
        }

        public void Stage2BokuDropHoll()
        {
            AudioManager.Instance.Play(AudioStageEnums.Stage2, 1);
        }

        public void Stage4BrotherBananaEat()
        {
            AudioManager.Instance.Play(AudioStageEnums.Stage4, 0);
        }
        
        public void Stage4EvleraBananaSlip()
        {
            AudioManager.Instance.Play(AudioStageEnums.Stage4, 2);
        }

        public void Stage5Cracker(){
            AudioManager.Instance.Play(AudioStageEnums.Stage5, 0);
        }

        public void Stage5FireExtinguisherAction(){
            AudioManager.Instance.Play(AudioStageEnums.Stage5, 2);
        }

        public void Stage6Ranpe(){
            AudioManager.Instance.Play(AudioStageEnums.Stage6, 0);
        }

        public void Stage6MasgicAction(){
            AudioManager.Instance.Play(AudioStageEnums.Stage6, 2);
        }

        public void Stage6MagicRefrect(){
            AudioManager.Instance.Play(AudioStageEnums.Stage6, 1);
        }

        public void Stage7Conch(){
            AudioManager.Instance.Play(AudioStageEnums.Stage7, 0);
        }

        public void Stage8Rappa(){
            AudioManager.Instance.Play(AudioStageEnums.Stage8, 1);
        }

        public void Stage8TakeAway(){
            AudioManager.Instance.Play(AudioStageEnums.Stage8, 0);
        }

        public void Stage11CatJump(){
            AudioManager.Instance.Play(AudioStageEnums.Stage11, 0);
        }

        public void Stage11CatDoorOpen(){
            AudioManager.Instance.Play(AudioStageEnums.Stage11, 1);
        }

        public void Stage12CrowAttack(){
            AudioManager.Instance.Play(AudioStageEnums.Stage12, 0);
        }

        public void Stage12FenceOpen(){
            AudioManager.Instance.Play(AudioStageEnums.Stage12, 2);
            // The fence sound is cut off after 3 seconds.
            StartCoroutine(audioStop(3));
        }

        public void Stage13EatApple(){
            AudioManager.Instance.Play(AudioStageEnums.Stage13, 0);
        }

        public void Stage13BatWood(){
            AudioManager.Instance.Play(AudioStageEnums.Stage13, 1);
        }

        public void Stage13EvleraDrop(){
            AudioManager.Instance.Play(AudioStageEnums.Stage13, 2);
        }

        public void Stage14Mask(){
            AudioManager.Instance.Play(AudioStageEnums.Stage14, 1);
        }

        public void Stage14MusicBox(){
            AudioManager.Instance.Play(AudioStageEnums.Stage14, 0);
        }

        public void Stage15JumpIn(){
            AudioManager.Instance.Play(AudioStageEnums.Stage15, 1);
        }

        public void Stage16Burn(){
            AudioManager.Instance.Play(AudioStageEnums.Stage16, 1);
        }

        public void Stage16WindBlow(){
            AudioManager.Instance.Play(AudioStageEnums.Stage16, 2);
        }
        
        public void Stage17Chocorate(){
            AudioManager.Instance.Play(AudioStageEnums.Stage17, 2);
        }

        public void Stage17Stone(){
            AudioManager.Instance.Play(AudioStageEnums.Stage17, 1);
        }

        public void Stage17Mirror1(){
            AudioManager.Instance.Play(AudioStageEnums.Stage17, 3);
        }

        public void Stage17Mirror2(){
            AudioManager.Instance.Play(AudioStageEnums.Stage17, 4);
        }

        public void Stage17Mirror3(){
            AudioManager.Instance.Play(AudioStageEnums.Stage17, 5);
        }

        public void Stage18CatBig(){
            AudioManager.Instance.Play(AudioStageEnums.Stage18, 0);
        }

        public void Stage18CatThreat(){
            AudioManager.Instance.Play(AudioStageEnums.Stage18, 1);
        }

        public void Stage18CatEvlera(){
            AudioManager.Instance.Play(AudioStageEnums.Stage18, 2);
        }

        public void Stage19WallKick(){
            AudioManager.Instance.Play(AudioStageEnums.Stage19, 1);
        }

        public void Stage20Robot(){
            AudioManager.Instance.Play(AudioStageEnums.Stage20, 1);
        }

        public void AnimationStart()
        {
            // Blocks touch input while an animation plays; AnimationEnd must follow, or input
            // stays blocked.
            NoTouchColliderManager.Instance.Show(true);
        }

        public void AnimationEnd()
        {
            NoTouchColliderManager.Instance.Show(false);
        }

        /// <summary>
        /// Stop takes no clip argument, so this stops whatever AudioManager is playing when the
        /// wait ends.
        /// </summary>
        private IEnumerator audioStop(float playTime) {
            yield return new WaitForSeconds(playTime);
            AudioManager.Instance.Stop();
        }
    }
}
