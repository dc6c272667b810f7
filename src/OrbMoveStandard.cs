/*
 * Standard orb motion: one random upward-half launch with impulse 100 at Start.
 */
namespace naichilab
{
    using UnityEngine;

    public class OrbMoveStandard : OrbMove
    {
        private void Start()
        {
            this.ChangeSpeed(100);
        }
    }
}
