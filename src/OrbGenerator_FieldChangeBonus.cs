/*
 * Source using the base interval of 0, draining its queue each frame.
 */
namespace naichilab
{
    using UnityEngine;

    public class OrbGenerator_FieldChangeBonus : OrbGenerator
    {

    }
}
