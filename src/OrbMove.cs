/*
 * Base for orb motion components: every physics step pushes the orb straight down. Helpers let
 * subclasses add a one-off random launch, a spring pull or a steady pull toward a local target.
 * Each call fetches the Rigidbody on the same object, so one must be present.
 */
namespace naichilab
{
    using UnityEngine;

    public class OrbMove : MonoBehaviour
    {
        private void FixedUpdate()
        {
            this.AddGravityForce();
        }

        protected void ChangeSpeed(float speed)
        {
            var rbody = GetComponent<Rigidbody>();

            // An angle from 0 to pi always gives an upward-half direction; e.g. pi/2 is straight
            // up.
            float t = Random.Range(0.0f, Mathf.PI);

            rbody.AddForce(
                new Vector3(
                    Mathf.Cos(t),
                    Mathf.Sin(t),
                    0) * speed,
                ForceMode.Impulse);
        }

        protected void AddSpringForce(Vector3 targetLocalPosition, float power)
        {
            var rbody = GetComponent<Rigidbody>();
            float drag = rbody.drag;
            float mass = rbody.mass;

            // 距離に比例した力をかけて、ばねのように前のめりになるようにする
            Vector3 d = (targetLocalPosition - transform.localPosition);

            float targetForce = mass * Mathf.Pow(drag, 2) / 2; // このパラメータだといい感じなので案として

            // The force grows linearly with the distance to the target.
            Vector3 targetLocalForce = d * targetForce * power;

            rbody.AddForce(targetLocalForce);
        }

        protected void AddLinearForce(Vector3 targetLocalPosition, float targetSpeed)
        {
            var rbody = GetComponent<Rigidbody>();
            float drag = rbody.drag;
            float mass = rbody.mass;

            Vector3 d = (targetLocalPosition - transform.localPosition);
            Vector3 targetLocalVelocity = d.normalized * targetSpeed;
            // The force scales with drag, so with drag 0 it is zero.
            rbody.AddForce(targetLocalVelocity * mass * drag / (1.0f - drag * Time.fixedDeltaTime));
        }

        protected void AddGravityForce()
        {
            // 重力
            var rbody = GetComponent<Rigidbody>();
            float mass = rbody.mass;

            // E.g. mass 1 with a 0.02 s step gives a downward force of 200.
            Vector3 gravity = mass * new Vector3(0, -1, 0) * 10000 * Time.fixedDeltaTime;

            rbody.AddForce(gravity);
        }
    }
}
