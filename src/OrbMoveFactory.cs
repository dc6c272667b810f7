/*
 * Attaches the motion component for a move type. None and unlisted values add nothing, so the orb
 * also gets none of the gravity that OrbMove applies.
 */
namespace naichilab
{
    using UnityEngine;

    public static class OrbMoveFactory
    {
        public static void AddOrbInitialMoveComponent(Orb o, OrbInitialMoveType t)
        {
            switch (t)
            {
                case OrbInitialMoveType.None:
                    break;
                case OrbInitialMoveType.Natual:
                    o.gameObject.AddComponent<OrbMoveStandard>();
                    break;
                case OrbInitialMoveType.Event:
                    o.gameObject.AddComponent<OrbMoveEvent>();
                    break;
            }
        }
    }
}
