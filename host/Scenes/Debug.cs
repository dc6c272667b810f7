// The debug scenes, built as their scene files would hold them: the Debug window (Debug_Prefs,
// opened by the header's debug button in debug mode) and the debug scenes the player starts by
// name beside Common (Debug_AnyScene, Debug_Evolution, Debug_EventBalloon, Debug_OrbGenerate,
// Debug_WorldSerihu, DebugMessageWindow). Each button calls the public method its name says.
using System;
using naichilab;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using static Host.Kit;

namespace Host
{
    public static partial class SceneBuilders
    {
        /// <summary>The Debug window: save flags, owned orbs, status, forced form, delete-all and test notifications.</summary>
        static void Build_Debug_Prefs()
        {
            RectTransform canvas = Kit.Canvas("Debug_PrefsCanvas", CanvasInitializer.Cameras.UI, "UI", 20);

            // The window's background: a debug-only panel (PanelDebugger tints it in debug mode).
            Image panel = Image("DebugPanel", canvas);
            panel.sprite = UnityEngine.Sprite.Create("BackGroundForDebug");
            Add<PanelDebugger>(panel.gameObject);
            Add<DebugObject>(Text("DebugTitle", panel, "DEBUG").gameObject);

            var manager = Make<DebugSceneManager>("DebugSceneManager");

            // Save flags: each toggle calls its manager method on a value change.
            Set(manager, "FirstPlayDoneToggle", Toggle("FirstPlayDoneToggle", panel, v => manager.FirstPlayDoneValueChanged()));
            Set(manager, "OrbDontGenerateToggle", Toggle("OrbDontGenerateToggle", panel, v => manager.OrbGenerateToggleValueChanged()));
            Set(manager, "CharacterHideToggle", Toggle("CharacterHideToggle", panel, v => manager.CharacterVisibleToggleValueChanged()));
            Set(manager, "EventHideToggle", Toggle("EventHideToggle", panel, v => manager.EventVisibleToggleValueChanged()));

            // Owned orbs: the field is read when its set button is pressed.
            Set(manager, "PossessionOrbText", Make<TMP_InputField>("PossessionOrbText", panel));
            Button("PossessionOrbSetButton", panel, manager.PossessionOrbSetButtonClick);

            // Delete all: the toggle shows the button that deletes.
            Set(manager, "DeleteAllDataToggle", Toggle("DeleteAllDataToggle", panel, v => manager.DeleteAllDataToggleValueChanged()));
            Set(manager, "DeleteAllDataButton", Button("DeleteAllDataButton", panel, manager.DeleteAllDataButtonClick));

            // Current form and status values.
            Set(manager, "CurrentCharacterNameText", Text("CurrentCharacterNameText", panel));
            Set(manager, "KappatsuValueText", Text("KappatsuValueText", panel));
            Set(manager, "OsyaberiValueText", Text("OsyaberiValueText", panel));
            Set(manager, "UniqueValueText", Text("UniqueValueText", panel));
            Set(manager, "SunaoValueText", Text("SunaoValueText", panel));
            Set(manager, "PositiveValueText", Text("PositiveValueText", panel));

            // Status plus / minus and random.
            Button("StatusKappatsuUpButton", panel, manager.StatusKappatsuUpClick);
            Button("StatusKappatsuDownButton", panel, manager.StatusKappatsuDownClick);
            Button("StatusOsyaberiUpButton", panel, manager.StatusOsyaberiUpClick);
            Button("StatusOsyaberiDownButton", panel, manager.StatusOsyaberiDownClick);
            Button("StatusUniqueUpButton", panel, manager.StatusUniqueUpClick);
            Button("StatusUniqueDownButton", panel, manager.StatusUniqueDownClick);
            Button("StatusSunaoUpButton", panel, manager.StatusSunaoUpClick);
            Button("StatusSunaoDownButton", panel, manager.StatusSunaoDownClick);
            Button("StatusPositiveUpButton", panel, manager.StatusPositiveUpClick);
            Button("StatusPositiveDownButton", panel, manager.StatusPositiveDownClick);
            Button("StatusRandomButton", panel, manager.StatusRandomButtonClick);

            // Forced form: one button a character, each passing its id as the scene's int argument.
            foreach (CharacterId id in Enum.GetValues(typeof(CharacterId)))
            {
                int arg = (int)id;
                Button("ChangeCharacterButton_" + id, panel, () => manager.ChangeCharacterButtonClick(arg));
            }

            // Schedules the six test notifications.
            Button("DebugNotificationButton", panel, manager.DebugButtonClick);
        }

        /// <summary>Unloads every other scene but Common, then goes to the field: a start from any scene.</summary>
        static void Build_Debug_AnyScene()
        {
            var manager = Make<Debug_AnySceneManager>("Debug_AnySceneManager");
            Set(manager, "DebugWorldSerihu", false);
        }

        /// <summary>Sets the egg with a random status, then opens the evolution window after two seconds.</summary>
        static void Build_Debug_Evolution()
        {
            var manager = Make<Debug_EvolutionSceneManager>("Debug_EvolutionSceneManager");
            Set(manager, "SetCharacterIdBeforeEvolution", true);
            Set(manager, "RandomizeStatusBeforeEvolution", true);
            Set(manager, "BeforeEvolution", CharacterId.c11_Tamago);
        }

        /// <summary>Shows the boy, then a line and a random event balloon after a second.</summary>
        static void Build_Debug_EventBalloon()
        {
            RectTransform canvas = Kit.Canvas("Debug_EventBalloonCanvas", CanvasInitializer.Cameras.UI, "UI", 10);
            DebugMessageWindow("Debug_EventBalloon", canvas, false);

            var manager = Make<Debug_EventBalloonSceneManager>("Debug_EventBalloonSceneManager");
            manager.eventBalloons = DebugEventBalloons(canvas);
        }

        /// <summary>Standard orbs every 0.1 s, up to 20.</summary>
        static void Build_Debug_OrbGenerate()
        {
            var manager = Make<Debug_OrbGenerate>("Debug_OrbGenerate");
            Set(manager, "AutoStartGenerating", true);
        }

        /// <summary>Resets the world lines read and sets the events played to 70.</summary>
        static void Build_Debug_WorldSerihu()
        {
            Make<Debug_WorldSerihuSceneManager>("Debug_WorldSerihuSceneManager");
        }

        /// <summary>A message window writing five test pages; page feeds and the end are logged.</summary>
        static void Build_DebugMessageWindow()
        {
            RectTransform canvas = Kit.Canvas("DebugMessageWindowCanvas", CanvasInitializer.Cameras.UI, "UI", 10);
            var manager = Make<DebugMessageWindowSceneManager>("DebugMessageWindowSceneManager");
            MessageWindow window = DebugMessageWindow("DebugMessageWindow", canvas, true);
            ((UnityEvent)Get(window, "OnPageFeeded")).AddPersistentListener(manager, "OnPageChanged");
            ((UnityEvent)Get(window, "OnCompleted")).AddPersistentListener(manager, "OnTextWriteCompleted");
            Set(manager, "messageWindow", window);
        }

        /// <summary>
        /// A message window: its text, the blinking page-feed indicator and a tap area calling
        /// OnTouch. Objects are named after the given prefix so they stay apart from FrontUI's.
        /// </summary>
        private static MessageWindow DebugMessageWindow(string prefix, Component parent, bool windowNamedAsPrefix)
        {
            string windowName = windowNamedAsPrefix ? prefix : prefix + "_MessageWindow";
            Image image = Image(windowName, parent);
            var window = Add<MessageWindow>(image.gameObject);
            TextMeshProUGUI text = Text(prefix + "_MessageText", image);
            Image indicator = Image(prefix + "_NextIndicater", image);
            Add<NextIndicater>(indicator.gameObject);
            Set(window, "TMProText", text);
            Set(window, "PageFeedWaitingIndicater", indicator.gameObject);
            Set(window, "OnPageFeeded", new UnityEvent());
            Set(window, "OnCompleted", new UnityEvent());
            var touch = Add<Button>(image.gameObject);
            touch.image = image;
            touch.onClick.AddListener(window.OnTouch);
            return window;
        }

        /// <summary>
        /// The event balloons of the balloon debug scene: at the stage's bottom left (the origin the
        /// event positions are measured from), with the balloon button hidden until a balloon is
        /// shown. EventBalloons wires the balloon's click itself on Start.
        /// </summary>
        private static EventBalloons DebugEventBalloons(Component parent)
        {
            RectTransform root = Rect("Debug_EventBalloons", parent);
            root.anchoredPosition = new Vector2(-Constants.RESOLUTION_X / 2, -Constants.RESOLUTION_Y / 2 + Constants.STAGEPANEL_BOTTOM_OFFSET_Y);
            var balloons = Add<EventBalloons>(root.gameObject);
            Button balloon = Button("Debug_BalloonButton", root);
            balloon.image.sprite = UnityEngine.Sprite.Create("EventBalloon");
            Set(balloons, "BalloonButton", balloon);
            return balloons;
        }
    }
}
