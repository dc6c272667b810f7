/*
 * Lets a debug scene be played on top of whatever scenes are open. On start it optionally resets
 * the world-serihu counters in the save data. It then unloads every loaded scene except Common and
 * Debug_AnyScene and, once all unloads have finished, switches to the Field window.
 */
using System.Collections.Generic;
using System.Linq;

namespace naichilab
{
    /// <summary>
    /// どのシーンでも再生出来る用であること。
    /// </summary>
    public class Debug_AnySceneManager : UnityEngine.MonoBehaviour
    {
        #region Serialize Field

        [UnityEngine.SerializeField]
        private bool DebugWorldSerihu;

        #endregion

        /// <summary>
        /// Names of the scenes kept loaded; the iterator runs again for each Contains check.
        /// </summary>
        private IEnumerable<string> liveScenes
        {
            get
            {
                yield return "Common";
                yield return "Debug_AnyScene";
            }
        }

        private void Start()
        {
            // With the flag set, WorldSerihuLastNumber becomes 0 and EventPlayCount 70, the same
            // values Debug_WorldSerihuSceneManager writes.
            if (DebugWorldSerihu)
            {
                GameManager.Instance.SaveData.WorldSerihuLastNumber = 0;
                GameManager.Instance.SaveData.EventPlayCount = 70;
            }


            StartCoroutine(UnloadAdditionalScenes());

        }

        private System.Collections.IEnumerator UnloadAdditionalScenes()
        {
            // Names are collected before any unload starts, because unloading changes the loaded
            // scene count and the indices GetSceneAt uses.
            int sceneCount = UnityEngine.SceneManagement.SceneManager.sceneCount;
            var activeSceneNames = new List<string>();
            for (int i = 0; i < sceneCount; i++)
            {
                var scene = UnityEngine.SceneManagement.SceneManager.GetSceneAt(i);
                activeSceneNames.Add(scene.name);
            }

            var asyncOperations = new List<UnityEngine.AsyncOperation>();
            foreach (var name in activeSceneNames.Where(name => !liveScenes.Contains(name)))
            {
                var operation = UnityEngine.SceneManagement.SceneManager.UnloadSceneAsync(name);
                asyncOperations.Add(operation);
            }

            // Polls every 0.1 s. With nothing to unload the list is empty, Any returns false, and
            // the switch to Field happens at once.
            while (asyncOperations.Any(ao => !ao.isDone))
            {
                // アンロードが終わるまでループを回す
                yield return new UnityEngine.WaitForSeconds(0.1f);
            }

            // フィールドに遷移
            GameManager.Instance.SceneSwitcher.ChangeWindow(Windows.Field);
        }
    }
}
