/*
 * Fills one event entry of the collection book from the event's data and the player's completion
 * status. For a finished event it shows the field name, title, description, thumbnail and both
 * choice texts in the current language, then unlocks each choice panel's parameter text only if
 * that choice was taken. The lamp sprite records which choices were taken. An unfinished event
 * gets a disabled title button and question-mark placeholders.
 */
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace naichilab
{
	public class ZukanItemInitializer_Event : MonoBehaviour
	{
		[SerializeField]
		private Button EventTitleButton;
		[SerializeField]
		private Image CollapseImage;
		[SerializeField]
		private TextMeshProUGUI FieldNameText;
		[SerializeField]
		private TextMeshProUGUI TitleText;
		[SerializeField]
		private TextMeshProUGUI DescriptionText;
		[SerializeField]
		private Image Thumbnail;
		[SerializeField]
		private Image Lamp;
		[SerializeField]
		private Image SelectionAPanel;
		[SerializeField]
		private TextMeshProUGUI SelectionAText;
		[SerializeField]
		private TextMeshProUGUI SelectionAParamText;
		[SerializeField]
		private Image SelectionBPanel;
		[SerializeField]
		private TextMeshProUGUI SelectionBText;
		[SerializeField]
		private TextMeshProUGUI SelectionBParamText;
		[SerializeField]
		private Sprite LampEmptySprite;
		[SerializeField]
		private Sprite LampLeftSprite;
		[SerializeField]
		private Sprite LampRightSprite;
		[SerializeField]
		private Sprite LampAllSprite;

		public void Initialize(EventScriptableObject ev, EventDoneStatus st)
		{
			if (st.DoneEvent)
			{
				this.EventTitleButton.interactable = true;
				this.FieldNameText.text = CharacterUtil.GetFieldName(ev.Field);
				this.TitleText.text = (LanguageDetecter.IsJapanese ? ev.Title : ev.TitleEN);
				this.DescriptionText.text = (LanguageDetecter.IsJapanese ? ev.Message : ev.MessageEN);
                this.Thumbnail.sprite = ev.Thumbnail;
				// The choice texts are shown even for untaken choices, and only their parameter
				// effects stay hidden. Only Environment.NewLine sequences become spaces, so each
				// choice reads as one line.
				if (LanguageDetecter.IsJapanese)
				{
					this.SelectionAText.text = ev.SelectionA.Replace(Environment.NewLine, " ");
					this.SelectionBText.text = ev.SelectionB.Replace(Environment.NewLine, " ");
				}
				else
				{
					this.SelectionAText.text = ev.SelectionA_EN.Replace(Environment.NewLine, " ");
					this.SelectionBText.text = ev.SelectionB_EN.Replace(Environment.NewLine, " ");
				}
				if (st.DoneSelectionA)
				{
					this.SelectionAPanel.color = Constants.ColorPanelCyan;
					CharacterStatus statusA = ev.GetStatusA();
					this.SelectionAParamText.text = statusA.GetParamText();
					// The lamp is decided by overwriting: A alone ends on left, B alone on right,
					// and both ends on all because the check at the end runs last. If neither was
					// taken, this branch keeps whatever sprite the lamp already had.
					this.Lamp.sprite = this.LampLeftSprite;
				}
				else
				{
					this.SelectionAPanel.color = Constants.ButtonDisabledColor;
					this.SelectionAParamText.text = (LanguageDetecter.IsJapanese ? "？？？" : "???");
				}
				if (st.DoneSelectionB)
				{
					this.SelectionBPanel.color = Constants.ColorPanelCyan;
					CharacterStatus statusB = ev.GetStatusB();
					this.SelectionBParamText.text = statusB.GetParamText();
					this.Lamp.sprite = this.LampRightSprite;
				}
				else
				{
					this.SelectionBPanel.color = Constants.ButtonDisabledColor;
					this.SelectionBParamText.text = (LanguageDetecter.IsJapanese ? "？？？" : "???");
				}
				if (st.DoneSelectionA && st.DoneSelectionB)
				{
					this.Lamp.sprite = this.LampAllSprite;
				}
			}
			else
			{
				// Locking the title button blocks interaction with an entry that has no content.
				this.EventTitleButton.interactable = false;
				this.CollapseImage.color = Constants.ButtonDisabledColor2;
				this.FieldNameText.text = (LanguageDetecter.IsJapanese ? "？？？" : "???");
				this.TitleText.text = (LanguageDetecter.IsJapanese ? "？？？？？？？？" : "????????");
				this.DescriptionText.text = string.Empty;
				this.SelectionAText.text = string.Empty;
				this.SelectionBText.text = string.Empty;
				this.Lamp.sprite = this.LampEmptySprite;
			}
		}
	}
}
