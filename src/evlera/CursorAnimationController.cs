/*
 * Starts the cursor Animator on one of four direction states, chosen once in Awake from the value
 * set in the inspector.
 */
using UnityEngine;

namespace evlera
{
    /// <summary> 始める場所のカーソル </summary>
    public class CursorAnimationController : MonoBehaviour
    {
        /// <summary>
        /// Unity stores this serialized field by its integer value, so changing the explicit
        /// numbers would remap cursors already set up in scenes. The state names played in Awake
        /// must match the Animator's states.
        /// </summary>
        private enum AnimarionDirection
        {
            RightTop = 0,
            RightBottom = 1,
            LeftBottom = 2,
            LeftTop = 3,
        }
        [SerializeField]
        private AnimarionDirection direction;
        [SerializeField]
        private Animator cursorAnimator;

        private void Awake()
        {
            switch (direction)
            {
                case AnimarionDirection.RightTop:
                    cursorAnimator.Play("RightTop");
                    break;
                case AnimarionDirection.RightBottom:
                    cursorAnimator.Play("RightBottom");
                    break;
                case AnimarionDirection.LeftBottom:
                    cursorAnimator.Play("LeftBottom");
                    break;
                case AnimarionDirection.LeftTop:
                    cursorAnimator.Play("LeftTop");
                    break;
                default:
                    break;
            }
        }
    }
}
