/*
 * Holds an EventScriptableObject set in the Inspector; Start and Update are empty.
 */
using UnityEngine;
using UnityEngine.UI;

namespace naichilab
{
    public class ZukanEventControl : MonoBehaviour
    {
        
        [SerializeField]
        private EventScriptableObject ev;

        void Start()
        {
        }

        void Update()
        {

        }
    }
}
