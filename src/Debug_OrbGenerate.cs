/*
 * When AutoStartGenerating is ticked, starts orb generation as soon as the scene starts, with a
 * 0.1 s interval and a cap of 20 in each of the four OrbNumber arguments.
 */
namespace naichilab
{
    public class Debug_OrbGenerate : UnityEngine.MonoBehaviour
    {
        #region Serialize Field

        [UnityEngine.SerializeField]
        private bool AutoStartGenerating;

        #endregion

        #region MonoBehaviour

        private void Start()
        {
            if (AutoStartGenerating)
            {
                GameManager.Instance.OrbGenerator.SetMaxOrbNumber(new OrbNumber(20, 20, 20, 20));
                GameManager.Instance.OrbGenerateTimer.SetInterval(0.1f);
                // The generator is attached to the timer before generating is enabled;
                // EnableGenerating always receives true here, because this block runs only when
                // the flag is set.
                GameManager.Instance.OrbGenerateTimer.SetOrbGenerator(GameManager.Instance.OrbGenerator);
                GameManager.Instance.OrbGenerateTimer.EnableGenerating(AutoStartGenerating);
            }
        }

        #endregion
    }
}
