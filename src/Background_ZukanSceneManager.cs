/*
 * On Start, asks the scene's BgmManager to play the Zukan track on loop. Nothing in this class
 * reads Debug_AllOpen.
 */
using UnityEngine;

namespace naichilab
{
    /// <summary>
    /// 図鑑シーンのマネージャー。図鑑の曲を流す。
    /// デバッグモードではDebug_AllOpenで図鑑をすべて開いた状態で表示できる。
    /// </summary>
    public class Background_ZukanSceneManager : SingletonMonoBehaviour<Background_ZukanSceneManager>
    {
        [Tooltip("デバッグモードの時、未発見のものも含めてすべて表示する")]
        public bool Debug_AllOpen = false;

        void Start()
        {
            SingletonMonoBehaviour<BgmManager>.Instance.Play(NameBGM.Zukan, true);
        }
    }
}
