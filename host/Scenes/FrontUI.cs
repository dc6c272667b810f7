// Builds the FrontUI_Menu scene as the engine reads its scene file: the canvas with the header
// (orb count, name, help, share and debug buttons), the message panel with its MessageWindow and
// NextIndicater, the evolution, world-line and video buttons, the event balloons, the world-line fade
// and message window, and the footer's BottomButtonsController with its five button panels. Each
// button's click calls the public method of the scene's script that its name says; button objects
// are named after that method (FrontUI_MenuSceneManager.OnHeaderButtonHelpPressed gives
// "HeaderButtonHelp") so that the player's `click` can find them. A panel is shown at
// anchoredPosition 0 and moved off to x 640 when hidden, as BottomButtonsController does. No game
// rule lives here.
using naichilab;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Host
{
    public static partial class SceneBuilders
    {
        static void Build_FrontUI_Menu()
        {
            // The canvas: 640x1136, drawn by the UI camera.
            RectTransform canvas = Kit.Canvas("FrontUI_MenuCanvas", CanvasInitializer.Cameras.UI, "UI", 10);

            var manager = Kit.Make<FrontUI_MenuSceneManager>("FrontUI_MenuSceneManager", canvas);

            // ---- Header: 72 pixels at the top of the screen; the orb counter right of centre, where the
            // Common scene's orb goal catches gained orbs ----
            RectTransform header = FrontUIParts.RectOf(Kit.Image("Header", canvas));
            header.anchoredPosition = new Vector2(0, Constants.RESOLUTION_Y / 2 - Constants.STAGEPANEL_TOP_OFFSET_Y / 2);
            header.sizeDelta = new Vector2(Constants.RESOLUTION_X, Constants.STAGEPANEL_TOP_OFFSET_Y);

            Image headerOrbIcon = Kit.Image("HeaderOrbIcon", header);
            headerOrbIcon.sprite = Sprite.Create("Orb");
            FrontUIParts.RectOf(headerOrbIcon).anchoredPosition = new Vector2(130, 0);
            TextMeshProUGUI headerOrbText = FrontUIParts.Label("HeaderOrbText", header, "0", new Vector2(178, 0));
            TextMeshProUGUI orbNumberForEvolutionText = FrontUIParts.Label("OrbNumberForEvolutionText", header, "", new Vector2(250, 0));
            TextMeshProUGUI headerNameText = FrontUIParts.Label("HeaderNameText", header, "", new Vector2(-180, 0));

            Button helpButton = Kit.Button("HeaderButtonHelp", header, manager.OnHeaderButtonHelpPressed);
            FrontUIParts.Place(helpButton, new Vector2(-40, 0), "Help");
            Button shareButton = Kit.Button("HeaderButtonScreenShot", header, manager.OnHeaderButtonScreenShotPressed);
            FrontUIParts.Place(shareButton, new Vector2(40, 0), "ScreenShot");
            Button debugButton = Kit.Button("HeaderButtonDebug", header, manager.OnHeaderButtonDebugPressed);
            FrontUIParts.Place(debugButton, new Vector2(-290, 0), "Debug");
            Kit.Add<DebugObject>(debugButton.gameObject);

            // ---- Over the stage: evolution, world-line and video buttons, event balloons ----
            Button evolutionButton = Kit.Button("EvolutionButton", canvas, manager.OnEvolutionButtonPressed);
            FrontUIParts.Place(evolutionButton, new Vector2(0, -160), "EvolutionButton");

            FrontUIParts.BuildWorldSerihuButton(canvas);
            FrontUIParts.BuildDougaButton(canvas);
            FrontUIParts.BuildEventBalloons(canvas);

            // ---- The world-line fade and its message window (BottomButtonsController hides both on Start).
            // Made before the main message window: each MessageWindow hands itself to
            // MessageWindowManager.SetMessageWindow on Start, and the main window has to be the last
            // one to do so, while this one has to start before BottomButtonsController deactivates it.
            Image worldSerihuFadeImage = Kit.Image("WorldSerihuFadeImage", canvas);
            worldSerihuFadeImage.color = new Color(0, 0, 0, 0);
            FrontUIParts.RectOf(worldSerihuFadeImage).sizeDelta = new Vector2(Constants.RESOLUTION_X, Constants.RESOLUTION_Y);
            MessageWindow worldSerihuMessageWindow = FrontUIParts.BuildMessageWindow("WorldSerihuMessageWindow", "WorldSerihuText", "WorldSerihuNextIndicater", canvas);
            worldSerihuMessageWindow.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 0);

            // ---- The message panel: 170 pixels above the footer; Line sits on its top edge ----
            RectTransform messagePanel = FrontUIParts.RectOf(Kit.Image("MessagePanel", canvas));
            messagePanel.anchoredPosition = new Vector2(0, -Constants.RESOLUTION_Y / 2 + 128 + Constants.TEXT_AREA_HEIGHT / 2);
            messagePanel.sizeDelta = new Vector2(Constants.RESOLUTION_X, Constants.TEXT_AREA_HEIGHT);
            FrontUIParts.BuildMessageWindow("MessageWindow", "MessageText", "NextIndicater", messagePanel);

            RectTransform line = FrontUIParts.RectOf(Kit.Image("Line", canvas));
            line.anchoredPosition = new Vector2(0, 290);
            line.sizeDelta = new Vector2(Constants.RESOLUTION_X, 4);

            // ---- Footer: BottomButtonsController and its five panels, 128 pixels at the bottom ----
            RectTransform footer = Kit.Rect("BottomButtons", canvas);
            footer.anchoredPosition = new Vector2(0, -Constants.RESOLUTION_Y / 2 + 64);
            footer.sizeDelta = new Vector2(Constants.RESOLUTION_X, 128);

            // Menu: field, status, collection book, settings.
            RectTransform menuPanel = FrontUIParts.Panel("MenuButtonsPanel", footer, true);
            Button fieldButton = Kit.Button("FooterButtonField", menuPanel, manager.OnFooterButtonFieldPressed);
            FrontUIParts.Place(fieldButton, new Vector2(80, 0), "Field");
            Button statusButton = Kit.Button("FooterButtonStatus", menuPanel, manager.OnFooterButtonStatusPressed);
            FrontUIParts.Place(statusButton, new Vector2(240, 0), "Status");
            Button dictionaryButton = Kit.Button("FooterButtonDictionary", menuPanel, manager.OnFooterButtonDictionaryPressed);
            FrontUIParts.Place(dictionaryButton, new Vector2(400, 0), "Dictionary");
            Button optionButton = Kit.Button("FooterButtonOption", menuPanel, manager.OnFooterButtonOptionPressed);
            FrontUIParts.Place(optionButton, new Vector2(560, 0), "Option");

            var colorController = Kit.Add<FrontUIFooterButtonColorController>(menuPanel.gameObject);
            Kit.Set(colorController, "FieldButton", Kit.Add<ButtonColorInitializer>(fieldButton.gameObject));
            Kit.Set(colorController, "StatusButton", Kit.Add<ButtonColorInitializer>(statusButton.gameObject));
            Kit.Set(colorController, "DictionaryButton", Kit.Add<ButtonColorInitializer>(dictionaryButton.gameObject));
            Kit.Set(colorController, "OptionButton", Kit.Add<ButtonColorInitializer>(optionButton.gameObject));

            // The field button's lock timer: a badge with the remaining time on the field button.
            var remainTime = Kit.Add<FrontUIRemainTimeController>(Kit.Rect("FieldChangeRemainTime", fieldButton).gameObject);
            Image remainTimeRect = Kit.Image("RemainTimeRect", remainTime);
            FrontUIParts.RectOf(remainTimeRect).anchoredPosition = new Vector2(0, -40);
            TextMeshProUGUI remainTimeText = FrontUIParts.Label("RemainTimeText", remainTimeRect, "", Vector2.zero);
            Kit.Set(remainTime, "FieldChangeButton", fieldButton);
            Kit.Set(remainTime, "RemainTimeRect", remainTimeRect);
            Kit.Set(remainTime, "RemainTimeText", remainTimeText);
            Kit.Set(remainTime, "FieldImage", fieldButton.image.sprite);
            Kit.Set(remainTime, "EmptyFieldImage", Sprite.Create("FieldEmpty"));

            // Event: the two answers, each with its text and, once answered, the status it gave.
            RectTransform eventPanel = FrontUIParts.Panel("EventButtonsPanel", footer, false);
            TextMeshProUGUI eventTextA, eventParamA, eventTextB, eventParamB;
            FrontUIParts.EventButton("EventSelectionButtonA", eventPanel, new Vector2(160, 0), manager.OnEventSelectionButtonAPressed, "EventTextA", "EventParamA", out eventTextA, out eventParamA);
            FrontUIParts.EventButton("EventSelectionButtonB", eventPanel, new Vector2(480, 0), manager.OnEventSelectionButtonBPressed, "EventTextB", "EventParamB", out eventTextB, out eventParamB);

            // Evolution: OK and share.
            RectTransform evolutionPanel = FrontUIParts.Panel("EvolutionButtonPanel", footer, false);
            FrontUIParts.TextButton("FooterButtonEvolutionOK", evolutionPanel, new Vector2(160, 0), manager.OnFooterButtonEvolutionOKPressed, null);
            FrontUIParts.TextButton("FooterButtonEvolutionShare", evolutionPanel, new Vector2(480, 0), manager.OnFooterButtonEvolutionSharePressed, null);

            // Before the planet: next, with the text the evolution scene sets.
            RectTransform wakuseiPrePanel = FrontUIParts.Panel("WakuseiPreButtonPanel", footer, false);
            TextMeshProUGUI wakuseiNextButtonText = FrontUIParts.TextButton("FooterButtonWakuseiNext", wakuseiPrePanel, new Vector2(320, 0),
                manager.OnFooterButtonWakuseiNextPressed, "WakuseiNextButtonText").GetComponentInChildren<TextMeshProUGUI>();

            // The planet: status and end.
            RectTransform wakuseiPanel = FrontUIParts.Panel("WakuseiButtonPanel", footer, false);
            FrontUIParts.TextButton("FooterButtonWakuseiStatus", wakuseiPanel, new Vector2(160, 0), manager.OnFooterButtonWakuseiStatusPressed, null);
            FrontUIParts.TextButton("FooterButtonWakuseiEnd", wakuseiPanel, new Vector2(480, 0), manager.OnFooterButtonWakuseiEndPressed, null);

            var controller = Kit.Add<BottomButtonsController>(footer.gameObject);
            Kit.Set(controller, "MenuButtonsPanel", menuPanel);
            Kit.Set(controller, "EventButtonsPanel", eventPanel);
            Kit.Set(controller, "EvolutionButtonPanel", evolutionPanel);
            Kit.Set(controller, "WakuseiPreButtonPanel", wakuseiPrePanel);
            Kit.Set(controller, "WakuseiButtonPanel", wakuseiPanel);
            Kit.Set(controller, "EventTextA", eventTextA);
            Kit.Set(controller, "EventTextB", eventTextB);
            Kit.Set(controller, "EventParamA", eventParamA);
            Kit.Set(controller, "EventParamB", eventParamB);
            Kit.Set(controller, "EvolutionButton", evolutionButton);
            Kit.Set(controller, "WakuseiNextButtonText", wakuseiNextButtonText);
            Kit.Set(controller, "OrbNumberForEvolutionText", orbNumberForEvolutionText);
            Kit.Set(controller, "HeaderOrbText", headerOrbText);
            Kit.Set(controller, "HeaderNameText", headerNameText);
            Kit.Set(controller, "HelpButton", helpButton);
            Kit.Set(controller, "FieldChangeRemainTimeController", remainTime);
            Kit.Set(controller, "worldSerihuFadeImage", worldSerihuFadeImage);
            Kit.Set(controller, "worldSerihuMessageWindow", worldSerihuMessageWindow);
            Kit.Set(controller, "ColorController", colorController);

            Kit.Set(manager, "MessagePanel", messagePanel);
            Kit.Set(manager, "Line", line);
            Kit.Set(manager, "btnController", controller);
        }

        /// <summary>The FrontUI_Menu builder's own pieces.</summary>
        static class FrontUIParts
        {
            /// <summary>A MessageWindow with its text and its blinking page-feed indicator; a tap on the
            /// window (the button of the same name) calls MessageWindow.OnTouch.</summary>
            internal static MessageWindow BuildMessageWindow(string name, string textName, string indicatorName, Component parent)
            {
                Image windowImage = Kit.Image(name, parent);
                RectOf(windowImage).sizeDelta = new Vector2(Constants.RESOLUTION_X - 40, Constants.TEXT_AREA_HEIGHT - 20);
                var window = Kit.Add<MessageWindow>(windowImage.gameObject);
                TextMeshProUGUI text = Label(textName, windowImage, "", Vector2.zero);
                text.alignment = TextAlignmentOptions.TopLeft;
                Image indicatorImage = Kit.Image(indicatorName, windowImage);
                indicatorImage.sprite = Sprite.Create("NextIndicater");
                RectOf(indicatorImage).anchoredPosition = new Vector2(280, -60);
                Kit.Add<NextIndicater>(indicatorImage.gameObject);

                Kit.Set(window, "TMProText", text);
                Kit.Set(window, "PageFeedWaitingIndicater", indicatorImage.gameObject);
                Kit.Set(window, "OnPageFeeded", new UnityEvent());
                Kit.Set(window, "OnCompleted", new UnityEvent());

                var touch = Kit.Add<Button>(window.gameObject);
                touch.image = windowImage;
                touch.onClick.AddListener(window.OnTouch);
                return window;
            }

            /// <summary>WorldSerihuButtonController with its two animated buttons, the feather (Home, Sweets)
            /// and the crow (Park, Shrine, Neon). Each animator's In clip slides its button in from the
            /// right side of the stage, Out and Reset slide it back off; the button calls ButtonClicked.</summary>
            internal static void BuildWorldSerihuButton(RectTransform canvas)
            {
                RectTransform root = Kit.Rect("WorldSerihuButtonController", canvas);
                root.anchoredPosition = Vector2.zero;
                var worldSerihu = Kit.Add<WorldSerihuButtonController>(root.gameObject);

                Vector2 shown = new Vector2(240, 120);
                Vector2 hidden = new Vector2(Constants.RESOLUTION_X + 120, 120);
                Animator karasu = SlidingObject("Karasu", root, hidden, shown, "In", "Out");
                Animator hane = SlidingObject("Hane", root, hidden, shown, "In", "Out");
                Button karasuButton = Kit.Button("WorldSerihuButtonKarasu", karasu, worldSerihu.ButtonClicked);
                karasuButton.image.sprite = Sprite.Create("Karasu");
                Button haneButton = Kit.Button("WorldSerihuButtonHane", hane, worldSerihu.ButtonClicked);
                haneButton.image.sprite = Sprite.Create("Hane");

                Kit.Set(worldSerihu, "karasuAnim", karasu);
                Kit.Set(worldSerihu, "haneAnim", hane);
                Kit.Set(worldSerihu, "buttonImage", haneButton.image);
            }

            /// <summary>The reward video button: its Down clip lowers it from above the header into the
            /// stage's top left, Up and Reset raise it again; the button calls DougaButton.ButtonClicked.
            /// The reward orbs come out under it (orb-area coordinates, the stage's bottom left being 0,0).</summary>
            internal static void BuildDougaButton(RectTransform canvas)
            {
                Vector2 shown = new Vector2(-240, 380);
                Vector2 hidden = new Vector2(-240, Constants.RESOLUTION_Y / 2 + 100);
                Animator anim = SlidingObject("Douga", canvas, hidden, shown, "Down", "Up");
                var douga = Kit.Add<DougaButton>(anim.gameObject);
                Button button = Kit.Button("DougaButton", anim, douga.ButtonClicked);
                button.image.sprite = Sprite.Create("DougaButton");

                Kit.Set(douga, "anim", anim);
                Kit.Set(douga, "button", button);
                Kit.Set(douga, "buttonImage", button.image);
                Kit.Set(douga, "orbSpawnPosition", new Vector2(Constants.RESOLUTION_X / 2 + shown.x, 300));
            }

            /// <summary>EventBalloons at the stage's bottom left (the orb area's origin, where the event
            /// positions are measured from) with its balloon button, hidden until a balloon is shown.
            /// EventBalloons wires the balloon's click itself on Start.</summary>
            internal static void BuildEventBalloons(RectTransform canvas)
            {
                RectTransform root = Kit.Rect("EventBalloons", canvas);
                root.anchoredPosition = new Vector2(-Constants.RESOLUTION_X / 2, -Constants.RESOLUTION_Y / 2 + Constants.STAGEPANEL_BOTTOM_OFFSET_Y);
                var balloons = Kit.Add<EventBalloons>(root.gameObject);
                Button balloon = Kit.Button("BalloonButton", root);
                balloon.image.sprite = Sprite.Create("EventBalloon");
                Kit.Set(balloons, "BalloonButton", balloon);
            }

            /// <summary>An animated object, at its hidden pose until its show clip plays.</summary>
            internal static Animator SlidingObject(string name, Component parent, Vector2 hidden, Vector2 shown, string showTrigger, string hideTrigger)
            {
                RectTransform rect = Kit.Rect(name, parent);
                rect.anchoredPosition = hidden;
                var clip = Kit.Add<SlideClip>(rect.gameObject);
                clip.ShownPosition = shown;
                clip.HiddenPosition = hidden;

                var controller = new RuntimeAnimatorController();
                controller.name = name + "Animator";
                controller.AddEvent(showTrigger, SlideClip.Duration, "SlideIn");
                controller.AddEvent(hideTrigger, SlideClip.Duration, "SlideOut");
                controller.AddEvent("Reset", 0f, "SlideOut");
                var animator = Kit.Add<Animator>(rect.gameObject);
                animator.runtimeAnimatorController = controller;
                return animator;
            }

            /// <summary>Plays the part of a slide-in/slide-out animation clip: the stand-in Animator calls
            /// SlideIn/SlideOut by animation event when the clip would have reached its end pose.</summary>
            public class SlideClip : MonoBehaviour
            {
                public const float Duration = 0.5f;
                public Vector2 ShownPosition;
                public Vector2 HiddenPosition;

                void SlideIn()
                {
                    GetComponent<RectTransform>().anchoredPosition = ShownPosition;
                }

                void SlideOut()
                {
                    GetComponent<RectTransform>().anchoredPosition = HiddenPosition;
                }
            }

            /// <summary>A footer panel, shown at x 0 or moved off at x 640.</summary>
            internal static RectTransform Panel(string name, Component parent, bool shown)
            {
                RectTransform panel = Kit.Rect(name, parent);
                panel.anchoredPosition = new Vector2(shown ? 0 : Constants.RESOLUTION_X, 0);
                panel.sizeDelta = new Vector2(Constants.RESOLUTION_X, 128);
                return panel;
            }

            /// <summary>An event answer: a MyButton whose text root is the answer text, with the status text below it.</summary>
            internal static MyButton EventButton(string name, Component parent, Vector2 position, UnityAction onClick, string textName, string paramName,
                out TextMeshProUGUI text, out TextMeshProUGUI param)
            {
                MyButton button = TextButton(name, parent, position, onClick, textName);
                text = button.GetComponentInChildren<TextMeshProUGUI>();
                param = Label(paramName, button, "", new Vector2(0, -24));
                param.enabled = false;
                return button;
            }

            /// <summary>A MyButton with a text root that sinks while pressed or disabled.</summary>
            internal static MyButton TextButton(string name, Component parent, Vector2 position, UnityAction onClick, string textName)
            {
                MyButton button = Kit.Button<MyButton>(name, parent, onClick);
                RectTransform rect = LeftAnchored(button);
                rect.anchoredPosition = position;
                rect.sizeDelta = new Vector2(300, 100);
                button.image.sprite = Sprite.Create("ButtonBase");
                TextMeshProUGUI text = Label(textName ?? name + "Text", button, "", Vector2.zero);
                text.alignment = TextAlignmentOptions.Center;
                Kit.Set(button, "_rectTransformTextRoot", text.GetComponent<RectTransform>());
                return button;
            }

            internal static void Place(Button button, Vector2 position, string sprite)
            {
                button.GetComponent<RectTransform>().anchoredPosition = position;
                if (button.transform.parent.name.EndsWith("Panel"))
                {
                    LeftAnchored(button);
                }
                button.image.sprite = Sprite.Create(sprite);
            }

            /// <summary>A text with its RectTransform.</summary>
            internal static TextMeshProUGUI Label(string name, Component parent, string text, Vector2 position)
            {
                RectTransform rect = Kit.Rect(name, parent);
                rect.anchoredPosition = position;
                var t = Kit.Add<TextMeshProUGUI>(rect.gameObject);
                t.text = text;
                return t;
            }

            /// <summary>Anchors a footer button to its panel's left edge, so that its x is measured from
            /// there and a panel moved off by 640 takes all its buttons off the screen.</summary>
            internal static RectTransform LeftAnchored(Component c)
            {
                RectTransform rect = c.GetComponent<RectTransform>();
                rect.anchorMin = new Vector2(0, 0.5f);
                rect.anchorMax = new Vector2(0, 0.5f);
                return rect;
            }

            internal static RectTransform RectOf(Component c)
            {
                return c.GetComponent<RectTransform>();
            }
        }
    }
}
