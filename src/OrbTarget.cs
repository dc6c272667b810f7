/*
 * While the primary mouse button or touch is held, follows it in world space and sets Vacuum. On
 * release it clears Vacuum and moves to a fixed position. Its sprite is hidden outside debug mode.
 */
namespace naichilab
{
    using UnityEngine;

    public class OrbTarget : SingletonMonoBehaviour<OrbTarget>
    {
        public bool Vacuum;

        private void Start()
        {
            if (!SingletonMonoBehaviour<GameManager>.Instance.IsDebugMode)
            {
                this.GetComponent<SpriteRenderer>().enabled = false;
            }
        }

        private void Update()
        {
            if (Input.GetMouseButton(0))
            {
                this.Vacuum = true;
                Vector3 clickPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                // z is forced to 0 so the target stays on the z = 0 plane.
                this.transform.position = new Vector3(clickPos.x, clickPos.y, 0);
            }
            else
            {
                this.Vacuum = false;
                // Called every frame without input, so the target returns to x = -640 immediately
                // on release.
                this.ResetPos();
            }
        }

        public void ResetPos()
        {
            this.transform.position = new Vector3(-640, 0, 0);
        }
    }
}
