/*
 * Moves its RectTransform onto its anchors once, in Awake, removing any offset it had.
 */
using UnityEngine;

namespace naichilab
{
    /// <summary>
    /// 念の為Webで（スマホで？）ずれたときのため。
    /// 親が変更されたとき（ふつーのでもはずれる。。。）
    /// </summary>
    public class MoveToAnchorPositionZero : MonoBehaviour
    {
        void Awake()
        {
            GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
        }
    }
}
