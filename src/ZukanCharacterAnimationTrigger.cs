/*
 * Passes a StartAnim call on to the animator manager assigned in the Inspector.
 */
using UnityEngine;
using UnityEngine.UI;

namespace naichilab
{
    public class ZukanCharacterAnimationTrigger : MonoBehaviour
    {

        [SerializeField]
        private CharacterAnimatorControllerManager m;

        public void StartAnim()
        {
            m.StartAnim();
        }
    }
}
