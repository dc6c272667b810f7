/*
 * Adds to the orb total held in save data, then asks the front UI and the scene switcher to
 * refresh so both show the new count.
 */
using UnityEngine;
using TMPro;

namespace naichilab
{
	/// <summary>
	/// オーブの増減を管理
	/// </summary>
    public class OrbCounter : MonoBehaviour, IOrbCounter
    {
        public void Add()
        {
            Add(1);
        }

        public void Add (int count)
        {
            // A negative count lowers the total; no lower bound is checked here.
            int currentCount = SingletonMonoBehaviour<GameManager>.Instance.SaveData.PossessionOrb();
            currentCount += count;
            SingletonMonoBehaviour<GameManager>.Instance.SaveData.PossessionOrb(currentCount);

            SingletonMonoBehaviour<GameManager>.Instance.FrontUIManager.UpdateOrbCount();
            SingletonMonoBehaviour<GameManager>.Instance.SceneSwitcher.UpdateEvoInfo();
        }
    }
}
