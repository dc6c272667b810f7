using System;
using System.IO;
using System.Linq;
using Host;
using naichilab;
using Xunit;

// The engine stand-in is one static world, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// Base of the tests: a fresh player on its own PlayerPrefs file, in Japanese unless told.
    /// </summary>
    public abstract class GameTest : IDisposable
    {
        protected readonly string PrefsFile = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid().ToString("N") + ".json");
        protected Player Player;

        protected GameManager Game
        {
            get { return GameManager.Instance; }
        }

        protected ISaveData Save
        {
            get { return GameManager.Instance.SaveData; }
        }

        /// <summary>Starts the game (or a debug scene beside Common) and runs its first frame.</summary>
        protected Player Start(string scene = null, string lang = "ja_JP.UTF-8")
        {
            Environment.SetEnvironmentVariable("LANG", lang);
            Player = new Player(PrefsFile);
            Player.Start(scene);
            return Player;
        }

        /// <summary>Starts a returning player straight in the Field window: logo and prologue skipped.</summary>
        protected Player StartInField(string lang = "ja_JP.UTF-8")
        {
            Start(null, lang);
            Player.Wait(0.1f);
            Game.SceneSwitcher.LoadInitialScene();
            Player.Wait(3);
            return Player;
        }

        /// <summary>Starts a returning player (first play and tutorials done) in the Field; prepare runs on the
        /// save before the field is entered.</summary>
        protected Player StartReturning(Action<ISaveData> prepare = null, string lang = "ja_JP.UTF-8")
        {
            Start(null, lang);
            Player.Wait(0.1f);
            Save.FirstPlayDone(true);
            Save.TutorialShinkaDone(true);
            Save.TutorialOdekakeDone(true);
            if (prepare != null)
            {
                prepare(Save);
            }
            Game.SceneSwitcher.LoadInitialScene();
            Player.Wait(3);
            return Player;
        }

        /// <summary>The names of the buttons the player can press now.</summary>
        protected string[] Buttons()
        {
            string line = State().Split('\n').Last(l => l.StartsWith("buttons:"));
            return line.Substring("buttons:".Length).Split(',').Select(s => s.Trim()).Where(s => s.Length > 0).ToArray();
        }

        protected string State()
        {
            return Player.State();
        }

        public void Dispose()
        {
            File.Delete(PrefsFile);
        }
    }
}
