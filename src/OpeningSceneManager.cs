/*
 * Runs the prologue. Start plays the opening BGM, and a coroutine sends the four lines for the
 * saved language, plus a trailing empty page, to the message window. Each page feed advances
 * currentTextIndex and slides in the image panel that ImageIndexes maps to that page. Finishing
 * the text or pressing skip loads the initial scene. OnPageChanged and OnWriteCompleted are the
 * public, argument-free handlers for page feeds and completion.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace naichilab
{
	/// <summary>
	/// プロローグのセリフ進行を制御するクラス
	/// </summary>
	public class OpeningSceneManager : SingletonMonoBehaviour<OpeningSceneManager>
	{
		/// <summary>
		/// 表示するプロローグのセリフ一覧
		/// </summary>
		[SerializeField, Multiline]
		string text01;
		[SerializeField, Multiline]
		string text02;
		///不気味な欲求が、不気味な声が、さいあくの眠りに誘おうとしている・・・
		[SerializeField, Multiline]
		string text03;
		[SerializeField, Multiline]
		string text04;

		/// <summary>
		/// 表示するプロローグのセリフ一覧（英語版）
		/// </summary>
		[SerializeField, Multiline]
		string text01en;
		[SerializeField, Multiline]
		string text02en;
		///不気味な欲求が、不気味な声が、さいあくの眠りに誘おうとしている・・・
		[SerializeField, Multiline]
		string text03en;
		[SerializeField, Multiline]
		string text04en;

		[SerializeField]
		List<RectTransform> imagePanels;

		[SerializeField]
		List<int> ImageIndexes;

		[SerializeField]
		MessageWindow window;

		int currentTextIndex;

		void Start()
		{
			SingletonMonoBehaviour<BgmManager>.Instance.Play(NameBGM.Opening, true);
			StartCoroutine(Opening());
		}

		IEnumerator Opening()
		{
			// The Japanese comment notes that quitting Unity raises an error without this
			// one-frame wait.
			yield return new WaitForEndOfFrame() ;	// これ入れないとUnity終了時にエラーになる。

			var textList = new List<string>();
			if(LanguageDetecter.IsJapanese)
			{
				textList.Add(text01);
				textList.Add(text02);
				textList.Add(text03);
				textList.Add(text04);
			}
			else
			{
				textList.Add(text01en);
				textList.Add(text02en);
				textList.Add(text03en);
				textList.Add(text04en);
			}

			// The empty string becomes a one-space page in MessageWindow; since the last page gets
			// no tap wait, this keeps the fourth line on screen until a tap.
			textList.Add(string.Empty);

			// Shows the panel for index 0 before the first page prints.
			ShowImagePanel();
			window.WriteStart(textList);
		}

		/// <summary>
		/// 現在のセリフに対応するインデックスの画像を表示する
		/// </summary>
		void ShowImagePanel()
		{
			// An index past the end of ImageIndexes, or a panel index past the end of imagePanels,
			// leaves the current panel in place; e.g. with 4 entries the fifth page (index 4)
			// changes nothing.
			if (ImageIndexes.Count - 1 < currentTextIndex)
			{
				return;
			}
			var index = ImageIndexes[currentTextIndex];

			if (imagePanels.Count - 1 < index)
			{
				return;
			}

			for (int i = 0; i < imagePanels.Count; i++)
			{
				var panel = imagePanels[i];
				if(i == index)
				{
					panel.anchoredPosition = new Vector2(0, 0);
				}
				else
				{
					// The other panels are moved 640 units left of their anchor rather than
					// deactivated.
					panel.anchoredPosition = new Vector2(-640, 0);
				}
			}
		}

		/// <summary>
		/// メッセージウインドウのページが切り替わった時のイベントメソッド
		/// </summary>
		public void OnPageChanged()
		{
			currentTextIndex++;

			ShowImagePanel();
		}

		/// <summary>
		/// メッセージウインドウの表示が完了した時のイベントメソッド
		/// </summary>
		public void OnWriteCompleted()
		{
			SingletonMonoBehaviour<GameManager>.Instance.SceneSwitcher.LoadInitialScene();
		}

		public void OnSkipButtonPressed()
		{
			SingletonMonoBehaviour<GameManager>.Instance.SceneSwitcher.LoadInitialScene();
		}
	}
}
