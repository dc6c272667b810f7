/*
 * Holds one orb source. Queued requests wait until the parent manager allows generation and no
 * world speech is in progress. They then become orb instances under this object, either all at
 * once or one per interval. Each spawn or removal updates the tracked list, and each spawn writes
 * the count to save data keyed by this object's name. GenerateUpToLastSaved later reads that value
 * back to refill the queue. Parent must be set before Update runs, because every frame asks it
 * whether generating is allowed and every spawn asks it for the prefab.
 */
namespace naichilab
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using UnityEngine;

    public class OrbGenerator : MonoBehaviour
    {
        /// <summary>
        /// Time.time of the most recent spawn. It starts at 0, so with a nonzero interval the first
        /// queued orb appears once Time.time passes the interval.
        /// </summary>
        private float lastGeneratedTime;

        public IOrbGeneratorManager Parent { get; set; }

        /// <summary>
        /// Live orbs owned by this source. Its Count is the current number used for the cap and for
        /// the saved value.
        /// </summary>
        private List<Orb> Orbs = new List<Orb>();

        /// <summary>
        /// Pending requests in arrival order. A request is consumed even when the cap blocks it, so
        /// a rejected request is dropped, not retried.
        /// </summary>
        private Queue<OrbQueueInfo> generateQueue = new Queue<OrbQueueInfo>();

        /// <summary>
        /// Cap compared against the live count. It stays 0 until the manager sets it, which makes
        /// IsFull true and lets only force-create requests through.
        /// </summary>
        public int MaxOrbNumber { get; set; }

        public int CurrentOrbNumber
        {
            get
            {
                return this.Orbs.Count;
            }
        }

        /// <summary>
        /// True once the live count reaches the cap, e.g. cap 10 with 10 orbs.
        /// </summary>
        public bool IsFull
        {
            get
            {
                return this.MaxOrbNumber <= this.CurrentOrbNumber;
            }
        }

        /// <summary>
        /// True only when the count is strictly above the cap, e.g. cap 10 with 11 orbs. The code
        /// below can reach that only through force-created orbs.
        /// </summary>
        public bool IsFullOverrun
        {
            get
            {
                return this.MaxOrbNumber < this.CurrentOrbNumber;
            }
        }

        public bool QueueIsEmpty
        {
            get
            {
                return !this.generateQueue.Any();
            }
        }

        /// <summary>
        /// Seconds between spawns. A value of 0 drains the whole queue in one frame; subclasses
        /// override it to pace output.
        /// </summary>
        protected virtual float GetGenerateInterval()
        {
            return 0f;
        }

        public void AddGenerateQueue(OrbQueueInfo orbQueueInfo)
        {
            this.generateQueue.Enqueue(orbQueueInfo);
        }

        private void Start()
        {
        }

        private void Update()
        {
            // Nothing spawns while the world speech flag is set, and requests stay queued.
            if (SingletonMonoBehaviour<GameManager>.Instance.FrontUIManager.WorldSerihuProcessing)
            {
                return;
            }

            if (this.Parent.IsGenerating())
            {
                if (this.generateQueue.Count > 0)
                {
                    // The exact comparison with 0 selects drain-all mode, which the base class
                    // returns.
                    if (this.GetGenerateInterval() == 0)
                    {
                        while (this.generateQueue.Any())
                        {
                            this.GenerateOrbFromQueue();
                        }
                    }
                    else if (this.lastGeneratedTime + this.GetGenerateInterval() < Time.time)
                    {
                        // With interval 0.05 and the last spawn at 2.00, the next orb comes on the
                        // first frame after 2.05. At most one orb spawns per frame, so the frame
                        // rate also limits the pace.
                        this.GenerateOrbFromQueue();
                    }
                }
            }
        }

        private void GenerateOrbFromQueue()
        {
            // The request is removed before the cap check, so a blocked request is lost.
            OrbQueueInfo orbQueueInfo = this.generateQueue.Dequeue();
            if (!this.IsFull || orbQueueInfo.IsForceCreate)
            {
                // Orbを１つ生成
                Orb orb = this.GenerateOrb(orbQueueInfo);

                // GenerateOrb returns null only when the parent has no prefab.
                if (orb != null)
                {
                    OrbMoveFactory.AddOrbInitialMoveComponent(orb, orbQueueInfo.InitialMove);
                }
            }

            // Checked after every dequeue, even a rejected one, and it picks the newest orb not
            // yet gained.
            if (this.IsFullOverrun)
            {
                // 強制生成後にオーバーしていたら指を殺す。
                var hitOrb = this.Orbs.Where(o => !o.IsGained).LastOrDefault();
                if (hitOrb != null)
                {
                    hitOrb.HitFinger();
                }
            }
        }

        /// <summary>
        /// Instantiates the prefab as a child of this object and places it by local position. It
        /// then registers the orb, stamps the spawn time for pacing and saves the new count.
        /// </summary>
        private Orb GenerateOrb(OrbQueueInfo orbQueueInfo)
        {
            if (this.Parent.GetOrbPrefab() == null)
            {
                MyLogger.LogError("Missing OrbPrefab!!!");
                return null;
            }

            // Spawned at the world origin first and then moved by localPosition, so InitialPos is
            // relative to this generator.
            GameObject newOrb = Instantiate(this.Parent.GetOrbPrefab(), Vector3.zero, Quaternion.identity, transform);
            newOrb.transform.localPosition = orbQueueInfo.InitialPos;
            // Names carry the spawn time, so orbs spawned in the same frame get identical names.
            newOrb.name = "Orb" + Time.time.ToString();

            Orb orb = newOrb.GetComponent<Orb>();
            orb.SetOrbGenerator(this);

            this.AddOrb(orb);

            this.lastGeneratedTime = Time.time;

            this.SaveCurrentOrbCount();

            return orb;
        }

        /// <summary>
        /// Writes the live count under this GameObject's name, the same key GenerateUpToLastSaved
        /// reads back.
        /// </summary>
        public void SaveCurrentOrbCount()
        {
            SingletonMonoBehaviour<GameManager>.Instance.SaveData.CurrentOrb(this.gameObject.name, this.CurrentOrbNumber);
        }

        private void AddOrb(Orb orb)
        {
            this.Orbs.Add(orb);
            this.DebugLogCurrentOrb("Added");
        }

        /// <summary>
        /// The saved count is not updated here; it changes on the next spawn or SaveCurrentOrbCount
        /// call.
        /// </summary>
        public void RemoveOrb(Orb orb)
        {
            this.Orbs.Remove(orb);
            this.DebugLogCurrentOrb("Removed");
        }

        /// <summary>
        /// Destroys every tracked orb and empties the list without touching the saved count.
        /// </summary>
        public void ClearOrbs()
        {
            foreach (var orb in this.Orbs)
            {
                Destroy(orb.gameObject);
            }

            this.Orbs.Clear();

            this.DebugLogCurrentOrb("Cleared");
        }

        /// <summary>
        /// Changing the active state keeps orbs in the list, so counts and the cap check are
        /// unchanged while they are hidden.
        /// </summary>
        public void SetOrbVisible(bool value)
        {
            foreach (var orb in this.Orbs)
            {
                orb.gameObject.SetActive(value);
            }
        }

        public Vector3 GetGoalPos()
        {
            return this.Parent.GetGoalPos();
        }

        /// <summary>
        /// Queues enough requests to rebuild the saved count plus the saved bonus count, minus the
        /// orbs that already exist.
        /// </summary>
        public void GenerateUpToLastSaved()
        {
            int currentOrb = this.CurrentOrbNumber;
            int savedOrb = SingletonMonoBehaviour<GameManager>.Instance.SaveData.CurrentOrb(this.gameObject.name);
            int maxOrb = this.MaxOrbNumber;
            int savedBonusOrb = SingletonMonoBehaviour<GameManager>.Instance.SaveData.CurrentOrb(this.gameObject.name + "_Bonus");

            // E.g. saved 8, bonus 3 and current 2 give 9 requests. A zero or negative result
            // queues nothing.
            int initialGainOrb = savedOrb + savedBonusOrb - currentOrb;

            SingletonMonoBehaviour<GameManager>.Instance.SaveData.CurrentOrb(this.gameObject.name + "_Bonus", 0); // Bonusはもう使わないので0を設定。

            MyLogger.Log(
                string.Format(
                    "{0} Current/Saved/Max/Bonus/InitialGain=[{1}/{2}/{3}/{4}/{5}]",
                    this.gameObject.name.Replace("OrbGenerator_", string.Empty),
                    currentOrb,
                    savedOrb,
                    maxOrb,
                    savedBonusOrb,
                    initialGainOrb));

            // Only the FieldChangeBonus source restores with force-create, so it can pass its cap.
            // Requests for the other sources are dropped at the cap when processed.
            for (int i = 0; i < initialGainOrb; i++)
            {
                if (this.gameObject.name == "OrbGenerator_FieldChangeBonus")
                {
                    this.AddGenerateQueue(new OrbQueueInfo(OrbUtil.GetRandomOrbPos(), true, OrbInitialMoveType.Natual));
                }
                else
                {
                    this.AddGenerateQueue(new OrbQueueInfo(OrbUtil.GetRandomOrbPos(), false, OrbInitialMoveType.Natual));
                }
            }
        }

        private void DebugLogCurrentOrb(string msg)
        {
            MyLogger.Log(
                string.Format(
                    "[{0}] {1} Current {2}, Max {3}",
                    msg,
                    this.gameObject.name.Replace("OrbGenerator_", string.Empty),
                    this.CurrentOrbNumber,
                    this.MaxOrbNumber));
        }
    }
}
