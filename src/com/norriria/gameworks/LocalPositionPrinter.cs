/*
 * Every frame, copies this object's local position and scale, and its RectTransform size and rect
 * when it has one, into serialized fields so the values can be read in the Inspector while layout
 * measurements are gathered.
 */
using UnityEngine;
/**********************************************************
 *
 *搜集标尺、位置、物距等信息，用于整理一套参数规范，以确保整个游戏的视觉协调性。
 *
 *
 *********************************************************/

namespace com.norriria.gameworks
{
    public class LocalPositionPrinter : MonoBehaviour
    {
        [SerializeField]
        Vector3 LocalPosition;
        [SerializeField]
        Vector3 LocalScale;

        [SerializeField]
        Vector2 RectSizeDelta;
        [SerializeField]
        Rect RectData;

        void Update()
        {
            LocalPosition = transform.localPosition;

            //如果起始节点下存在多个节点，比例会由起始节点带到子节点
            LocalScale = transform.localScale;

            GetRectTransform();
        }


        void GetRectTransform()
        {
            RectTransform rectTransform = GetComponent<RectTransform>();
            // Without a RectTransform the rect fields are left as they were, so they keep their
            // defaults on plain Transform objects.
            if (rectTransform != null)
            {
                RectSizeDelta = rectTransform.sizeDelta;
                RectData = rectTransform.rect;
            }
        }
    }
}
