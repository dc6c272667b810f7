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
			RectTransform component = GetComponent<RectTransform>();
			component.localScale = new Vector3(1f, 1f, 1f);
			component.anchorMin = new Vector2(0f, 0f);
			component.anchorMax = new Vector2(1f, 1f);
			component.anchoredPosition = new Vector2(0f, 128f);
			component.sizeDelta = new Vector2(0f, -200f);
			component.pivot = new Vector2(0.5f, 0f);
		}
	}
}
