/*
 * Paged help dialog. Awake wires the three buttons and shows the first page. Every later page
 * change goes through ShowCurrentPage, which activates only the page at currentPageIdx, writes the
 * "n / total" label, sets whether Prev is usable and picks the Next label. The navigation handlers
 * only move currentPageIdx. On the last page, the Next button switches role and closes the dialog
 * through the GameManager's SceneSwitcher, just as the Close button does.
 */
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace naichilab
{
    public class HelpWindow : MonoBehaviour
	{
        [SerializeField]
        private List<RectTransform> Pages = new List<RectTransform>();
        [SerializeField]
        private Button PrevButton = null;
        [SerializeField]
        private Button NextButton = null;
        [SerializeField]
        private TextMeshProUGUI NextButtonText = null;
        [SerializeField]
        private TextMeshProUGUI PageNumText = null;
        [SerializeField]
        private Button CloseButton = null;

        private int currentPageIdx = 0;
        

        private void Awake()
        {
            // 親のサイズが変更されたときに　Webから呼ぶと表示位置ズレるので
            for(int i = 0; i < Pages.Count; i ++)
            {
                // Puts each page exactly on its anchors so all pages share one spot; the Japanese
                // comment notes they appear shifted when opened from the web after the parent is
                // resized.
                Pages[i].gameObject.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
            }
            PrevButton.onClick.AddListener(OnPrevButtonPressed);
            NextButton.onClick.AddListener(OnNextButtonPressed);
            CloseButton.onClick.AddListener(OnCloseButtonPressed);
            // Resetting to 0 and calling ShowCurrentPage here hides every page but the first
            // before the window is seen.
            currentPageIdx = 0;
            ShowCurrentPage();
        }

        private bool hasPrevPage
        {
            get
            {
                return currentPageIdx > 0;
            }
        }
        private bool hasNextPage
        {
            get
            {
                // With 3 pages this is true only for indexes 0 and 1; with an empty list Count - 1
                // is -1, so it is false.
                return currentPageIdx < Pages.Count - 1;
            }
        }

        private void ShowCurrentPage()
        {
            for(int i = 0; i < Pages.Count; i ++)
            {
                Pages[i].gameObject.SetActive(currentPageIdx == i);
            }
            // Shows a 1-based position, e.g. index 1 of 3 pages reads "2 / 3".
            PageNumText.text = string.Format("{0} / {1}", currentPageIdx + 1, Pages.Count);

            PrevButton.interactable = hasPrevPage;
            if(LanguageDetecter.IsJapanese)
            {
                // On the last page the label says close, matching OnNextButtonPressed, which
                // closes the dialog in that case.
                NextButtonText.text = hasNextPage ? "つぎへ" : "とじる";
			}
            else
            {
                NextButtonText.text = hasNextPage ? "Next" : "Close";
            }
        }
        private void OnPrevButtonPressed()
        {
            SingletonMonoBehaviour<SeManager>.Instance.Play(NameSE.button);
            // No lower bound check is done here; the index cannot go below 0 only because
            // PrevButton is made non-interactable at index 0.
            currentPageIdx--;
            ShowCurrentPage();
        }

        private void OnNextButtonPressed()
        {
            // Only the page-advance branch plays the button sound; closing from the last page
            // plays none here.
            if(hasNextPage)
            {
                SingletonMonoBehaviour<SeManager>.Instance.Play(NameSE.button);
                currentPageIdx ++;
                ShowCurrentPage();
            }
            else
            {
                SingletonMonoBehaviour<GameManager>.Instance.SceneSwitcher.CloseDialog();
            }
        }

        public void OnCloseButtonPressed()
        {
            SingletonMonoBehaviour<GameManager>.Instance.SceneSwitcher.CloseDialog();
        }
    }
}
