/*
 * On Awake, resets the scale and stretches the panel over its parent, leaving 128 units free below
 * and 72 above, so it is 200 units shorter.
 */
using UnityEngine;

namespace naichilab
{
	public class ZukanPanelInitializer : MonoBehaviour
	{
		private void Awake()
		{
			RectTransform rectTransform = GetComponent<RectTransform>();
			rectTransform.localScale = new Vector3(1f, 1f, 1f);
			rectTransform.anchorMin = new Vector2(0f, 0f);
			rectTransform.anchorMax = new Vector2(1f, 1f);
			rectTransform.anchoredPosition = new Vector2(0f, 128f);
			rectTransform.sizeDelta = new Vector2(0f, -200f);
			rectTransform.pivot = new Vector2(0.5f, 0f);
		}
	}
}
