using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using naichilab;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Falling orbs: they come over time up to the cap and rest, a tap sends one to the header's
    /// counter, the count is saved, and the orbs lying on the field come back after a restart.
    /// </summary>
    public class OrbTests : GameTest
    {
        [Fact]
        public void OrbsFallAndRestAndATappedOneCountsInTheHeaderAndIsSaved()
        {
            StartInField();
            Assert.True(Player.Click("HelpCloseButton"));
            Player.Wait(4.5f);    // one orb every 3 seconds since the field opened

            List<Vector2> orbs = Orbs(State());
            Assert.Equal(2, orbs.Count);
            Player.Wait(0.5f);
            Vector2 rested = Orbs(State())[0];    // the older one lies still
            Assert.InRange(rested.y, orbs[0].y - 1, orbs[0].y + 1);
            Assert.InRange(rested.x, orbs[0].x - 1, orbs[0].x + 1);

            List<Orb> before = OrbObjects();
            Player.Tap(rested.x, rested.y);
            Player.Wait(2);

            // The count rises by one an orb taken: the tapped one, and a second only if it lay on it.
            int taken = before.Count(o => o == null);
            Assert.InRange(taken, 1, 2);
            string state = State();
            Assert.Contains("orbs owned: " + taken, state);
            Assert.Contains("text HeaderOrbText: " + taken, state);
            List<string> sounds = SeManager.Instance.GetComponent<AudioSource>().OneShots.Select(c => c.name).ToList();
            Assert.Equal(taken, sounds.Count(n => n == NameSE.orb));
            Assert.Equal(taken, sounds.Count(n => n == NameSE.countup));
            Assert.DoesNotContain(Orbs(state), o => Math.Abs(o.x - rested.x) < 2 && Math.Abs(o.y - rested.y) < 2);
            Assert.Empty(UnityEngine.Engine.Exceptions);

            Player.Run("quit");
            Start();
            Assert.Equal(taken, Save.PossessionOrb());
        }

        [Fact]
        public void StandardOrbsStopAtTheCap()
        {
            Start();
            Save.CurrentOrb("OrbGenerator_Standard", 119);
            Player.Run("quit");

            StartInField();
            Player.Wait(7);    // two more would come every 3 seconds

            Assert.Equal(120, Game.OrbGenerator.GetOrbNumber().StandardOrb);
            Assert.Equal(120, Orbs(State()).Count);
        }

        /// <summary>
        /// A returning player gets the orbs left on the field back plus one an absent 30 seconds,
        /// up to the cap; a player who has not yet played an event gets no sleep bonus.
        /// </summary>
        [Theory]
        [InlineData(true, 5, 5, 15)]
        [InlineData(false, 5, 5, 5)]
        [InlineData(true, 100, 60, 120)]
        public void OrbsOnTheFieldComeBackAfterARestartWithTheSleepBonus(bool returning, int left, int minutesAway, int expected)
        {
            Start();
            Save.FirstPlayDone(returning);
            Save.CurrentOrb("OrbGenerator_Standard", left);
            Save.LastUpdated(DateTime.Now.AddMinutes(-minutesAway));
            Player.Run("quit");

            // As the prologue's skip does, without waiting for the orb timer.
            Start();
            Player.Wait(0.1f);
            Game.SceneSwitcher.LoadInitialScene();
            Player.Wait(1);

            Assert.Equal(expected, Game.OrbGenerator.GetOrbNumber().StandardOrb);
            Assert.Equal(0, Save.CurrentOrb("OrbGenerator_Standard_Bonus"));
            Assert.Equal(expected, Save.CurrentOrb("OrbGenerator_Standard"));
        }

        [Fact]
        public void OrbsCannotBeTakenWhileADialogIsOpen()
        {
            StartInField();
            Player.Wait(5);
            Assert.Contains(Dialogs.Help, Game.SceneSwitcher.GetCurrentDialogs());
            Vector2 orb = Orbs(State())[0];    // the older one, lying still

            Player.Tap(orb.x, orb.y);
            Player.Wait(2);

            Assert.Equal(0, Save.PossessionOrb());
            Assert.Contains(Orbs(State()), o => Math.Abs(o.x - orb.x) < 2 && Math.Abs(o.y - orb.y) < 2);
        }

        /// <summary>
        /// Forced orbs (event, reward) pass the cap; the newest one not yet taken then flies to the
        /// counter by itself, so the source falls back to its cap.
        /// </summary>
        [Fact]
        public void AnOrbForcedOverTheCapIsTakenByItself()
        {
            StartInField();
            Game.SceneSwitcher.CloseDialog();
            int cap = Game.Setting.GetOrbBonus_Event() * 3;

            for (int i = 0; i <= cap; i++)
            {
                Game.OrbGenerator.GenerateEventOrb(new Vector3(320, 300, 0));
            }
            Player.Wait(cap * 0.05f + 4);

            Assert.Equal(cap, Game.OrbGenerator.GetOrbNumber().EventOrb);
            Assert.Equal(1, Save.PossessionOrb());
        }

        private static List<Orb> OrbObjects()
        {
            return UnityEngine.Engine.AllObjects().Select(o => o.GetComponent<Orb>()).Where(o => o != null).ToList();
        }

        /// <summary>The screen positions of the orbs that `state` lists.</summary>
        private static List<Vector2> Orbs(string state)
        {
            return Regex.Matches(state, @"^orb at (-?\d+) (-?\d+)", RegexOptions.Multiline)
                .Select(m => new Vector2(float.Parse(m.Groups[1].Value, CultureInfo.InvariantCulture), float.Parse(m.Groups[2].Value, CultureInfo.InvariantCulture)))
                .ToList();
        }
    }
}
