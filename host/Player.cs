// The player's engine side: starts the first scene, advances game time frame by frame at 60 frames
// a second, feeds the mouse, clicks buttons, and reports what is on screen. No game rule lives here.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using naichilab;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Host
{
    /// <summary>
    /// Drives the engine one fixed frame at a time. Commands go in through Run, and reports come
    /// out as text.
    /// </summary>
    public class Player
    {
        /// <summary>
        /// Every wait is counted in whole frames of this length. Game time advances only when Frame
        /// is called.
        /// </summary>
        public const float FrameTime = 1f / 60f;

        public bool Quit { get; private set; }

        /// <summary>A fresh engine; prefsFile, when given, becomes PLAYERPREFS_FILE.</summary>
        public Player(string prefsFile = null)
        {
            if (prefsFile != null)
            {
                // Sets a process-wide variable, so it also applies to any later Player in the same
                // process.
                Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", prefsFile);
            }
            // The builder hook is set before Reset and before any LoadScene, so loading a scene by
            // name runs SceneBuilders.Build for it.
            SceneManager.SceneBuilder = SceneBuilders.Build;
            Engine.Reset();
        }

        /// <summary>Plays Common, or a debug scene beside it as the editor's Play button would.</summary>
        public void Start(string scene = null)
        {
            // Common is always loaded first. A debug scene is loaded beside it additively, so both
            // are present.
            SceneManager.LoadScene("Common", LoadSceneMode.Additive);
            if (!string.IsNullOrEmpty(scene))
            {
                SceneManager.LoadScene(scene, LoadSceneMode.Additive);
            }
            // One frame runs before Start returns.
            Frame();
        }

        public void Frame()
        {
            Engine.Frame(FrameTime);
        }

        public void Wait(float seconds)
        {
            // Converts seconds to frames with a minimum of one. Wait(0.1) gives round(6.0) = 6
            // frames. Wait(0.005) rounds to 0 and still runs 1 frame.
            int frames = Math.Max(1, (int)Math.Round(seconds / FrameTime));
            for (int i = 0; i < frames; i++)
            {
                Frame();
            }
        }

        public void Hold(float x, float y, float seconds)
        {
            // The mouse stays pressed for the whole wait. It is then released, and one more frame
            // runs so the release lands on a frame of its own.
            Input.SetMouse(new Vector3(x, y, 0), true);
            Wait(seconds);
            Input.SetMouse(new Vector3(x, y, 0), false);
            Frame();
        }

        public void Tap(float x, float y)
        {
            // At 60 frames a second, a tap is 6 pressed frames followed by 1 released frame.
            Hold(x, y, 0.1f);
        }

        /// <summary>Clicks the active button of that name in a loaded scene.</summary>
        public bool Click(string name)
        {
            // Only a button that is on screen, enabled and interactable can be clicked. Among
            // objects sharing the name, the first usable one wins.
            Button b = Find<Button>(name, o => OnScreen(o) && o.enabled && o.interactable);
            if (b == null)
            {
                return false;
            }
            // The click runs through Guard, so a throwing handler is recorded and the frame still
            // runs.
            Guard(() => b.Click());
            Frame();
            return true;
        }

        public bool Toggle(string name)
        {
            // Toggles are checked with activeInHierarchy alone, not OnScreen.
            Toggle t = Find<Toggle>(name, o => o.gameObject.activeInHierarchy && o.interactable);
            if (t == null)
            {
                return false;
            }
            // Flipping isOn triggers the toggle's onValueChanged listeners inside Guard.
            Guard(() => t.isOn = !t.isOn);
            Frame();
            return true;
        }

        public bool Type(string name, string text)
        {
            TMP_InputField f = Find<TMP_InputField>(name, o => o.gameObject.activeInHierarchy);
            if (f == null)
            {
                return false;
            }
            // The text is assigned in one step rather than typed character by character.
            Guard(() => f.text = text);
            Frame();
            return true;
        }

        /// <summary>Like the engine's event system, an exception in a handler is logged and play goes on.</summary>
        static void Guard(Action input)
        {
            try
            {
                input();
            }
            catch (Exception e)
            {
                // The exception is recorded in Engine.Exceptions and logged, and it is not
                // rethrown, so the command that caused it still returns normally.
                Engine.Exceptions.Add(e);
                Debug.LogError(e);
            }
        }

        public void Pause(bool paused)
        {
            Engine.ApplicationPause(paused);
            Frame();
        }

        public static T Find<T>(string name, Func<T, bool> usable = null) where T : Component
        {
            // Compares every object's name exactly. Returns the first component of type T that
            // passes usable, or null when there is none.
            return Engine.AllObjects()
                .Where(g => g.name == name)
                .Select(g => g.GetComponent<T>())
                .FirstOrDefault(c => c != null && (usable == null || usable(c)));
        }

        /// <summary>Runs one command line and returns what it reports.</summary>
        public string Run(string line)
        {
            // The line is split into at most three words, so the TEXT in "type NAME TEXT" keeps
            // its spaces.
            string[] words = line.Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
            // Parsing uses the invariant culture, so "0.5" is read the same way under any locale.
            Func<int, float> number = i => float.Parse(words[i], CultureInfo.InvariantCulture);
            try
            {
                switch (words[0])
                {
                    case "wait":
                        Wait(number(1));
                        return null;
                    case "tap":
                        Tap(number(1), number(2));
                        return null;
                    case "hold":
                        // hold needs four words, so the line is split again with no limit.
                        words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
                        Hold(number(1), number(2), number(3));
                        return null;
                    case "click":
                        // The name is everything after "click ", so names with spaces work. A bare
                        // "click" throws ArgumentOutOfRangeException and is answered as a bad
                        // command.
                        return Click(line.Substring(6).Trim()) ? null : "no usable button " + line.Substring(6).Trim();
                    case "toggle":
                        return Toggle(line.Substring(7).Trim()) ? null : "no usable toggle " + line.Substring(7).Trim();
                    case "type":
                        // Without a name, words[1] throws IndexOutOfRangeException, and the catch
                        // below answers it. A missing TEXT becomes an empty string.
                        return Type(words[1], words.Length > 2 ? words[2] : "") ? null : "no input field " + words[1];
                    case "pause":
                        Pause(true);
                        return null;
                    case "resume":
                        Pause(false);
                        return null;
                    case "state":
                        return State();
                    case "quit":
                        // The engine is told about the quit before Quit is set, which Program
                        // reads to stop its loop.
                        Engine.ApplicationQuit();
                        Quit = true;
                        return "bye";
                    default:
                        return "unknown command " + words[0];
                }
            }
            catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentOutOfRangeException)
            {
                return "bad command: " + line;
            }
        }

        /// <summary>Whether a UI object lies on the screen: active, and no panel moved it off sideways.</summary>
        public static bool OnScreen(Component c)
        {
            if (!c.gameObject.activeInHierarchy)
            {
                return false;
            }
            float x = 0;
            // Sums anchoredPosition.x over the object and each RectTransform ancestor. Only
            // horizontal offsets count: a panel at x 640 on a 640-wide screen gives 640, which is
            // not less than 640, so it is off screen.
            for (Transform t = c.transform; t != null; t = t.parent)
            {
                var rt = t as RectTransform;
                if (rt != null)
                {
                    x += rt.anchoredPosition.x;
                }
            }
            return Math.Abs(x) < Screen.width;
        }

        /// <summary>The last few different sounds, a repeated one counted: "orb countup serihu_ppp x12".</summary>
        static string Sounds(List<AudioClip> clips)
        {
            // Run-length encodes consecutive clips with the same name. For example, orb, orb,
            // countup becomes "orb x2 countup".
            var runs = new List<KeyValuePair<string, int>>();
            foreach (AudioClip c in clips)
            {
                if (runs.Count > 0 && runs[runs.Count - 1].Key == c.name)
                {
                    runs[runs.Count - 1] = new KeyValuePair<string, int>(c.name, runs[runs.Count - 1].Value + 1);
                }
                else
                {
                    runs.Add(new KeyValuePair<string, int>(c.name, 1));
                }
            }
            // Only the last five runs are kept, oldest first.
            return string.Join(" ", runs.Skip(Math.Max(0, runs.Count - 5)).Select(r => r.Value > 1 ? r.Key + " x" + r.Value : r.Key));
        }

        public string State()
        {
            var sb = new StringBuilder();
            var gm = GameManager.Instance;
            var scenes = Enumerable.Range(0, SceneManager.sceneCount).Select(i => SceneManager.GetSceneAt(i).name);
            sb.AppendLine("time: " + Time.time.ToString("0.00", CultureInfo.InvariantCulture));
            sb.AppendLine("scenes: " + string.Join(", ", scenes));
            // The game lines are written only when a GameManager instance exists.
            if (gm != null)
            {
                sb.AppendLine("window: " + gm.SceneSwitcher.GetCurrentWindow());
                sb.AppendLine("dialogs: " + string.Join(", ", gm.SceneSwitcher.GetCurrentDialogs()));
                sb.AppendLine("field: " + gm.SaveData.LastSelectedField());
                sb.AppendLine("orbs owned: " + gm.SaveData.PossessionOrb());
                CharacterScriptableObject c = gm.CharacterScriptableObjectManager.GetCurrentCharacter();
                sb.AppendLine("character: " + gm.SaveData.CharacterId() + (c != null ? " " + c.GetCharacterName() : ""));
            }
            // Takes the object list once, so every section below reports on the same objects.
            var objects = Engine.AllObjects().ToList();
            foreach (AudioSource s in objects.SelectMany(o => o.GetComponents<AudioSource>()))
            {
                sb.AppendLine(string.Format(CultureInfo.InvariantCulture, "audio {0}: {1} {2} volume {3:0.00}{4}",
                    s.gameObject.name, s.clip != null ? s.clip.name : "-", s.isPlaying ? "playing" : "stopped", s.volume,
                    s.OneShots.Count > 0 ? ", sounds " + Sounds(s.OneShots) : ""));
            }
            // A text is listed only when it is enabled, on screen and not empty. Newlines become "
            // / " so each text stays on one line.
            foreach (TextMeshProUGUI t in objects.Select(o => o.GetComponent<TextMeshProUGUI>()).Where(t => t != null && t.enabled && OnScreen(t) && !string.IsNullOrEmpty(t.text)))
            {
                sb.AppendLine("text " + t.gameObject.name + ": " + t.text.Replace("\n", " / "));
            }
            Camera cam = Camera.main;
            foreach (Character ch in objects.Select(o => o.GetComponent<Character>()).Where(c => c != null && c.gameObject.activeInHierarchy))
            {
                Collider body = ch.GetComponent<Collider>();
                // The centre of the body collider is used when there is one, otherwise the
                // transform. Without Camera.main, world coordinates are printed as they are.
                Vector3 w = body != null ? body.bounds.center : ch.transform.position;
                Vector3 p = cam != null ? cam.WorldToScreenPoint(w) : w;
                // EffectAnimator is read by name. The icon shown is the animator's most recent
                // trigger.
                Animator effect = (Animator)Kit.Get(ch, "EffectAnimator");
                sb.AppendLine(string.Format(CultureInfo.InvariantCulture, "boy at {0:0} {1:0}{2}", p.x, p.y,
                    effect != null && effect.Triggers.Count > 0 ? ", icon " + effect.Triggers.Last() : ""));
            }
            foreach (Orb o in objects.Select(o => o.GetComponent<Orb>()).Where(o => o != null && o.gameObject.activeInHierarchy))
            {
                Vector3 p = cam != null ? cam.WorldToScreenPoint(o.transform.position) : o.transform.position;
                sb.AppendLine(string.Format(CultureInfo.InvariantCulture, "orb at {0:0} {1:0}", p.x, p.y));
            }
            // Each EventBalloons object contributes its first Button found by
            // GetComponentInChildren, whether or not that button is active.
            foreach (Button b in objects.Where(o => o.GetComponent<EventBalloons>() != null).Select(o => o.GetComponentInChildren<Button>()).Where(b => b != null))
            {
                Vector2 p = new Vector2(Screen.width / 2f, Screen.height / 2f);
                for (Transform t = b.transform; t != null; t = t.parent)
                {
                    var rt = t as RectTransform;
                    if (rt != null)
                    {
                        // The position is the screen centre plus the sum of anchoredPositions. For
                        // example, centre (320, 568) with offsets (-320, -400) and (10, 20) gives
                        // (10, 188).
                        p += rt.anchoredPosition;
                    }
                }
                sb.AppendLine(string.Format(CultureInfo.InvariantCulture, "balloon {0} at {1:0} {2:0}", b.gameObject.name, p.x, p.y));
            }
            // This query is lazy and is only evaluated when joined below, after the toggle lines,
            // so buttons come last in the report.
            var buttons = objects.Select(o => o.GetComponent<Button>()).Where(b => b != null && b.enabled && b.interactable && OnScreen(b)).Select(b => b.gameObject.name);
            foreach (Toggle t in objects.Select(o => o.GetComponent<Toggle>()).Where(t => t != null && OnScreen(t)))
            {
                sb.AppendLine("toggle " + t.gameObject.name + ": " + (t.isOn ? "on" : "off"));
            }
            // Append rather than AppendLine, so the report ends without a trailing newline.
            sb.Append("buttons: " + string.Join(", ", buttons));
            return sb.ToString();
        }
    }
}
