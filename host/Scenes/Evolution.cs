// The Evolution window's scene (Background_Evolution) and the planet window's (Background_Wakusei),
// built as their scene files would hold them. Background_Evolution holds its scene manager, the
// evolution animation's object (Animator + EvoAnimationBridge), the background animator and the
// character animator with the before and after forms. The engine runs the evolution animation's
// clips and calls EvoAnimationBridge's methods from their animation events; here the main
// animator's controller carries those events at their times after the "StartAnimation" trigger.
// No game rule lives here.
using naichilab;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
    public static partial class SceneBuilders
    {
        /// <summary>The evolution clip's animation events, in seconds after its start: the start sound,
        /// the background's light, the boy turning into his new form, the end sound, then the message.</summary>
        private static readonly (float time, string function)[] EvolutionClipEvents =
        {
            (0.2f, "PlayEvolutionStartSound"),
            (0.5f, "StartBackgroundAnimation"),
            (1.5f, "StartCharacterAnimation"),
            (4.5f, "PlayEvolutionCompletedSound"),
            (5.0f, "ShowEvolutionCompletedMessage"),
        };

        private static void Build_Background_Evolution()
        {
            RectTransform canvas = Kit.Canvas("EvolutionCanvas", CanvasInitializer.Cameras.Stage, "Background", 0);
            var manager = Kit.Make<Background_EvolutionSceneManager>("Background_EvolutionSceneManager", canvas);

            // The background with its light animation, started by EvoAnimationBridge.StartBackgroundAnimation.
            Image background = Kit.Image("EvolutionBackground", canvas);
            background.sprite = Sprite.Create("bg_evolution");
            Animator backgroundAnimator = Kit.Add<Animator>(background.gameObject);
            backgroundAnimator.runtimeAnimatorController = EvolutionController("EvolutionBackground");

            // The whole sequence: its clip's events call EvoAnimationBridge on the same object.
            RectTransform main = Kit.Rect("EvolutionAnimation", canvas);
            Animator mainAnimator = Kit.Add<Animator>(main.gameObject);
            RuntimeAnimatorController mainController = EvolutionController("EvolutionAnimation");
            foreach (var e in EvolutionClipEvents)
            {
                mainController.AddEvent("StartAnimation", e.time, e.function);
            }
            mainAnimator.runtimeAnimatorController = mainController;
            var bridge = Kit.Add<EvoAnimationBridge>(main.gameObject);
            Kit.Set(bridge, "BackgroundAnimator", backgroundAnimator);

            // The boy: the before and after forms, swapped by the character animator.
            RectTransform character = Kit.Rect("EvolutionCharacter", canvas);
            Animator characterAnimator = Kit.Add<Animator>(character.gameObject);
            characterAnimator.runtimeAnimatorController = EvolutionController("EvolutionCharacter");
            CharacterAnimatorControllerManager before = EvolutionForm("BeforeCharacter", character);
            CharacterAnimatorControllerManager after = EvolutionForm("AfterCharacter", character);

            Kit.Set(manager, "EvolutionAnimator", mainAnimator);
            Kit.Set(manager, "CharacterAnimator", characterAnimator);
            Kit.Set(manager, "BeforeCharacter", before);
            Kit.Set(manager, "AfterCharacter", after);
        }

        /// <summary>The planet window's background; the window's buttons are the menu's footer.</summary>
        private static void Build_Background_Wakusei()
        {
            RectTransform canvas = Kit.Canvas("WakuseiCanvas", CanvasInitializer.Cameras.Stage, "Background", 0);
            Image background = Kit.Image("WakuseiBackground", canvas);
            background.sprite = Sprite.Create("bg_wakusei");
        }

        /// <summary>A form of the boy: an animated image whose controller follows the character id.</summary>
        private static CharacterAnimatorControllerManager EvolutionForm(string name, Component parent)
        {
            Image image = Kit.Image(name, parent);
            Kit.Add<Animator>(image.gameObject);
            var manager = Kit.Add<CharacterAnimatorControllerManager>(image.gameObject);
            foreach (string form in new[] { "Tamago", "Himawari", "Tsukushi", "Masaru", "Jimmy", "Fujitsubo", "Taiyo", "Bunbun", "Hedoro", "Satori", "Futsuu" })
            {
                Kit.Set(manager, form, EvolutionController(form));
            }
            return manager;
        }

        private static RuntimeAnimatorController EvolutionController(string name)
        {
            var c = new RuntimeAnimatorController();
            c.name = name;
            return c;
        }
    }
}
