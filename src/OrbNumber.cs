/*
 * Carries one count per orb source. It serves both for the caps passed to SetMaxOrbNumber and for
 * the live counts from GetOrbNumber. The parameterless constructor leaves all four at 0.
 */
namespace naichilab
{
    using UnityEngine;

    public class OrbNumber
    {
        public int StandardOrb;
        public int EventOrb;
        public int FieldChangeOrb;
        public int RewardOrb;

        public OrbNumber()
        {
        }

        public OrbNumber(int standardOrb, int eventOrb, int fieldChangeOrb, int rewardOrb)
        {
            this.StandardOrb = standardOrb;
            this.EventOrb = eventOrb;
            this.FieldChangeOrb = fieldChangeOrb;
            this.RewardOrb = rewardOrb;
        }
    }
}
