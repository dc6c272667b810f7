// The scenes of a game's start: SplashLogos (LogoViewer), Title (no script in the code) and Opening
// (the prologue: OpeningSceneManager, its image panels and its message window).
using System.Collections.Generic;
using naichilab;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Host
{
    public static partial class SceneBuilders
    {
        static void Build_SplashLogos()
        {
            RectTransform canvas = Kit.Canvas("Canvas", CanvasInitializer.Cameras.UI, "UI", 10);
            Image logo = Kit.Image("Logo", canvas);
            var viewer = Kit.Add<LogoViewer>(logo.gameObject);
            Kit.Set(viewer, "LogoImages", new List<Sprite> { Sprite.Create("logo_naichilab") });
        }

        static void Build_Title()
        {
            // The Title scene holds no script of the code.
        }

        static void Build_Opening()
        {
            RectTransform canvas = Kit.Canvas("Canvas", CanvasInitializer.Cameras.UI, "UI", 10);

            // One picture per page; the manager slides the current one to x = 0 and the others to -640.
            var panels = new List<RectTransform>();
            RectTransform images = Kit.Rect("Images", canvas);
            for (int i = 1; i <= 4; i++)
            {
                Image panel = Kit.Image("Image" + i.ToString("00"), images);
                panel.sprite = Sprite.Create("opening_" + i.ToString("00"));
                var rt = panel.GetComponent<RectTransform>();
                rt.anchoredPosition = new Vector2(-640, 0);
                panels.Add(rt);
            }

            MessageWindow window = Start_MessageWindow("MessageWindow", canvas);

            var manager = Kit.Make<OpeningSceneManager>("OpeningSceneManager");
            Kit.Set(manager, "imagePanels", panels);
            Kit.Set(manager, "ImageIndexes", new List<int> { 0, 1, 2, 3, 3 });
            Kit.Set(manager, "window", window);

            // The scene's persistent listeners: the window's page feed and completion drive the manager.
            window.GetOnPageFeededUnityEvent().AddListener(manager.OnPageChanged);
            window.GetOnCompletedUnityEvent().AddListener(manager.OnWriteCompleted);

            Kit.Button("SkipButton", canvas, manager.OnSkipButtonPressed);
        }

        /// <summary>
        /// A message window: the window image (a tap on it calls OnTouch), its text, the page-feed
        /// indicator (NextIndicater) and the two UnityEvents the scene wires.
        /// </summary>
        private static MessageWindow Start_MessageWindow(string name, Component parent)
        {
            Button frame = Kit.Button(name, parent);
            TextMeshProUGUI text = Kit.Text("MessageText", frame);
            Image next = Kit.Image("NextIndicater", frame);
            next.sprite = Sprite.Create("next_indicater");
            Kit.Add<NextIndicater>(next.gameObject);

            var window = Kit.Add<MessageWindow>(frame.gameObject);
            Kit.Set(window, "TMProText", text);
            Kit.Set(window, "PageFeedWaitingIndicater", next.gameObject);
            Kit.Set(window, "OnPageFeeded", new UnityEvent());
            Kit.Set(window, "OnCompleted", new UnityEvent());
            frame.onClick.AddListener(window.OnTouch);
            return window;
        }
    }
}
