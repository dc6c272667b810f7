/*
 * Forwards UI calls to a BottomButtonsController that may not be attached yet. Every forwarding
 * method logs "Bottom Button Controller missing." and does nothing while the controller is null.
 * The two read-only state properties return false in that case, and setting TextAreaVisible is
 * silently ignored. Attaching a controller through SetBottomButtonsController immediately
 * refreshes the evolution info, the orb count and the character name. Calls made before that point
 * are lost, not queued.
 */
using System.Collections.Generic;
using UnityEngine;

namespace naichilab
{
    public class FrontUIManager : IFrontUIManager
    {
        private BottomButtonsController controller;

        public void SetBottomButtonsController(BottomButtonsController controller)
        {
            // The controller is stored first because UpdateOrbCount and SetCharacterName below
            // return early while it is null.
            this.controller = controller;
            SingletonMonoBehaviour<GameManager>.Instance.SceneSwitcher.UpdateEvoInfo();
            this.UpdateOrbCount();
            CharacterScriptableObject charaObj =
                SingletonMonoBehaviour<GameManager>.Instance.CharacterScriptableObjectManager.GetCurrentCharacter();
            this.SetCharacterName(charaObj.GetCharacterName());
        }

        public bool HasBottomButtonsController()
        {
            return this.controller != null;
        }

        public void ChangeButtonPanel(BottomButtonsController.PanelType p)
        {
            if (this.controller == null)
            {
                Debug.Log("Bottom Button Controller missing.");
                return;
            }

            this.controller.ChangeButtonPanel(p);
        }

        public void SetEventSelections(EventScriptableObject ev)
        {
            if (this.controller == null)
            {
                Debug.Log("Bottom Button Controller missing.");
                return;
            }

            this.controller.SetEventSelections(ev);
        }

        public void SetWakuseiPreButtonText(string text)
        {
            if (this.controller == null)
            {
                Debug.Log("Bottom Button Controller missing.");
                return;
            }

            this.controller.SetWakuseiPreButtonText(text);
        }

        public void SetEvoButtonState(bool active, bool interactable, int orbNumberForEvolution)
        {
            if (this.controller == null)
            {
                Debug.Log("Bottom Button Controller missing.");
                return;
            }

            this.controller.SetEvoButtonState(active, interactable, orbNumberForEvolution);
        }

        public void UpdateOrbCount()
        {
            if (this.controller == null)
            {
                Debug.Log("Bottom Button Controller missing.");
                return;
            }

            // The count always comes from the save data's possessed orbs, so callers only need to
            // call this after changing that value.
            int orb = SingletonMonoBehaviour<GameManager>.Instance.SaveData.PossessionOrb();
            this.controller.UpdateOrbCount(orb);
        }

        public void SetCharacterName(string name)
        {
            if (this.controller == null)
            {
                Debug.Log("Bottom Button Controller missing.");
                return;
            }

            this.controller.SetCharacterName(name);
        }

        public void SetHelpButtonVisible(bool value)
        {
            if (this.controller == null)
            {
                Debug.Log("Bottom Button Controller missing.");
                return;
            }

            this.controller.SetHelpButtonVisible(value);
        }

        public bool TextAreaVisible
        {
            get
            {
                if (this.controller != null)
                {
                    return this.controller.TextAreaVisible;
                }
                return false;
            }
            set
            {
                if (this.controller != null)
                {
                    this.controller.TextAreaVisible = value;
                }
            }
        }

        public void CheckFieldChangeRemainTime()
        {
            if (this.controller == null)
            {
                Debug.Log("Bottom Button Controller missing.");
                return;
            }

            this.controller.CheckFieldChangeRemainTime();
        }

        public void StartWorldSerihu(IEnumerable<string> serihuList)
        {
            if (this.controller == null)
            {
                Debug.Log("Bottom Button Controller missing.");
                return;
            }

            this.controller.StartWorldSerihu(serihuList);
        }

        public bool WorldSerihuProcessing
        {
            get
            {
                if (this.controller == null)
                {
                    return false;
                }

                return this.controller.WorldSerihuProcessing;
            }
        }

        /// <summary>
        /// A plain stored flag that is not forwarded to the controller and stays available without
        /// one.
        /// </summary>
        public bool VideoAdsPlaying { get; set; }
    }
}
