/*
 * Pairs tab buttons with panels. Start caches each button's Image, binds its click to that tab's
 * index and refreshes the panel's scroll view, then selects the default tab. A click swaps the
 * button sprites, shows only the chosen label and brings that panel to the front. A sound plays
 * only when the selection actually changes.
 */
using naichilab;
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace naichilab
{
	public class ZukanTab : MonoBehaviour
	{
		/// <summary>
		/// btnImage is hidden in the inspector because Start fills it from the button.
		/// </summary>
		[Serializable]
		public class ButtonAndPanel
		{
			[SerializeField]
			public Button Button;
			[HideInInspector]
			public Image btnImage;
			[SerializeField]
			public Sprite OnImage;
			[SerializeField]
			public Sprite OffImage;
			[SerializeField]
			public TextMeshProUGUI LabelText;
			[SerializeField]
			public RectTransform Panel;
		}

		[SerializeField]
		private List<ButtonAndPanel> ButtonAndPanels;
		[SerializeField]
		private int DefaultActivePanelIndex;

		/// <summary>
		/// The value -1 means nothing is selected. Start sets the default index before the first
		/// click, so the opening selection plays no sound.
		/// </summary>
		private int currentIdx = -1;

		private void Start()
		{
			for (int i = 0; i < this.ButtonAndPanels.Count; i++)
			{
				// Copying i gives each listener its own index. A for loop shares one variable, so
				// capturing i directly would make every listener see the final count.
				int index = i;
				ZukanTab.ButtonAndPanel buttonAndPanel = this.ButtonAndPanels[i];
				buttonAndPanel.btnImage = buttonAndPanel.Button.GetComponent<Image>();
				buttonAndPanel.Button.onClick.AddListener(delegate()
				{
					this.OnTabButtonClick(index);
				});
				buttonAndPanel.Panel.anchoredPosition = new Vector2(0f, buttonAndPanel.Panel.anchoredPosition.y);
				// Every panel needs a ScrollRect below it, or the next line throws. Turning its
				// object off and on again fires its disable and enable callbacks.
				ScrollRect scrollRect = buttonAndPanel.Panel.GetComponentInChildren<ScrollRect>();
				scrollRect.gameObject.SetActive(false);
				scrollRect.gameObject.SetActive(true);
			}
			this.currentIdx = this.DefaultActivePanelIndex;
			this.OnTabButtonClick(this.DefaultActivePanelIndex);
		}

		private void OnTabButtonClick(int clickedIdx)
		{
			if (this.currentIdx != clickedIdx)
			{
				SingletonMonoBehaviour<SeManager>.Instance.Play("TabButton");
			}
			Debug.Log("clicked " + clickedIdx.ToString());
			for (int i = 0; i < this.ButtonAndPanels.Count; i++)
			{
				Debug.Log(i);
				ZukanTab.ButtonAndPanel buttonAndPanel = this.ButtonAndPanels[i];
				if (i == clickedIdx)
				{
					Debug.Log(buttonAndPanel.Button.gameObject.name + " Clicked.");
					buttonAndPanel.btnImage.sprite = buttonAndPanel.OnImage;
					// Panels are never hidden. The chosen one is drawn over its siblings because
					// it is last in sibling order. An index outside the list leaves every tab off.
					buttonAndPanel.Panel.SetAsLastSibling();
					buttonAndPanel.LabelText.enabled = true;
				}
				else
				{
					buttonAndPanel.btnImage.sprite = buttonAndPanel.OffImage;
					buttonAndPanel.LabelText.enabled = false;
				}
			}
			this.currentIdx = clickedIdx;
		}
	}
}
