/*
 * Holds FieldTest, whose PlayEvent plays one event to its end, and the tests of the world-line
 * button. The button manager is counted down one event at a time, with EventPlayCount and
 * WorldSerihuLastNumber set in the save beforehand. The tests check which button shows and when it
 * comes and leaves, plus the fade, music and text of the telling. They also check that the told
 * number is saved only after the message window is closed.
 */
using System;
using System.Linq;
using Host;
using naichilab;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Base of the tests that play in the Field window: a returning player (no Help on arrival),
    /// an event played through the balloon and the answer buttons, and the buttons on screen.
    /// </summary>
    public abstract class FieldTest : GameTest
    {
        /// <summary>A balloon comes (as the event timer asks), is tapped, answered A and read to the end.</summary>
        protected void PlayEvent()
        {
            Game.EventGenerateManager.GenerateEvent();
            Player.Frame();
            Assert.True(Player.Click("BalloonButton"));
            // Click returns false while the answer button is not on screen. So the loop taps the
            // message window every half second, up to 40 times or 20 seconds, until A can be
            // pressed.
            for (int i = 0; i < 40 && !Player.Click("EventSelectionButtonA"); i++)
            {
                Player.Click("MessageWindow");
                Player.Wait(0.5f);
            }
            // The same tapping reads the rest of the event to its end; the assert after it fails
            // if 40 taps were not enough.
            for (int i = 0; i < 40 && Game.EventProcessor.IsEventProcessing(); i++)
            {
                Player.Click("MessageWindow");
                Player.Wait(0.5f);
            }
            Assert.False(Game.EventProcessor.IsEventProcessing());
        }
    }

    /// <summary>
    /// World lines: the feather or crow button that comes after enough events and tells the story.
    /// </summary>
    public class WorldLineTests : FieldTest
    {
        [Fact]
        public void AfterTheSeventhEventTheFeatherTellsTheFirstLine()
        {
            // Six events already played make the one played here the seventh.
            StartReturning(s => Save.EventPlayCount = 6);
            PlayEvent();
            Player.Wait(1);
            Assert.Contains("WorldSerihuButtonHane", Buttons());

            Assert.True(Player.Click("WorldSerihuButtonHane"));
            Player.Wait(0.5f);
            Image fade = Player.Find<Image>("WorldSerihuFadeImage");
            Assert.True(fade.enabled);
            Assert.True(fade.color.a > 0);

            Player.Wait(4.5f);
            string telling = State();
            Assert.Contains("audio BgmManager: Home stopped", telling);
            Assert.Contains("text WorldSerihuText: かみさまは / おとなになると / わくせいをつくり / かんりするんだ", telling);
            // During the telling the saved number is still 0; it becomes 1 only after the message
            // window is clicked.
            Assert.Equal(0, Save.WorldSerihuLastNumber);

            Assert.True(Player.Click("WorldSerihuMessageWindow"));
            Player.Wait(3);
            string after = State();
            Assert.False(fade.enabled);
            Assert.Contains("audio BgmManager: Home playing", after);
            Assert.DoesNotContain("WorldSerihuText", after);
            Assert.Equal(1, Save.WorldSerihuLastNumber);

            Player.Wait(2);
            Assert.DoesNotContain("WorldSerihuButtonHane", Buttons());
        }

        [Theory]
        [InlineData(Fields.Home, "WorldSerihuButtonHane", "WorldSerihuButtonKarasu")]
        [InlineData(Fields.Park, "WorldSerihuButtonKarasu", "WorldSerihuButtonHane")]
        public void TheFieldPicksTheFeatherOrTheCrow(Fields field, string shown, string hidden)
        {
            StartReturning(s =>
            {
                Save.LastSelectedField(field);
                Save.EventPlayCount = 7;
            });
            // One countdown with seven events already counted takes the place of playing an event.
            Game.WorldSerihuButtonManager.EventCountDown();
            Player.Wait(1);

            Assert.Contains(shown, Buttons());
            Assert.DoesNotContain(hidden, Buttons());
        }

        [Theory]
        [InlineData(9, false)]
        [InlineData(10, true)]
        public void TheNextLineWaitsForItsNumberOfEvents(int eventsPlayed, bool comes)
        {
            StartReturning(s =>
            {
                // With the first line told, the second needs ten events: nine keep the button away
                // and ten bring it.
                Save.WorldSerihuLastNumber = 1;
                Save.EventPlayCount = eventsPlayed;
            });
            Game.WorldSerihuButtonManager.EventCountDown();
            Player.Wait(1);

            Assert.Equal(comes, Buttons().Contains("WorldSerihuButtonHane"));
        }

        [Fact]
        public void TheLastLineWaitsForTheWholeCollectionBook()
        {
            Start();
            Save.EventPlayCount = 200;
            Save.WorldSerihuLastNumber = 16;
            // Past the sixteenth line, even 200 events bring no next line until the collection
            // book is full.
            Assert.Null(Game.WorldSerihuDictionaty.GetNextWorldSerihu());

            // Fills the book: every character is found and every enabled event is done with both
            // selection A and B.
            foreach (CharacterId c in Enum.GetValues(typeof(CharacterId)))
            {
                Save.CharacterFound(c, true);
            }
            foreach (EventScriptableObject ev in Game.EventDictionary.AllEvents.Where(e => e.Enabled))
            {
                Save.DoneEvent(ev.EventID, EventDoneStatus.DoneFlags.SelectionA);
                Save.DoneEvent(ev.EventID, EventDoneStatus.DoneFlags.SelectionB);
            }

            Assert.StartsWith("ずかん フルコンプだよ", Game.WorldSerihuDictionaty.GetNextWorldSerihu().Single());
        }

        [Fact]
        public void UnclickedTheButtonLeavesAfterItsLifetime()
        {
            StartReturning(s => Save.EventPlayCount = 7);
            Game.WorldSerihuButtonManager.EventCountDown();
            // The button is still on screen after 19 seconds and gone after 28, and the told
            // number stays at 0.
            Player.Wait(19);
            Assert.Contains("WorldSerihuButtonHane", Buttons());

            Player.Wait(9);
            Assert.DoesNotContain("WorldSerihuButtonHane", Buttons());
            Assert.Equal(0, Save.WorldSerihuLastNumber);
        }

        [Fact]
        public void OpeningTheCollectionBookTakesTheButtonAway()
        {
            StartReturning(s => Save.EventPlayCount = 7);
            Game.WorldSerihuButtonManager.EventCountDown();
            Player.Wait(1);
            Assert.Contains("WorldSerihuButtonHane", Buttons());

            Assert.True(Player.Click("FooterButtonDictionary"));
            Player.Wait(1);

            Assert.DoesNotContain("WorldSerihuButtonHane", Buttons());
        }

        [Fact]
        public void WhileTheStoryIsToldNoBalloonOrOrbComes()
        {
            StartReturning(s => Save.EventPlayCount = 7);
            Game.WorldSerihuButtonManager.EventCountDown();
            Player.Wait(1);
            Assert.True(Player.Click("WorldSerihuButtonHane"));
            // The orb count is taken right after the click. Four seconds on, the story is being
            // told, and neither a forced event nor the orb timer may add anything.
            int orbs = Game.OrbGenerator.GetOrbNumber().StandardOrb;

            Player.Wait(4);
            Game.EventGenerateManager.GenerateEvent();
            Player.Frame();

            Assert.True(Game.FrontUIManager.WorldSerihuProcessing);
            Assert.DoesNotContain("BalloonButton", Buttons());
            Assert.Equal(orbs, Game.OrbGenerator.GetOrbNumber().StandardOrb);
        }
    }
}
