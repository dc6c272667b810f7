/*
 * Plays a logo sequence. A coroutine puts each sprite into the Image, while OnGUI draws a
 * full-screen fadeColor overlay whose alpha the coroutine drives through fade-in, hold and
 * fade-out for each logo. Update sets touched on any touch or click, which cuts every remaining
 * phase of the current logo short. After the last logo, the overlay is left opaque and GameManager
 * is told the logo display ended.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace naichilab
{
	[RequireComponent(typeof(Image))]
	public class LogoViewer : MonoBehaviour
	{
		[SerializeField]
		[Tooltip("表示するロゴ画像を指定します。")]
		List<Sprite> LogoImages = new List<Sprite>();

		[SerializeField]
		[Tooltip("各ロゴを表示する時間を指定します。")]
		[Range(0.1f, 5.0f)]
		float DisplayTime = 2f;

		[SerializeField]
		[Tooltip("ロゴとロゴの移り変わりに要する時間を指定します。")]
		[Range(0.1f, 5.0f)]
		float TransitionTime = 1f;

		[SerializeField]
		Color fadeColor = Color.black;

		float fadeAlpha;
		bool touched;

		void Start()
		{
			StartCoroutine(TransImage());
		}

		void Update()
		{
			if (Input.touchCount > 0 || Input.GetMouseButtonDown(0)) {
				touched = true;
			}
		}

		public void OnGUI()
		{
			// Runs on every GUI event, so the overlay follows fadeAlpha each frame; alpha 1 hides
			// the logo entirely.
			fadeColor.a = fadeAlpha;
			GUI.color = fadeColor;
			GUI.DrawTexture(new Rect(0f, 0f, Screen.width, Screen.height), Texture2D.whiteTexture);
		}

		IEnumerator TransImage()
		{
			if(Application.isShowingSplashScreen)
			{
				yield return new WaitForSeconds(0.1f);
			}

			var img = GetComponent<Image>();

			fadeAlpha = 1f;

			foreach(var sprite in LogoImages)
			{
				// Cleared for each logo, so a tap skips only the logo that was showing.
				touched = false;

				img.sprite = sprite;

				float time = 0;
				while (time <= TransitionTime && !touched) {
					fadeAlpha = Mathf.Lerp(1f, 0f, time / TransitionTime);
					time += Time.deltaTime;
					yield return 0;
				}
				time = 0;
				while (time <= DisplayTime && !touched) {
					time += Time.deltaTime;
					yield return 0;
				}

				time = 0;
				while (time <= TransitionTime && !touched) {
					fadeAlpha = Mathf.Lerp(0f, 1f, time / TransitionTime);
					time += Time.deltaTime;
					yield return 0;
				}

			}

			// Forces full cover even if a tap ended the last fade-out early.
			fadeAlpha = 1f;
			SingletonMonoBehaviour<GameManager>.Instance.LogoDisplayEnded();
		}
	}
}
