/*
 * Event orb motion: one upward-half launch with impulse 500 at Start.
 */
namespace naichilab
{
    using UnityEngine;

    public class OrbMoveEvent : OrbMove
    {
        private void Start()
        {
            this.ChangeSpeed(500);
        }
    }
}
