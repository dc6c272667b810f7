/*
 * Blinks the Image by flipping its enabled flag every RepeatInterval seconds, starting in Start
 * with an immediate first flip, so an image that is visible at start hides at once.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

namespace naichilab
{
    /// <summary>
    /// 改ページ待ち状態であることを表すアイコンを点滅表示制御する
    /// </summary>
    [RequireComponent(typeof(Image))]
    public class NextIndicater : MonoBehaviour
    {
        Image img;

        [SerializeField]
        float RepeatInterval = 0.8f;

        void Awake()
        {
            img = GetComponent<Image>();
        }
        void Start()
        {
            InvokeRepeating("Switch", 0, RepeatInterval);
        }
        void Switch()
        {
            img.enabled = !img.enabled;
        }
    }
}
