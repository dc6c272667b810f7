/*
 * Base for the managers of background scenes: on Start it checks whether the Common scene is
 * loaded and, if not, loads Common on top so the background scene can run by itself. Subclasses
 * only supply which scene they are.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

namespace naichilab
{
    /// <summary>
    /// フィールド背景シーンのマネージャーの基底クラス。
    /// 背景シーンだけを再生した時（エディタでの確認用）は、Commonシーンを追加で読み込んでゲームを動かす。
    /// </summary>
    public abstract class BackgroundSceneManagerBase : MonoBehaviour
    {
        private const string COMMON_SCENE_NAME = "Common";

        /// <summary>
        /// このマネージャーが置かれているシーン
        /// </summary>
        protected abstract Scenes GetCurrentScene();

        void Start()
        {
            // GetCurrentScene is used here only to build the log text.
            string sceneName = GetCurrentScene().ToString();

            // Commonと一緒に読み込まれていれば何もしない
            if (SceneManager.GetSceneByName(COMMON_SCENE_NAME).isLoaded)
            {
                MyLogger.Log(sceneName + " loaded.");
                return;
            }

            Debug.Log(string.Format("{0} is played alone. Load {1}.", sceneName, COMMON_SCENE_NAME));
            // Additive mode keeps this background scene loaded; Single mode would unload it in
            // favour of Common.
            SceneManager.LoadScene(COMMON_SCENE_NAME, LoadSceneMode.Additive);
        }
    }
}
