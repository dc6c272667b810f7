/*
 * Counts time while enabled and asks the IOrbGeneratorManager for a standard orb once per
 * interval. Every enable change is passed on to the generator.
 */
using UnityEngine;

namespace naichilab
{
    /// <summary>
    /// 有効な間、一定間隔ごとに通常オーブの生成を依頼するタイマー
    /// </summary>
    public class OrbGenerateTimer : MonoBehaviour, IOrbGenerateTimer
    {
        private float interval;
        private IOrbGeneratorManager generator;
        private bool generating = false;

        // 前回の依頼からの経過時間
        private float elapsed = 0;

        public void SetInterval(float interval)
        {
            this.interval = interval;
        }

        public void SetOrbGenerator(IOrbGeneratorManager generator)
        {
            this.generator = generator;
        }

        public void EnableGenerating(bool enable)
        {
            // 止まっていた状態から動かす時は、そこから1間隔待つ
            if (enable && !this.generating)
            {
                this.elapsed = 0;
            }

            this.generating = enable;

            // 止めている間は、生成待ちのオーブも出さない
            if (this.generator != null)
            {
                // Forwarded on every call, even when the state does not change.
                this.generator.IsGenerating(enable);
            }
        }

        private void Update()
        {
            if (!this.generating || this.generator == null || this.interval <= 0)
            {
                return;
            }

            this.elapsed += Time.deltaTime;
            // Subtracting keeps the overshoot, so a long frame catches up. With interval 2,
            // elapsed 1.5 and a 3 s frame, two orbs are made and 0.5 s carries over.
            while (this.elapsed >= this.interval)
            {
                this.elapsed -= this.interval;
                this.generator.GenerateStandardOrb();
            }
        }
    }
}
