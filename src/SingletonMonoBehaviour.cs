/*
 * Gives each subclass type a static Instance that is found with FindObjectOfType and cached until
 * Unity reports the cached object as null.
 */
using UnityEngine;

namespace naichilab
{
    /// <summary>
    /// シーンに一つだけ置くMonoBehaviourの基底クラス。
    /// Instanceは読み込み済のシーンから探して覚えておき、破棄されていれば探しなおす。
    /// </summary>
    public class SingletonMonoBehaviour<T> : MonoBehaviour where T : MonoBehaviour
    {
        private static T instance;

        public static T Instance
        {
            get
            {
                // 破棄済のオブジェクトもnull扱いになるので、シーンを読み直した後は探しなおす
                if (instance == null)
                {
                    instance = (T)FindObjectOfType(typeof(T));

                    if (instance == null)
                    {
                        // When no object is found, an error is logged and null is returned.
                        Debug.LogError(typeof(T) + " is nothing");
                    }
                }

                return instance;
            }
        }
    }
}
