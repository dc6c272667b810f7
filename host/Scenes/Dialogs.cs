// The dialog scenes, built as their scene files would hold them: each dialog's scene manager, the
// buttons and toggles wired (as persistent listeners, like the inspector's) to the public methods
// their names say they call, and the objects the scripts hold in serialized fields. Texts that are
// scene data (titles, page pictures) stay blank. No game rule lives here.
using naichilab;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
    public static partial class SceneBuilders
    {
        /// <summary>A dialog scene's canvas, drawn by the UI camera above the menu.</summary>
        private static RectTransform DialogRoot(string name)
        {
            return Kit.Canvas(name, CanvasInitializer.Cameras.UI, "UI", 20);
        }

        /// <summary>A button whose click calls target.method, as a persistent listener would.</summary>
        private static Button DialogButton(string name, Component parent, Object target, string method)
        {
            Button b = Kit.Button(name, parent);
            b.onClick.AddPersistentListener(target, method);
            return b;
        }

        /// <summary>A toggle whose value change calls target.method.</summary>
        private static Toggle DialogToggle(string name, Component parent, Object target, string method)
        {
            Toggle t = Kit.Toggle(name, parent);
            t.onValueChanged.AddPersistentListener(target, method);
            return t;
        }

        // ---------------------------------------------------------------- Dialog_FieldSelect

        private static void Build_Dialog_FieldSelect()
        {
            RectTransform root = DialogRoot("Dialog_FieldSelect");
            var manager = Kit.Add<Dialog_FieldSelectSceneManager>(root.gameObject);

            Kit.Image("FieldSelectBackground", root);
            DialogButton("FieldSelectCloseButton", root, manager, nameof(manager.OnCloseButtonPressed));

            // One button a field: usable from the growth stage given, wired to the manager's method.
            FieldSelectButton(root, "HomeButton", Fields.Home, CharacterGrowthStage.c10_Zidou, manager, nameof(manager.OnHomeButtonPressed));
            FieldSelectButton(root, "ParkButton", Fields.Park, CharacterGrowthStage.c20_Younen, manager, nameof(manager.OnParkButtonPressed));
            FieldSelectButton(root, "SweetsButton", Fields.Sweets, CharacterGrowthStage.c20_Younen, manager, nameof(manager.OnSweetsButtonPressed));
            FieldSelectButton(root, "ShrineButton", Fields.Shrine, CharacterGrowthStage.c30_Shonen, manager, nameof(manager.OnShrineButtonPressed));
            FieldSelectButton(root, "NeonTownButton", Fields.Neon, CharacterGrowthStage.c30_Shonen, manager, nameof(manager.OnNeonTownButtonPressed));

            // The guard covers the field buttons while the field-change lock runs; its text counts down.
            RectTransform guard = Kit.Image("GuardPanel", root).GetComponent<RectTransform>();
            TextMeshProUGUI remain = Kit.Text("FieldSelectRemainTimeText", guard);
            Kit.Set(manager, "GuardPanel", guard);
            Kit.Set(manager, "RemainTimeText", remain);
        }

        private static void FieldSelectButton(Component parent, string name, Fields field, CharacterGrowthStage stage, Object manager, string method)
        {
            Button b = DialogButton(name, parent, manager, method);
            var controller = Kit.Add<ButtonInteractableController>(b.gameObject);
            Kit.Set(controller, "Stage", stage);
            Kit.Set(controller, "TargetField", field);
            Kit.Set(controller, "StageNameText", Kit.Text(name + "StageNameText", b));
            Kit.Set(controller, "HintText", Kit.Text(name + "HintText", b));
        }

        // ---------------------------------------------------------------- Dialog_Status

        /// <summary>No script of the code lives in this scene; it is the status panel only. The footer's
        /// status button opens and closes it.</summary>
        private static void Build_Dialog_Status()
        {
            RectTransform root = DialogRoot("Dialog_Status");
            Kit.Image("StatusBackground", root);
        }

        // ---------------------------------------------------------------- Dialog_Help and tutorials

        private static void Build_Dialog_Help()
        {
            RectTransform root = DialogRoot("Dialog_Help");
            // The background button sits behind the window; it closes the help once the first play is done.
            Button background = DialogHelpWindowBuilder(root, "Help", 5);
            var bg = Kit.Add<DialogBackgroundButton>(background.gameObject);
            Kit.Set(bg, "Mode", DialogBackgroundButton.eMode.Help);
        }

        /// <summary>The first-evolution tutorial: a one-page HelpWindow whose button closes it.</summary>
        private static void Build_Dialog_TutorialShinka()
        {
            RectTransform root = DialogRoot("Dialog_TutorialShinka");
            DialogHelpWindowBuilder(root, "TutorialShinka", 1);
        }

        /// <summary>The first field-change tutorial: a one-page HelpWindow whose button closes it.</summary>
        private static void Build_Dialog_TutorialOdekake()
        {
            RectTransform root = DialogRoot("Dialog_TutorialOdekake");
            DialogHelpWindowBuilder(root, "TutorialOdekake", 1);
        }

        /// <summary>A HelpWindow with its pages and its back, next and close buttons (HelpWindow wires
        /// those three itself in Awake), behind it a full-screen background button wired to
        /// HelpWindow.OnCloseButtonPressed. Returns the background button.</summary>
        private static Button DialogHelpWindowBuilder(RectTransform root, string prefix, int pageCount)
        {
            Button background = Kit.Button(prefix + "BackgroundButton", root);
            RectTransform windowRect = Kit.Rect(prefix + "Window", root);
            var window = Kit.Add<HelpWindow>(windowRect.gameObject);
            background.onClick.AddPersistentListener(window, nameof(window.OnCloseButtonPressed));

            var pages = new System.Collections.Generic.List<RectTransform>();
            for (int i = 1; i <= pageCount; i++)
            {
                pages.Add(Kit.Image(prefix + "Page" + i, windowRect).GetComponent<RectTransform>());
            }
            Button prev = Kit.Button(prefix + "BackButton", windowRect);
            Button next = Kit.Button(prefix + "NextButton", windowRect);
            TextMeshProUGUI nextText = Kit.Text(prefix + "NextButtonText", next);
            TextMeshProUGUI pageNum = Kit.Text(prefix + "PageNumText", windowRect);
            Button close = Kit.Button(prefix + "CloseButton", windowRect);

            Kit.Set(window, "Pages", pages);
            Kit.Set(window, "PrevButton", prev);
            Kit.Set(window, "NextButton", next);
            Kit.Set(window, "NextButtonText", nextText);
            Kit.Set(window, "PageNumText", pageNum);
            Kit.Set(window, "CloseButton", close);
            return background;
        }

        // ---------------------------------------------------------------- Dialog_Setting

        private static void Build_Dialog_Setting()
        {
            RectTransform root = DialogRoot("Dialog_Setting");
            var manager = Kit.Add<Dialog_SettingSceneManager>(root.gameObject);
            Kit.Image("SettingBackground", root);

            // The title: quick taps count towards the save-data reset (an event trigger in the game).
            DialogButton("SettingTitleButton", root, manager, nameof(manager.TitleClicked));

            Kit.Set(manager, "BgmToggle", DialogToggle("BgmToggle", root, manager, nameof(manager.BgmToggleIsOnChanged)));
            Kit.Set(manager, "SeToggle", DialogToggle("SeToggle", root, manager, nameof(manager.SeToggleIsOnChanged)));
            Kit.Set(manager, "NotificationToggle", DialogToggle("NotificationToggle", root, manager, nameof(manager.NotificationToggleIsOnChanged)));

            DialogButton("OpeningButton", root, manager, nameof(manager.OpeningButtonClick));
            DialogButton("WriteReviewButton", root, manager, nameof(manager.WriteReviewButtonClick));
            DialogButton("PrivacyPolicyButton", root, manager, nameof(manager.PrivacyPolicyButtonClick));
            DialogButton("SettingCloseButton", root, manager, nameof(manager.CloseButtonClick));
        }

        // ---------------------------------------------------------------- Dialog_Review, Dialog_ReviewEnding

        private static void Build_Dialog_Review()
        {
            RectTransform root = DialogRoot("Dialog_Review");
            var manager = Kit.Add<Dialog_ReviewSceneManager>(root.gameObject);
            Kit.Image("ReviewBackground", root);
            DialogButton("ReviewIiyoButton", root, manager, nameof(manager.IiyoButtonClick));
            DialogButton("ReviewMataKondoButton", root, manager, nameof(manager.MataKondoButtonClick));
            DialogButton("ReviewCloseButton", root, manager, nameof(manager.CloseButtonClick));
        }

        private static void Build_Dialog_ReviewEnding()
        {
            RectTransform root = DialogRoot("Dialog_ReviewEnding");
            var manager = Kit.Add<Dialog_ReviewEndingSceneManager>(root.gameObject);
            Kit.Image("ReviewEndingBackground", root);
            DialogButton("ReviewEndingIiyoButton", root, manager, nameof(manager.IiyoButtonClick));
            DialogButton("ReviewEndingMataKondoButton", root, manager, nameof(manager.MataKondoButtonClick));
            DialogButton("ReviewEndingCloseButton", root, manager, nameof(manager.CloseButtonClick));
        }

        // ---------------------------------------------------------------- Dialog_ClearHint

        private static void Build_Dialog_ClearHint()
        {
            RectTransform root = DialogRoot("Dialog_ClearHint");
            var manager = Kit.Add<Dialog_ClearHintSceneManager>(root.gameObject);
            Kit.Image("ClearHintBackground", root);
            DialogButton("ClearHintOKButton", root, manager, nameof(manager.OKButtonClick));
            DialogButton("ClearHintCloseButton", root, manager, nameof(manager.CloseButtonClick));
        }

        // ---------------------------------------------------------------- Dialog_WakuseiEndConfirm

        private static void Build_Dialog_WakuseiEndConfirm()
        {
            RectTransform root = DialogRoot("Dialog_WakuseiEndConfirm");
            Kit.Image("WakuseiEndConfirmBackground", root);
        }
    }
}
