namespace naichilab
{
    /// <summary>
    /// むすこが過ごすフィールド
    /// </summary>
    public enum Fields
    {
        Home,       // おうち
        Park,       // こうえん
        Sweets,     // スイーツバイキング
        Shrine,     // じんじゃ
        Neon,       // ネオンナイト
    }
}
