/*
 * Exercises SaveData across a real quit and restart on the test's own prefs file. It checks that
 * values written come back, that done-event flags combine into a completion value, and that the
 * evolution target is picked from a character's status values.
 */
using naichilab;
using Xunit;

namespace Tests
{
    /// <summary>
    /// SaveData over the encrypted PlayerPrefs, and the rules that read it.
    /// </summary>
    public class SaveDataTests : GameTest
    {
        [Fact]
        public void ValuesSurviveAQuitAndARestart()
        {
            Start();
            Save.PossessionOrb(42);
            Save.LastSelectedField(Fields.Shrine);
            Save.DoneEvent("E_Home_01", EventDoneStatus.DoneFlags.SelectionB);
            Player.Run("quit");

            // The field's name must not appear as plain text in the prefs file written at quit.
            Assert.DoesNotContain("Shrine", System.IO.File.ReadAllText(PrefsFile));

            Start();
            Assert.Equal(42, Save.PossessionOrb());
            Assert.Equal(Fields.Shrine, Save.LastSelectedField());
            Assert.True(Save.DoneEvent("E_Home_01").DoneSelectionB);
        }

        [Fact]
        public void DoneFlagsAddUpAndCountTowardsCompletion()
        {
            Start();
            Assert.Equal(0, Save.DoneEvent("E_Park_01").CompleteValue);

            Save.DoneEvent("E_Park_01", EventDoneStatus.DoneFlags.SelectionA);
            EventDoneStatus once = Save.DoneEvent("E_Park_01");
            Assert.True(once.DoneEvent);
            Assert.True(once.DoneSelectionA);
            Assert.False(once.DoneSelectionB);
            // After selection A alone the completion value is 2, and adding B raises it to 3. So a
            // later flag joins the saved ones rather than replacing them.
            Assert.Equal(2, once.CompleteValue);

            Save.DoneEvent("E_Park_01", EventDoneStatus.DoneFlags.SelectionB);
            Assert.Equal(3, Save.DoneEvent("E_Park_01").CompleteValue);
        }

        [Theory]
        [InlineData(CharacterId.c11_Tamago, 1, CharacterId.c22_Tsukushi)]
        [InlineData(CharacterId.c11_Tamago, 2, CharacterId.c21_Himawari)]
        [InlineData(CharacterId.c21_Himawari, 4, CharacterId.c31_Masaru)]
        [InlineData(CharacterId.c22_Tsukushi, 1, CharacterId.c32_Jimmy)]
        [InlineData(CharacterId.c22_Tsukushi, 3, CharacterId.c33_Fujitsubo)]
        public void EvolutionFollowsTheStatusAverage(CharacterId before, int everyStatus, CharacterId after)
        {
            Start();
            var status = new CharacterStatus();
            // Every status type gets the same value, so any average over them equals everyStatus.
            // For example, Tamago at 1 becomes Tsukushi, and at 2 Himawari.
            foreach (CharacterStatusType t in System.Enum.GetValues(typeof(CharacterStatusType)))
            {
                status.SetValue(t, everyStatus);
            }
            CharacterScriptableObject current = Game.CharacterScriptableObjectManager.Get(before);

            Assert.Equal(after, CharacterUtil.GetEvolutionAfterCharacter(current, status).Id);
        }
    }
}
