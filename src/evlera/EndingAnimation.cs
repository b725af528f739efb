/*
 * Shows the end button and the complete text together through ShowEndButton. The component keeps
 * no state beyond the two object references.
 */
using UnityEngine;


namespace evlera
{
    /// <summary> エンディングシーンのアニメーション </summary>
    public class EndingAnimation : MonoBehaviour
    {
        [SerializeField]
        private GameObject endButton;
        [SerializeField]
        private GameObject completeText;

        /// <summary> アニメーション終わり後にエンドボタンとコンプリートテキストを表示する </summary>
        public void ShowEndButton()
        {
            endButton.SetActive(true);
            completeText.SetActive(true);
        }
    }
}
