/*
 * Shows one numbered dialogue entry by joining its lines and sizing its layout slot to the number
 * of lines.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace naichilab
{
	public class ZukanItemInitializer_Serihu : MonoBehaviour
	{
		[SerializeField]
		private LayoutElement LayoutElement;
		[SerializeField]
		private TextMeshProUGUI title;
		[SerializeField]
		private TextMeshProUGUI text;

		public void Initialize(int messageNo, IEnumerable<string> messages)
		{
			this.title.text = string.Format("No. {0}", messageNo);
			string joinedText = string.Join(Environment.NewLine, messages.ToArray<string>());
			this.text.text = joinedText;
			int lineCount = this.CountLines(joinedText);
			// Each line adds 35 units to a base of 85, so three lines give 85 + 35 × 3 = 190.
			this.LayoutElement.preferredHeight = 85 + 35 * lineCount;
		}

		/// <summary>
		/// Counts the lines that ReadLine returns. An empty string gives 0, and a message with its
		/// own line breaks counts as several lines.
		/// </summary>
		private int CountLines(string txt)
		{
			int lineCount = 0;
			using (StringReader stringReader = new StringReader(txt))
			{
				while (stringReader.Peek() > -1)
				{
					stringReader.ReadLine();
					lineCount++;
				}
			}
			return lineCount;
		}
	}
}
