/*
 * Event source that releases one queued orb every 0.05 seconds.
 */
namespace naichilab
{
    using UnityEngine;

    public class OrbGenerator_EventBonus : OrbGenerator
    {
        protected override float GetGenerateInterval()
        {
            return 0.05f;
        }
    }
}
