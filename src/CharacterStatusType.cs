namespace naichilab
{
    /// <summary>
    /// 育成卵のステータスの種類
    /// </summary>
    public enum CharacterStatusType
    {
        Kappatsu,   // かっぱつ
        Osyaberi,   // おしゃべり
        Positive,   // ポジティブ
        Sunao,      // すなお
        Unique,     // ユニーク
    }
}
