/*
 * Gets, sets or adds to one int value per CharacterStatusType on the implementing object.
 */
namespace naichilab
{
    /// <summary>
    /// ステータスの種類ごとの値を持つオブジェクトのインターフェース
    /// </summary>
    public interface ICharacterStatus
    {
        void SetValue(CharacterStatusType t, int value);
        int GetValue(CharacterStatusType t);
        void AddValue(CharacterStatusType t, int addValue);
    }
}
