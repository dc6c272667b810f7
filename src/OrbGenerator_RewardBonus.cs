/*
 * Reward source releasing at most one queued orb every 0.016 seconds.
 */
namespace naichilab
{
    using UnityEngine;

    public class OrbGenerator_RewardBonus : OrbGenerator
    {
        protected override float GetGenerateInterval()
        {
            return 0.016f;
        }
    }
}
