/*
 * Uses Java interop to ask the Android ad SDK for the pixel height of the SMART_BANNER size in the
 * current application context, and draws the result as an on-screen label.
 */
using UnityEngine;

namespace naichilab
{
    public class JavaTest : MonoBehaviour
    {
        private int size = -1;

        private void Start()
        {
            // -5 shows that Start began; it stays on screen if a Java call fails before the height
            // is stored.
            size = -5;
            // The numbered logs show in the device log how far Start got.
            Debug.Log("1");
            using(AndroidJavaClass ad = new AndroidJavaClass("com.google.android.gms.ads.AdSize"))
            {
                Debug.Log("2"); 
                using (AndroidJavaClass player = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
                {
                    Debug.Log("3");
                    var context = player.GetStatic<AndroidJavaObject>("currentActivity").Call<AndroidJavaObject>("getApplicationContext");
                    Debug.Log("4");
                    var adSize = ad.GetStatic<AndroidJavaObject>("SMART_BANNER");
                    Debug.Log("5");
                    var sizeInPixcels = adSize.Call<int>("getHeightInPixels", context);
                    Debug.Log("6");
                    Debug.Log(sizeInPixcels);
                    Debug.Log("7");
                    size = sizeInPixcels;
                    Debug.Log("8");
                }
            }

        }

        void OnGUI()
        {
            GUI.Label(new Rect(10, 300, 100, 30), size.ToString());
        }
    }
}
