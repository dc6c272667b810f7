/*
 * Bridges the evolution scene's animation to sounds, background animation and UI. Each method is
 * parameterless and is not called from this code; Unity can invoke such methods by name, for
 * example from animation events. The message step ends with ShowOKButton, which shows the
 * Evolution button panel once the text finishes.
 */
using UnityEngine;

namespace naichilab
{
    public class EvoAnimationBridge : MonoBehaviour
    {
        [SerializeField]
        private Animator BackgroundAnimator;

        void StartCharacterAnimation()
        {
            MyLogger.Log("EvoScene.main.Bridge.StartCharacterAnimation()");
            SingletonMonoBehaviour<Background_EvolutionSceneManager>.Instance.StartCharacterAnimation();
        }

        void PlayEvolutionCompletedSound()
        {
            MyLogger.Log("EvoScene.main.Bridge.PlayEvolutionCompletedSound()");
            SingletonMonoBehaviour<SeManager>.Instance.Play("evoEnd");
        }

        void StartBackgroundAnimation()
        {
            MyLogger.Log("EvoScene.main.Bridge.StartBackgroundAnimation()");
            // Fires the StartAnimation trigger on the background Animator assigned in the
            // inspector.
            this.BackgroundAnimator.SetTrigger("StartAnimation");
            MyLogger.Log("EvoScene BackgroundAnimator SetTrigger StartAnimation");
        }

        void PlayEvolutionStartSound()
        {
            MyLogger.Log("EvoScene.main.Bridge.PlayEvolutionStartSound()");
            SingletonMonoBehaviour<SeManager>.Instance.Play("evoStart");
        }

        void ShowEvolutionCompletedMessage()
        {
            MyLogger.Log("EvoScene.main.Bridge.ShowEvolutionCompletedMessage()");

            CharacterScriptableObject so = SingletonMonoBehaviour<GameManager>.Instance.CharacterScriptableObjectManager.GetCurrentCharacter();
            // A character already at the c40_Seinen stage gets no message and no OK button from
            // this method.
            if (so.Stage == CharacterGrowthStage.c40_Seinen)
            {
                return;
            }

            CharacterStatus status = SingletonMonoBehaviour<GameManager>.Instance.SaveData.CharacterStatus();
            // The post-evolution character is derived from the current character and the saved
            // status, so the status must already hold its pre-evolution values here.
            CharacterScriptableObject evolutionAfterCharacter = CharacterUtil.GetEvolutionAfterCharacter(so, status);

            // The callback is set before writing so that finishing this message shows the OK
            // button; the name label is updated and the new character is marked as found right
            // away.
            SingletonMonoBehaviour<GameManager>.Instance.MessageWindowManager.SetCompletedCallback(ShowOKButton);
            SingletonMonoBehaviour<GameManager>.Instance.MessageWindowManager.Write(
                LanguageDetecter.IsJapanese ?
                    "むすこの みためが " + evolutionAfterCharacter.GetCharacterName() + " になった！ やったね！" :
                    "The boy grew into his " + evolutionAfterCharacter.GetCharacterName() + " form! Yay!");
            SingletonMonoBehaviour<GameManager>.Instance.FrontUIManager.SetCharacterName(evolutionAfterCharacter.GetCharacterName());
            SingletonMonoBehaviour<GameManager>.Instance.SaveData.CharacterFound(evolutionAfterCharacter.Id, true);
        }

        void ShowOKButton()
        {
            MyLogger.Log("EvoScene.main.Bridge.ShowOKButton()");
            // Clears the callback so it fires only once, then shows the Evolution panel.
            SingletonMonoBehaviour<GameManager>.Instance.MessageWindowManager.ClearCallback();
            SingletonMonoBehaviour<GameManager>.Instance.FrontUIManager.ChangeButtonPanel(BottomButtonsController.PanelType.Evolution);
        }
    }
}
