/*
 * Fills one character entry in the collection list, showing name, description, animation and a
 * full lamp for a found character, or question-mark placeholders and an empty lamp otherwise.
 */
using UnityEngine;
using UnityEngine.UI;

using TMPro;

namespace naichilab
{
	public class ZukanItemInitializer_Character : MonoBehaviour
	{

		[SerializeField]
		private Button TitleButton;

		[SerializeField]
		private Image Lamp;


		[SerializeField]
		private Image CollapseImage;

		[SerializeField]
		private TextMeshProUGUI CharacterNameText;

		[SerializeField]
		private TextMeshProUGUI CharacterDescriptionText;

		[SerializeField]
		private CharacterAnimatorControllerManager CharacterAnimatorControllerManager;


		[SerializeField]
		private Image ConditionPanel;

		[SerializeField]
		private TextMeshProUGUI ConditionText;

		[SerializeField]
		private Sprite LampEmptySprite;

		[SerializeField]
		private Sprite LampFullSprite;

		public void Initialize(CharacterScriptableObject chara, bool found)
		{

			// The title button is enabled whether or not the character is found.
			TitleButton.interactable = true;
			if (found)
			{
				CharacterNameText.text = chara.GetCharacterName();
				CharacterDescriptionText.text = chara.GetDescription();

				CharacterAnimatorControllerManager.SetAnimatorController(chara.Id);

				Lamp.sprite = LampFullSprite;
				Debug.Log("ここは？!!!!!!");
			}
			else
			{
				// Japanese players get full-width question marks, and others get ASCII ones.
				CharacterNameText.text = LanguageDetecter.IsJapanese ? "？？？" : "???";
				CharacterDescriptionText.text = LanguageDetecter.IsJapanese ? "？？？？？" : "?????";

				// Hides the Image on the animator manager's object, so no picture of an unfound
				// character is shown.
				CharacterAnimatorControllerManager.gameObject.GetComponent<Image>().enabled = false;
				Lamp.sprite = LampEmptySprite;
			}


			// The unlock condition is shown for found and unfound characters alike.
			ConditionText.text = chara.GetConditions();
		}

	}
}
