/*
 * IDougaButton that does nothing: it reports that no reward is available and gives a zero orb
 * spawn position. Each of its action methods only passes its own name to MyLogger.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

namespace naichilab
{
    public class NullDougaButton : IDougaButton
    {
        public bool CanReward { get { return false; } }

        public Vector2 OrbSpawnPosition
        {
            get
            {
                return Vector2.zero;
            }
        }

        public void Down()
        {
            MyLogger.Log("NullDougaButton.Down Called.");
        }

        public void Up()
        {
            MyLogger.Log("NullDougaButton.Up Called.");
        }

        public void Reset()
        {
            MyLogger.Log("NullDougaButton.Reset Called.");
        }

        public void ShowImage()
        {
            MyLogger.Log("NullDougaButton.ShowImage Called.");
        }

        public void HideImage()
        {
            MyLogger.Log("NullDougaButton.HideImage Called.");
        }
    }
}
