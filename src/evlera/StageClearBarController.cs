using UnityEngine;

namespace evlera
{
    /// <summary>
    /// クリアバーの制御を行う
    /// </summary>
    public class StageClearBarController : MonoBehaviour
    {
        /// <summary>
        /// つぎへ
        /// </summary>
        [SerializeField]
        private GameObject nextStageButton = null;

        /// <summary>
        /// アニメーション終了後に実行
        /// </summary>
        public void EndAnimation()
        {
            nextStageButton.SetActive(true);
        }
    }
}
