/*
 * Read-only spawn request: a position relative to the source, whether to bypass the cap, and which
 * motion component to attach after spawning.
 */
namespace naichilab
{
    using UnityEngine;

    public class OrbQueueInfo
    {
        public OrbQueueInfo(Vector3 initialPos, bool isForceCreate, OrbInitialMoveType initialMove)
        {
            InitialPos = initialPos;
            IsForceCreate = isForceCreate;
            InitialMove = initialMove;
        }

        public Vector3 InitialPos { get; private set; }

        public bool IsForceCreate { get; private set; }

        public OrbInitialMoveType InitialMove { get; private set; }

    }
}
