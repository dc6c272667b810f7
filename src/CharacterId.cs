namespace naichilab
{
    /// <summary>
    /// キャラクターのID。先頭の数字は成長段階と番号
    /// </summary>
    public enum CharacterId
    {
        c11_Tamago,     // たまご
        c21_Himawari,   // ひまわり
        c22_Tsukushi,   // つくし
        c31_Masaru,     // まさる
        c32_Jimmy,      // じみー
        c33_Fujitsubo,  // 富士壺
        c41_Taiyo,      // 太陽
        c42_Bunbun,     // ぶんぶん
        c43_Hedoro,     // へどろ
        c44_Satori,     // さとり
        c45_Futsuu,     // 普通
    }
}
