/*
 * Checks the game's debug features. It covers the saved ForceDebug flag, which is read at launch
 * and adds a debug button to the header. It covers each control in the Debug window: the toggles,
 * the orb field, the status buttons, the character buttons, delete-all and test notifications. It
 * also covers PanelDebugger on a plain image, and the debug scenes started by name. Most tests go
 * through OpenDebugWindow, which turns debug mode on for one run only, without saving it.
 */
using System;
using System.Linq;
using Assets.SimpleAndroidNotifications;
using naichilab;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Debug mode from the settings cheat, the Debug window, and the debug scenes started by name.
    /// </summary>
    public class DebugTests : FieldTest
    {
        /// <summary>Forced debug mode (as the settings cheat saves it) is read on the next launch.</summary>
        [Fact]
        public void ForcedDebugModeOpensTheDebugWindowFromTheHeaderOnTheNextLaunch()
        {
            StartReturning();
            Assert.DoesNotContain("HeaderButtonDebug", Buttons());
            // The flag is set while debug mode is off and is only read after the quit and relaunch
            // below.
            Save.ForceDebug = true;
            Player.Run("quit");

            StartReturning();
            Assert.True(Game.IsDebugMode);
            Assert.True(Player.Click("HeaderButtonDebug"));
            Player.Wait(0.5f);

            Assert.Equal(Windows.Debug, Game.SceneSwitcher.GetCurrentWindow());
            string state = State();
            // The window shows the current save, here the starting values: both flags on, the
            // starting form's name, and a Kappatsu of 2.
            Assert.Contains("toggle FirstPlayDoneToggle: on", state);
            Assert.Contains("toggle OrbDontGenerateToggle: on", state);
            Assert.Contains("text CurrentCharacterNameText: たまご", state);
            Assert.Contains("text KappatsuValueText: 2", state);
        }

        /// <summary>The Debug window, opened from the header in debug mode.</summary>
        private void OpenDebugWindow()
        {
            // The callback turns debug mode on for this run, so ForceDebug never needs to be
            // saved.
            StartReturning(s => Game.IsDebugMode = true);
            Assert.True(Player.Click("HeaderButtonDebug"));
            Player.Wait(0.5f);
        }

        [Fact]
        public void ThePanelDebuggerLeavesAnImageWithoutASpriteAlone()
        {
            OpenDebugWindow();
            // A new image with no sprite gets its own PanelDebugger.
            var plain = new UnityEngine.GameObject("PlainPanel").AddComponent<UnityEngine.UI.Image>();
            plain.gameObject.AddComponent<PanelDebugger>();

            // One frame lets the PanelDebugger run.
            Player.Frame();

            Assert.Empty(UnityEngine.Engine.Exceptions);
            Assert.Equal(UnityEngine.Color.white, plain.color);
            // DebugPanel's image must have been recoloured, while the plain image stays white.
            Assert.NotEqual(UnityEngine.Color.white, Host.Player.Find<UnityEngine.UI.Image>("DebugPanel").color);
        }

        [Theory]
        [InlineData("FirstPlayDoneToggle")]
        [InlineData("OrbDontGenerateToggle")]
        [InlineData("CharacterHideToggle")]
        [InlineData("EventHideToggle")]
        public void EachToggleSavesItsFlag(string toggle)
        {
            OpenDebugWindow();
            // Each toggle maps to the save getter it drives. For the hide and don't-generate
            // toggles, "on" still means the saved flag is true, so every flag starts true and
            // turns false together with its toggle.
            Func<bool> flag = () =>
                toggle == "FirstPlayDoneToggle" ? Save.FirstPlayDone() :
                toggle == "OrbDontGenerateToggle" ? Save.OrbGenerate() :
                toggle == "CharacterHideToggle" ? Save.CharacterVisible() :
                Save.EventVisible();
            Assert.True(flag());

            Assert.True(Player.Toggle(toggle));
            Assert.False(flag());
            Assert.Contains("toggle " + toggle + ": off", State());

            Assert.True(Player.Toggle(toggle));
            Assert.True(flag());
        }

        [Fact]
        public void WithOrbGenerationOffTheFieldGetsNoNewOrbs()
        {
            OpenDebugWindow();
            Assert.True(Player.Toggle("OrbDontGenerateToggle"));
            // Opening the dictionary and clicking its footer button again returns to the field,
            // which the next assert checks.
            Assert.True(Player.Click("FooterButtonDictionary"));
            Player.Wait(1);
            Assert.True(Player.Click("FooterButtonDictionary"));
            Player.Wait(1);
            Assert.Equal(Windows.Field, Game.SceneSwitcher.GetCurrentWindow());
            int orbs = Game.OrbGenerator.GetOrbNumber().StandardOrb;

            // Twenty seconds, with a status window opened and closed in between, must add no orb.
            Player.Wait(10);
            Assert.True(Player.Click("FooterButtonStatus"));
            Assert.True(Player.Click("FooterButtonStatus"));
            Player.Wait(10);

            Assert.Equal(orbs, Game.OrbGenerator.GetOrbNumber().StandardOrb);
        }

        [Theory]
        [InlineData("1234", 1234)]
        [InlineData("abc", 0)]
        public void TheOrbFieldSetsTheOwnedOrbs(string typed, int owned)
        {
            OpenDebugWindow();
            // The starting value of 5 shows that typing "abc" replaces the count with 0 rather
            // than leaving it.
            Save.PossessionOrb(5);

            Assert.True(Player.Type("PossessionOrbText", typed));
            Assert.True(Player.Click("PossessionOrbSetButton"));

            Assert.Equal(owned, Save.PossessionOrb());
        }

        [Fact]
        public void StatusButtonsStayWithinTheStageRangeAndRedraw()
        {
            OpenDebugWindow();
            // With stages 1 to 4, three ups take the starting Kappatsu of 2 to 3, then 4, and then
            // hold at 4. Three downs bring any Sunao in range down to 1.
            for (int i = 0; i < 3; i++)
            {
                Assert.True(Player.Click("StatusKappatsuUpButton"));
                Assert.True(Player.Click("StatusSunaoDownButton"));
            }

            Assert.Equal(4, Save.CharacterStatus().GetValue(CharacterStatusType.Kappatsu));
            Assert.Equal(1, Save.CharacterStatus().GetValue(CharacterStatusType.Sunao));
            string state = State();
            Assert.Contains("text KappatsuValueText: 4", state);
            Assert.Contains("text SunaoValueText: 1", state);

            for (int i = 0; i < 10; i++)
            {
                // Each of ten random rolls must keep every status in 1 to 4 and redraw the value
                // text.
                Assert.True(Player.Click("StatusRandomButton"));
                CharacterStatus s = Save.CharacterStatus();
                foreach (CharacterStatusType t in Enum.GetValues(typeof(CharacterStatusType)))
                {
                    Assert.InRange(s.GetValue(t), 1, 4);
                }
                Assert.Contains("text PositiveValueText: " + s.GetValue(CharacterStatusType.Positive), State());
            }
        }

        [Fact]
        public void ACharacterButtonChangesTheFormAndNamesIt()
        {
            OpenDebugWindow();

            // The button's name carries the id of the form it picks.
            Assert.True(Player.Click("ChangeCharacterButton_c32_Jimmy"));
            Player.Wait(3);

            Assert.Equal(CharacterId.c32_Jimmy, Save.CharacterId());
            string state = State();
            Assert.Contains("text CurrentCharacterNameText: じみー", state);
            Assert.Contains("text MessageText: むりやり じみー に しんか させた！！", state);
        }

        [Fact]
        public void DeleteAllIsOfferedByItsToggleAndClearsTheSave()
        {
            OpenDebugWindow();
            Save.PossessionOrb(300);
            // The orbs and ForceDebug are set beforehand so that the reset can be seen.
            Save.ForceDebug = true;
            // The delete button is hidden until its toggle is switched on.
            Assert.DoesNotContain("DeleteAllDataButton", Buttons());

            Assert.True(Player.Toggle("DeleteAllDataToggle"));
            Assert.True(Player.Click("DeleteAllDataButton"));

            Assert.Equal(0, Save.PossessionOrb());
            Assert.False(Save.ForceDebug);
            Assert.False(Save.FirstPlayDone());
        }

        [Fact]
        public void TheNotificationButtonSchedulesSixTestNotifications()
        {
            OpenDebugWindow();
            // The count before the click is taken because earlier notifications may already be
            // scheduled, and Skip keeps only the new ones.
            int before = NotificationManager.Scheduled.Count;

            Assert.True(Player.Click("DebugNotificationButton"));

            NotificationParams[] added = NotificationManager.Scheduled.Skip(before).ToArray();
            Assert.Equal(
                new[] { NotificationIcon.Bell, NotificationIcon.Clock, NotificationIcon.Event, NotificationIcon.Heart, NotificationIcon.Message, NotificationIcon.Star },
                added.Select(n => n.SmallIcon));
            // The six delays run from 4 to 14 seconds in steps of 2. Writing 4.0 makes the array
            // hold doubles.
            Assert.Equal(new[] { 4.0, 6, 8, 10, 12, 14 }, added.Select(n => n.Delay.TotalSeconds));
        }

        [Fact]
        public void DebugOrbGenerateDropsTwentyOrbsQuickly()
        {
            Start("Debug_OrbGenerate");
            Player.Wait(1);
            // After one second the orbs are still falling, so only a range is checked.
            Assert.InRange(Game.OrbGenerator.GetOrbNumber().StandardOrb, 8, 11);

            Player.Wait(2);
            Assert.Equal(20, Game.OrbGenerator.GetOrbNumber().StandardOrb);
            // By three seconds all 20 orbs are counted by the generator and listed as "orb at"
            // lines in the dump.
            Assert.Equal(20, State().Split('\n').Count(l => l.StartsWith("orb at")));
        }

        [Fact]
        public void DebugAnySceneGoesToTheField()
        {
            Start("Debug_AnyScene");
            Player.Wait(1);

            Assert.Equal(Windows.Field, Game.SceneSwitcher.GetCurrentWindow());
            Assert.Contains("scenes: Common, Debug_AnyScene, FrontUI_Menu, Background_Home", State());
        }

        [Fact]
        public void DebugEvolutionEvolvesTheEggAfterTwoSeconds()
        {
            // Jimmy is saved first, so the reset to the egg below shows.
            Start();
            Save.CharacterId(CharacterId.c32_Jimmy);
            Player.Run("quit");
            Start("Debug_Evolution");
            Player.Wait(1.5f);
            // At 1.5 seconds no window is shown yet.
            Assert.Null(Game.SceneSwitcher.GetCurrentWindow());

            // By 2.5 seconds the evolution has started.
            Player.Wait(1);

            Assert.Equal(Windows.Evolution, Game.SceneSwitcher.GetCurrentWindow());
            Assert.Equal(CharacterId.c11_Tamago, Save.CharacterId());
        }

        [Fact]
        public void DebugEventBalloonShowsALineAndABalloon()
        {
            Start("Debug_EventBalloon");
            Player.Wait(0.5f);
            // The balloon button appears only after the scene's delay.
            Assert.DoesNotContain("Debug_BalloonButton", Buttons());

            Player.Wait(2);

            Assert.Contains("Debug_BalloonButton", Buttons());
            Assert.Contains("text Debug_EventBalloon_MessageText: イベントバルーンのデバッグシーンです。", State());
        }

        [Fact]
        public void DebugWorldSerihuReadiesTheWorldLines()
        {
            Start("Debug_WorldSerihu");
            // The first run only serves to save a nonzero number, and the relaunch must reset it.
            Save.WorldSerihuLastNumber = 5;
            Player.Run("quit");
            Start("Debug_WorldSerihu");
            Player.Wait(0.5f);

            Assert.Equal(0, Save.WorldSerihuLastNumber);
            // Starting the scene also sets the event play count to 70.
            Assert.Equal(70, Save.EventPlayCount);
        }

        [Fact]
        public void DebugMessageWindowFeedsItsFivePages()
        {
            Start("DebugMessageWindow");
            Player.Wait(3);
            Assert.Contains("text DebugMessageWindow_MessageText: テキスト1つめです。", State());

            // Four clicks, each followed by time to write, turn the first page into the fifth.
            for (int i = 0; i < 4; i++)
            {
                Assert.True(Player.Click("DebugMessageWindow"));
                Player.Wait(3);
            }

            Assert.Contains("text DebugMessageWindow_MessageText: テキスト5つめです。", State());
        }
    }
}
