/*
 * IWorldSerihuButtonController whose In, Out, Reset, ShowImage and HideImage only pass their own
 * name to MyLogger and change nothing else.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

namespace naichilab
{
    public class NullWorldSerihuButtonController : IWorldSerihuButtonController
    {
        public void In()
        {
            MyLogger.Log("NullWorldSerihuButtonController.In()");
        }

        public void Out()
        {
            MyLogger.Log("NullWorldSerihuButtonController.Out()");
        }

        public void Reset()
        {
            MyLogger.Log("NullWorldSerihuButtonController.Reset()");
        }

        public void ShowImage()
        {
            MyLogger.Log("NullWorldSerihuButtonController.ShowImage()");
        }

        public void HideImage()
        {
            MyLogger.Log("NullWorldSerihuButtonController.HideImage()");
        }
    }
}
