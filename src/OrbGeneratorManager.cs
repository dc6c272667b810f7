/*
 * Builds four orb sources as child objects in Awake and wires each to this manager as its parent.
 * From then on it forwards calls to all of them: caps from OrbNumber, clearing, visibility, and
 * saving and restoring counts. Standard orbs get a random position and obey the cap. Event and
 * reward orbs use the caller's position and force creation. The manager also supplies the prefab,
 * the on/off switch the sources poll every frame, and the goal position.
 */
namespace naichilab
{
    using System.Collections.Generic;
    using UnityEngine;

    public class OrbGeneratorManager : MonoBehaviour, IOrbGeneratorManager
    {
        /// <summary>
        /// Null until LoadOrbPrefab runs or it is assigned in the scene. While it is null, sources
        /// log an error and spawn nothing.
        /// </summary>
        public GameObject orbPrefab;
        private OrbGenerator StandardOrbGenerator;
        private OrbGenerator EventBonusOrbGenerator;
        private OrbGenerator FieldChangeBonusOrbGenerator;
        private OrbGenerator RewardBonusOrbGenerator;

        private Vector3 Goal = new Vector3(178, 435, 0); // タルからの距離から計算。

        /// <summary>
        /// Fixed order used by every loop over the sources. Awake must set the four fields before
        /// any of these loops runs.
        /// </summary>
        private IEnumerable<OrbGenerator> AllGenerators
        {
            get
            {
                yield return this.StandardOrbGenerator;
                yield return this.EventBonusOrbGenerator;
                yield return this.FieldChangeBonusOrbGenerator;
                yield return this.RewardBonusOrbGenerator;
            }
        }

        /// <summary>
        /// Starts true, so queued orbs are produced from the first frame unless IsGenerating(false)
        /// is called.
        /// </summary>
        private bool isGenerating = true;

        public OrbGenerator GetRewardBonusOrbGenerator()
        {
            return this.RewardBonusOrbGenerator;
        }

        /// <summary>
        /// Counts are passed in the same order as the OrbNumber constructor parameters.
        /// </summary>
        public OrbNumber GetOrbNumber()
        {
            return new OrbNumber(this.StandardOrbGenerator.CurrentOrbNumber, this.EventBonusOrbGenerator.CurrentOrbNumber, this.FieldChangeBonusOrbGenerator.CurrentOrbNumber, this.RewardBonusOrbGenerator.CurrentOrbNumber);
        }

        private void Awake()
        {
            // These GameObject names are also the save keys, and GenerateUpToLastSaved checks the
            // FieldChangeBonus name. Renaming them changes which saved values are found.
            this.StandardOrbGenerator = new GameObject("OrbGenerator_Standard").AddComponent<OrbGenerator_Standard>();
            this.EventBonusOrbGenerator = new GameObject("OrbGenerator_EventBonus").AddComponent<OrbGenerator_EventBonus>();
            this.FieldChangeBonusOrbGenerator = new GameObject("OrbGenerator_FieldChangeBonus").AddComponent<OrbGenerator_FieldChangeBonus>();
            this.RewardBonusOrbGenerator = new GameObject("OrbGenerator_RewardBonus").AddComponent<OrbGenerator_RewardBonus>();

            foreach (var generator in this.AllGenerators)
            {
                generator.transform.parent = this.transform;
                generator.transform.localPosition = Vector3.zero;
                // Sources read Parent in Update, so this wiring must happen before they first
                // update. Awake satisfies that.
                generator.Parent = this;
            }
        }

        private void Start()
        {
            // Replaces the initial value with one offset by the ad banner height. E.g. a height of
            // 50 gives y = 488, and z becomes 0.
            this.Goal = new Vector3(178, 568 - AdSizeUtil.GetAdMobHeight() - 30);
        }

        public void IsGenerating(bool value)
        {
            this.isGenerating = value;
        }

        public bool IsGenerating()
        {
            return this.isGenerating;
        }

        /// <summary>
        /// Only assigns caps. Orbs already above a lower cap stay until removed.
        /// </summary>
        public void SetMaxOrbNumber(OrbNumber maxOrbNumber)
        {
            this.StandardOrbGenerator.MaxOrbNumber = maxOrbNumber.StandardOrb;
            this.EventBonusOrbGenerator.MaxOrbNumber = maxOrbNumber.EventOrb;
            this.FieldChangeBonusOrbGenerator.MaxOrbNumber = maxOrbNumber.FieldChangeOrb;
            this.RewardBonusOrbGenerator.MaxOrbNumber = maxOrbNumber.RewardOrb;
        }

        public GameObject GetOrbPrefab()
        {
            return this.orbPrefab;
        }

        /// <summary>
        /// Loads from the Resources folder. A missing asset is logged and leaves the prefab null.
        /// </summary>
        public void LoadOrbPrefab()
        {
            GameObject orbPrefab = Resources.Load<GameObject>("Prefabs/Orb");

            if (orbPrefab == null)
            {
                MyLogger.LogError("Resources/Prefabs/Orb is missing.");
            }

            this.orbPrefab = orbPrefab;
        }

        public void GenerateStandardOrb()
        {
            // Not force-created, so the request is dropped when the standard source is full.
            this.StandardOrbGenerator.AddGenerateQueue(new OrbQueueInfo(OrbUtil.GetRandomOrbPos(), false, OrbInitialMoveType.Natual));
        }

        public void GenerateEventOrb(Vector3 initialPos)
        {
            // Force-created with the Event initial move, so it spawns even when the source is
            // full.
            this.EventBonusOrbGenerator.AddGenerateQueue(new OrbQueueInfo(initialPos, true, OrbInitialMoveType.Event));
        }

        public void GenerateRewardOrb(Vector3 initialPos)
        {
            this.RewardBonusOrbGenerator.AddGenerateQueue(new OrbQueueInfo(initialPos, true, OrbInitialMoveType.Event));
        }

        public void RemoveOrb(Orb orb)
        {
            // Finds the owning source by walking up from the orb. This works because orbs are
            // instantiated as children of their source.
            var generator =  orb.GetComponentInParent<OrbGenerator>();
            generator.RemoveOrb(orb);
        }

        public void ClearOrbs()
        {
            foreach (var generator in this.AllGenerators)
            {
                generator.ClearOrbs();
            }
        }

        public void SetOrbVisible(bool value)
        {
            foreach (var generator in this.AllGenerators)
            {
                generator.SetOrbVisible(value);
            }
        }

        public Vector3 GetGoalPos()
        {
            return this.Goal;
        }

        /// <summary>
        /// Each source works out and queues its own shortfall. The orbs appear later through each
        /// source's Update.
        /// </summary>
        public void GenerateUpToLastSaved()
        {
            foreach (var generator in this.AllGenerators)
            {
                generator.GenerateUpToLastSaved();
            }
        }

        public void SaveCurrentOrbCount()
        {
            foreach (var generator in this.AllGenerators)
            {
                generator.SaveCurrentOrbCount();
            }
        }
    }
}
