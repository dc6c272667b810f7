/*
 * At Start, swaps in enSprite when the language is not Japanese; otherwise the editor-set sprite
 * stays.
 */
using UnityEngine;
using UnityEngine.UI;

namespace naichilab
{
	/// <summary>
	/// 言語で画像を切り替えます。
	/// </summary>
	public class ImageLocalizer : MonoBehaviour
	{
		public Sprite enSprite;

		void Start()
		{
			var image = GetComponent<Image>();
			if (!LanguageDetecter.IsJapanese) {
				image.sprite = enSprite;
			}
		}
	}
}
