/*
 * Builds a share message for the current situation and shares it with the store URL and a fresh
 * screenshot. The message is in Japanese or English, chosen by LanguageDetecter.IsJapanese. Each
 * public share method only composes text and starts the CaptureAndShare coroutine. That coroutine
 * deletes the old screenshot, captures at end of frame, waits for the file and then calls
 * SocialConnector.Share. The capturing flag keeps a second request from starting while one is in
 * progress.
 */
using System.Collections;
using System.IO;
using UnityEngine;

namespace naichilab
{
    /// <summary>
    /// ソーシャルプロモーションを行う。
    /// 画面をキャプチャして、その場面に合った文章と一緒にシェアする。ストアやプライバシーポリシーのページも開く。
    /// </summary>
    public class SocialConnectorAdapter : MonoBehaviour
    {
        private const string SCREENSHOT_FILE_NAME = "screenshot.png";

        [SerializeField]
        [Tooltip("ストアのページ。シェアの文章にも付ける")]
        private string StoreUrl;

        [SerializeField]
        [Tooltip("プライバシーポリシーのページ")]
        private string PrivacyPolicyUrl;

        private bool capturing = false;

        /// <summary>
        /// イベント中のシェア
        /// </summary>
        public void CaptureAndShareEvent()
        {
            string text = LanguageDetecter.IsJapanese ?
                "むすこに できごとが おきました。どうする？" :
                "Something happened to the boy. What should I do?";
            StartCoroutine(CaptureAndShare(text));
        }

        /// <summary>
        /// 惑星ウィンドウでのシェア
        /// </summary>
        public void CaptureAndShareGameClear()
        {
            string text = LanguageDetecter.IsJapanese ?
                "むすこが わくせいを つくりました！" :
                "The boy made his own planet!";
            StartCoroutine(CaptureAndShare(text));
        }

        /// <summary>
        /// 通常時のシェア。今いるフィールドと、むすこの姿を添える
        /// </summary>
        public void CaptureAndShareNormal()
        {
            // The message names the last selected field and the current character, both looked up
            // when the share is requested.
            string fieldName = CharacterUtil.GetFieldName(GameManager.Instance.SaveData.LastSelectedField());
            string characterName = GameManager.Instance.CharacterScriptableObjectManager.GetCurrentCharacter().GetCharacterName();
            string text = LanguageDetecter.IsJapanese ?
                string.Format("{0} の むすこは {1} に います。", characterName, fieldName) :
                string.Format("My boy in his {0} form is at {1}.", characterName, fieldName);
            StartCoroutine(CaptureAndShare(text));
        }

        /// <summary>
        /// 進化した時のシェア
        /// </summary>
        public void CaptureAndShareEvolved(CharacterScriptableObject character)
        {
            string text = LanguageDetecter.IsJapanese ?
                string.Format("むすこの みためが {0} に なりました！", character.GetCharacterName()) :
                string.Format("The boy grew into his {0} form!", character.GetCharacterName());
            StartCoroutine(CaptureAndShare(text));
        }

        public void OpenStore()
        {
            OpenUrl(StoreUrl);
        }

        public void OpenPrivacyPolicy()
        {
            OpenUrl(PrivacyPolicyUrl);
        }

        private void OpenUrl(string url)
        {
            // An empty or unset inspector URL is logged and nothing opens.
            if (string.IsNullOrEmpty(url))
            {
                Debug.LogWarning("SocialConnectorAdapter : URL is not set.");
                return;
            }

            Application.OpenURL(url);
        }

        /// <summary>
        /// 描画が終わるのを待ってから画面をキャプチャし、シェアする
        /// </summary>
        private IEnumerator CaptureAndShare(string text)
        {
            // 連打で何度もシェアしない
            if (capturing)
            {
                // A request made while capturing is dropped, not queued.
                yield break;
            }
            capturing = true;

            string imagePath = Path.Combine(Application.persistentDataPath, SCREENSHOT_FILE_NAME);
            if (File.Exists(imagePath))
            {
                // Deleting the old file lets the wait below see only the new capture.
                File.Delete(imagePath);
            }

            // Waiting for end of frame captures the fully rendered frame.
            yield return new WaitForEndOfFrame();
            // Only the file name is passed; imagePath expects the capture under
            // persistentDataPath.
            ScreenCapture.CaptureScreenshot(SCREENSHOT_FILE_NAME);

            // キャプチャのファイルが書き出されるまで待つ
            float timeout = Time.time + 3f;
            // Waits at most about 3 seconds of game time; on timeout sharing still goes ahead with
            // imagePath.
            while (!File.Exists(imagePath) && Time.time < timeout)
            {
                yield return null;
            }

            SocialConnector.Share(text, StoreUrl, imagePath);
            capturing = false;
        }
    }
}
