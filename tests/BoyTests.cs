/*
 * Checks what a tap on the boy in the field produces. Each test reaches the field, closes the help
 * window, finds the boy's screen position in the State() dump and taps there. It then reads the
 * on-screen MessageText and checks it against the game's list of lines, and checks the sound clips
 * that were played.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Host;
using naichilab;
using TMPro;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Tapping the boy: a line for the field he is in and his form, his reaction icon and his voice.
    /// </summary>
    public class BoyTests : GameTest
    {
        [Fact]
        public void TappingTheBoyWritesALineOfHisFieldAndFormWithItsIconAndSound()
        {
            Start();
            // The field and form are saved first, and the game is quit so that the next start in
            // the field reads them.
            Save.LastSelectedField(Fields.Sweets);
            Save.CharacterId(CharacterId.c31_Masaru);
            Player.Run("quit");
            StartInField();
            Assert.True(Player.Click("HelpCloseButton"));
            Player.Wait(3);

            TapTheBoy();
            // This leaves time for the line to be written out, so the whole line is compared and
            // not just its start.
            Player.Wait(6);

            string line = MessageText();
            // Fields and Characters are bit masks, so a line fits if its text matches and both the
            // Sweets bit and the Masaru bit are set.
            SerihuDictionary.Serihu serihu = Lines().FirstOrDefault(s => s.Text == line
                && (s.Fields & SerihuDictionary.F.Swee) != 0 && (s.Characters & SerihuDictionary.C.Mas) != 0);
            Assert.True(serihu != null, "not a line for Sweets and Masaru: " + line);
            Assert.Contains(", icon " + Game.SerihuDictionary.GetTriggerName(serihu.Icon), State());
            Assert.Contains("musuko", SoundsPlayed());
        }

        [Fact]
        public void ATapWhileALineIsWritingFinishesItInsteadOfStartingAnother()
        {
            StartInField();
            Assert.True(Player.Click("HelpCloseButton"));
            Player.Wait(3);

            TapTheBoy();
            string started = MessageText();
            Assert.True(Game.MessageWindowManager.IsTextWriting);
            // The second tap comes at once, with no wait, so it lands while the first line is
            // still being written.
            TapTheBoy();

            string line = MessageText();
            Assert.False(Game.MessageWindowManager.IsTextWriting);
            // The text seen mid-write must be the start of the finished line, which shows the same
            // line was completed.
            Assert.StartsWith(started, line);
            Assert.Contains(Lines(), s => s.Text == line);
            // Exactly one voice clip was played, so the second tap did not start another line.
            Assert.Single(SoundsPlayed(), "musuko");
        }

        private void TapTheBoy()
        {
            // Multiline lets ^ match at the start of any line of the dump, and the signed groups
            // allow coordinates below zero.
            Match m = Regex.Match(State(), @"^boy at (-?\d+) (-?\d+)", RegexOptions.Multiline);
            Assert.True(m.Success, "the boy is not on screen");
            Player.Tap(float.Parse(m.Groups[1].Value), float.Parse(m.Groups[2].Value));
        }

        private static string MessageText()
        {
            // The predicate keeps only a MessageText the player can see.
            return Player.Find<TextMeshProUGUI>("MessageText", t => Player.OnScreen(t)).text;
        }

        private List<SerihuDictionary.Serihu> Lines()
        {
            // serihuList is read by name through Kit.Get and cast back to the list of lines.
            return (List<SerihuDictionary.Serihu>)Kit.Get(Game.SerihuDictionary, "serihuList");
        }

        private static List<string> SoundsPlayed()
        {
            // This gives the names of every one-shot clip played on the sound manager's
            // AudioSource, in play order.
            return SeManager.Instance.GetComponent<AudioSource>().OneShots.Select(c => c.name).ToList();
        }
    }
}
