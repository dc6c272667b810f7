/*
 * Moves this object to the pointer's world position while the primary mouse button is held.
 * Otherwise, or while world serihu is running, it parks the object at (-640, 0, 0). Its sprite
 * stays visible only in debug mode, and SetEnable(false) parks it and stops tracking until it is
 * re-enabled.
 */
using UnityEngine;

namespace naichilab
{
    public class Finger : SingletonMonoBehaviour<Finger>
    {
        private bool isEnable = true;

        private void Start()
        {
            if (!SingletonMonoBehaviour<GameManager>.Instance.IsDebugMode)
            {
                GetComponent<SpriteRenderer>().enabled = false;
            }
        }

        private void Update()
        {
            if (!this.isEnable)
            {
                return;
            }

            if (Input.GetMouseButton(0)
                && !SingletonMonoBehaviour<GameManager>.Instance.FrontUIManager.WorldSerihuProcessing)
            {
                Vector3 worldPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                // z is forced to 0 because ScreenToWorldPoint returns the camera's z.
                transform.position = new Vector3(worldPos.x, worldPos.y, 0);
            }
            else
            {
                this.ResetPos();
            }
        }

        public void ResetPos()
        {
            // The parking spot used whenever the finger is not tracking.
            transform.position = new Vector3(-640, 0, 0);
        }

        public void SetEnable(bool value)
        {
            this.isEnable = value;
            if (!value)
            {
                this.ResetPos();
            }
        }
    }
}
