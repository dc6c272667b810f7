/*
 * Prepares the save data and then hands off to the evolution sequence. Depending on two Inspector
 * flags, Start can force the saved character to BeforeEvolution and set every status to a random
 * value within that character's stage maximum. Two seconds later it switches to the Evolution
 * window.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace naichilab
{
    /// <summary>
    /// Debug_EvolutionシーンにアタッチしてDebug_EvolutionShrineシーンと一緒に使って下さい。
    /// Debug_EvolutionShrineシーンに表示されるキャラをダブルタップすると
    /// Debug_EvolutionシーンのこのスクリプトのSetCharacterIdBeforeEvolutionで設定したキャラに切り替わって
    /// Debug_EvolutionシーンのこのスクリプトのRandomizeStatusBeforeEvolutionで設定したステータスにしてシーン遷移します。
    /// 切り替るキャラと元のキャラの点滅を繰り返す時は、ステータスが合致していないので
    /// RandomizeStatusBeforeEvolutionを指定するみたいで下さい。
    /// </summary>
    public class Debug_EvolutionSceneManager : UnityEngine.MonoBehaviour
    {
        #region Serialize Field

        /// <summary>
        /// 進化後がIdで一致すれば通常の進化シーケンスで表示されます。
        /// Idが一致していない時、デバッグモードで表示されます。
        /// </summary>
        [UnityEngine.SerializeField]
        private bool SetCharacterIdBeforeEvolution;

        /// <summary>
        /// Random values run from 0 up to the current character's stage maximum, inclusive.
        /// </summary>
        [UnityEngine.SerializeField]
        private bool RandomizeStatusBeforeEvolution;

        /// <summary>
        /// Used only when SetCharacterIdBeforeEvolution is ticked.
        /// </summary>
        [UnityEngine.SerializeField]
        private CharacterId BeforeEvolution = CharacterId.c11_Tamago;

        #endregion

        #region MonoBehaviour

        private void Start()
        {
            // The id is saved before RandomizeStatus runs, because that method looks up the
            // current character's Stage to get its maximum.
            if (SetCharacterIdBeforeEvolution)
            {
                GameManager.Instance.SaveData.CharacterId(this.BeforeEvolution);
            }

            if (RandomizeStatusBeforeEvolution)
            {
                this.RandomizeStatus();
            }

            StartCoroutine(this.nextScene());
        }

        #endregion

        #region Private

        /// <summary>
        /// Waits 2 seconds, then switches to the Evolution window.
        /// </summary>
        private System.Collections.IEnumerator nextScene()
        {
            yield return new UnityEngine.WaitForSeconds(2.0f);

            GameManager.Instance.SceneSwitcher.ChangeWindow(Windows.Evolution);
        }

        /// <summary>
        /// Same drawing as the debug screen's random button: each status gets a value from 0 to
        /// maxValue inclusive, and the difference from the saved value is applied as an offset.
        /// </summary>
        private void RandomizeStatus()
        {
            var currentValue = GameManager.Instance.SaveData.CharacterStatus();
            var currentCharacter = GameManager.Instance.CharacterScriptableObjectManager.GetCurrentCharacter();
            var maxValue = CharacterUtil.GetMaxStatus(currentCharacter.Stage);

            var randomValue = new CharacterStatus();
            foreach (int i in Enum.GetValues(typeof(CharacterStatusType)))
            {
                var type = (CharacterStatusType)i;
                var val = UnityEngine.Random.Range(0, maxValue + 1);
                randomValue.SetValue(type, val);
            }

            var offset = randomValue - currentValue;
            this.ChangeStatus(offset);
        }

        private void ChangeStatus(CharacterStatus offset)
        {
            GameManager.Instance.CharacterManager.ChangeParameter(offset); // これで実際のセーブデータとステータスバル・キャラクターが更新される
        }

        #endregion
    }
}
