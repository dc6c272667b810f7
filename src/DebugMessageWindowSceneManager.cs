/*
 * Test scene driver that sends five sample pages to a MessageWindow at Start and offers public
 * handlers that log page changes and completion.
 */
namespace naichilab
{
	using UnityEngine;
	using System.Collections.Generic;

	public class DebugMessageWindowSceneManager : MonoBehaviour
	{
		[SerializeField]
		private MessageWindow messageWindow;

		private void Start()
		{
			List<string> text = new List<string>();
			text.Add("テキスト1つめです。あああああああああああああああああああ");
			text.Add("テキスト2つめです。いいいいいいいいいいいいいいいいいいい");
			text.Add("テキスト3つめです。ううううううううううううううううううう");
			text.Add("テキスト4つめです。えええええええええええええええええええ");
			text.Add("テキスト5つめです。おおおおおおおおおおおおおおおおおおお");

			// messageWindow must be assigned in the inspector before Start runs.
			messageWindow.WriteStart(text);
		}

		public void OnPageChanged()
		{
			Debug.Log("page changed");
		}

		public void OnTextWriteCompleted()
		{
			Debug.Log("comp");
		}
	}
}
