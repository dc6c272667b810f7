namespace naichilab
{
    /// <summary>
    /// キャラクターの成長段階。成長するほど値が大きいので大小で比較できる
    /// </summary>
    public enum CharacterGrowthStage
    {
        c10_Zidou,      // じどう（たまご）
        c20_Younen,     // ようねん
        c30_Shonen,     // しょうねん
        c40_Seinen,     // せいねん
    }
}
