/*
 * Handles the TV tap in the fourth stage: it blocks input, plays the Tv state on the Evlera
 * animator, waits 2.5 seconds, then shows the game-over dialog and lifts the block.
 */
using System.Collections;
using UnityEngine;

namespace evlera
{
    public class Stage04PrefabController : StagePrefabController
    {

        // ゲームオーバーモーション
        [SerializeField]
        private Animator evleraTvAnimator;

        /// <summary>
        /// テレビアイテムタッチイベント
        /// </summary>
        public void OnClickTvEvlera()
        {
            StartCoroutine(showTvEvlera());
        }
        private IEnumerator showTvEvlera()
        {
            NoTouchColliderManager.Instance.Show(true);
            evleraTvAnimator.Play("Tv");

            yield return new WaitForSeconds(2.5f);

            stageSceneController.ShowGameOverDialog();
            NoTouchColliderManager.Instance.Show(false);
        }
    }
}
