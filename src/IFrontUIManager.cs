/*
 * Controls the front menu UI. It registers the bottom button controller, switches its panels, and
 * fills in event answers, the evolution button, the orb count and the name. It also runs world
 * speech lines.
 */
using System.Collections.Generic;

namespace naichilab
{
    /// <summary>
    /// 画面上部・下部のメニューUIを操作するためのインターフェース
    /// </summary>
    public interface IFrontUIManager
    {
        void SetBottomButtonsController(BottomButtonsController controller);
        bool HasBottomButtonsController();

        void ChangeButtonPanel(BottomButtonsController.PanelType p);
        void SetEventSelections(EventScriptableObject ev);
        void SetWakuseiPreButtonText(string text);
        void SetEvoButtonState(bool active, bool interactable, int orbNumberForEvolution);
        void UpdateOrbCount();
        void SetCharacterName(string name);
        void SetHelpButtonVisible(bool value);

        bool TextAreaVisible { get; set; }

        void CheckFieldChangeRemainTime();

        void StartWorldSerihu(IEnumerable<string> serihuList);
        /// <summary>
        /// Read by EventGenerateManager to hold back event balloons while a speech runs.
        /// </summary>
        bool WorldSerihuProcessing { get; }

        bool VideoAdsPlaying { get; set; }
    }
}
