/*
 * Shows, hides and pins the growing character, applies status offsets through ChangeParameter, and
 * hides its effect.
 */
using UnityEngine;

namespace naichilab
{
    /// <summary>
    /// 育成中のキャラクターの表示とステータスを操作するためのインターフェース
    /// </summary>
    public interface ICharacterManager
    {
        void ShowCharacter();
        void HideCharacter();

        void FixPosition(Vector2 pos);
        void ResetPosition();

        CharacterStatus ChangeParameter(CharacterStatus offset);

        void HideEffect();
    }
}
