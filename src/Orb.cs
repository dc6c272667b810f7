/*
 * Collectible orb. Touching a Finger-tagged collider marks it gained, after which FixedUpdate
 * pulls it toward the generator's goal with a force that ramps up to a cap. Reaching an
 * OrbGoal-tagged collider adds one orb to the saved total, removes the orb from the generator,
 * saves the count and destroys the object. SetOrbGenerator must be called before the orb is
 * gained, because FixedUpdate then reads generator.
 */
using UnityEngine;
using UnityEngine.UI;

namespace naichilab
{
    public class Orb : MonoBehaviour
    {
        OrbGenerator generator;
        /// <summary>
        /// Guards the goal hit so the orb is counted once, even if more goal contacts arrive before
        /// Destroy takes effect at the end of the frame.
        /// </summary>
        bool collected = false;   // 回収済みならtrue

        float currentForce = 0;
        const float MAX_FORCE = 1500;
        const float PLUS_FORCE = 30;

        public void SetOrbGenerator(OrbGenerator g)
        {
            generator = g;
        }

        public bool IsGained { get; private set; }

        private void OnTriggerEnter(Collider other)
        {
            // 指にあたったら
            if ( other.gameObject.tag == "Finger") {
                if (IsGained)
                {
                    return;
                }
                HitFinger();
            }


            // オーブゴールにあたったら
            if (other.gameObject.tag == "OrbGoal")
            {
                if (collected)
                {
                    return;
                }
                // A goal hit counts whether or not the orb was gained first.
                HitOrbGoal();
            }
        }

        public void HitFinger()
        {
            if (IsGained)
            {
                return;
            }
            this.IsGained = true;
            SingletonMonoBehaviour<SeManager>.Instance.Play(NameSE.orb);
        }

        private void HitOrbGoal()
        {
            if(collected)
            {
                return;
            }
            collected = true;

            SingletonMonoBehaviour<GameManager>.Instance.OrbCounter.Add();
            SingletonMonoBehaviour<SeManager>.Instance.Play(NameSE.countup);
            SingletonMonoBehaviour<GameManager>.Instance.OrbGenerator.RemoveOrb(this);  // 生成リストから削除

            SingletonMonoBehaviour<GameManager>.Instance.OrbGenerator.SaveCurrentOrbCount();       // SaveDataにOrbの枚数を保存

            Destroy(gameObject);
        }

        private void FixedUpdate()
        {
            if(IsGained)
            {
                if(currentForce < MAX_FORCE)
                {
                    // Starting from 0, the force reaches the 1500 cap after 50 physics steps; the
                    // check below clamps any overshoot.
                    currentForce += PLUS_FORCE;
                }
                if (currentForce > MAX_FORCE)
                {
                    currentForce = MAX_FORCE;
                }
                AddLinearForce(generator.GetGoalPos(), currentForce);
            }
        }

        //リニアドラッグの影響を受けた移動量を算出して加速度をかける
        protected void AddLinearForce(Vector3 targetPosition, float targetSpeed)
        {
            Rigidbody rb = GetComponent<Rigidbody>();
            float linearDrag = rb.drag;
            float mass = rb.mass;

            // 目標に向かうベクトルを求める
            var v = targetPosition - transform.position;

            var targetVelocity = v.normalized * targetSpeed;

            // Multiplies the wanted velocity by mass * drag / (1 - drag * fixedDeltaTime), the
            // force under which Unity's linear drag settles the body at targetVelocity; e.g. mass
            // 1, drag 0.5 and a 0.02 step give 0.5 / 0.99, about 0.505 times the target velocity.
            rb.AddForce(targetVelocity * mass * linearDrag / (1f - linearDrag * Time.fixedDeltaTime));
        }
    }

}
