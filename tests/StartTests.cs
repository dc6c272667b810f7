/*
 * Checks a first launch from the splash logos through the skipped prologue into the Field. It also
 * checks that the system language, picked through LANG, decides which lines are shown.
 */
using naichilab;
using Xunit;

namespace Tests
{
    public class StartTests : GameTest
    {
        [Fact]
        public void FirstPlayGoesFromLogosThroughPrologueToHomeWithHelp()
        {
            Start();
            Assert.Equal(Windows.SplashLogos, Game.SceneSwitcher.GetCurrentWindow());
            // Nothing is clicked during the logos; six seconds are enough for them to give way to
            // the Opening window.
            Player.Wait(6);
            Assert.Equal(Windows.Opening, Game.SceneSwitcher.GetCurrentWindow());

            Assert.True(Player.Click("SkipButton"));
            Player.Wait(3);

            Assert.Equal(Windows.Field, Game.SceneSwitcher.GetCurrentWindow());
            Assert.Contains(Dialogs.Help, Game.SceneSwitcher.GetCurrentDialogs());
            Assert.Contains("text MessageText: むすこは おうち に います。", State());
        }

        [Fact]
        public void EnglishSystemGivesEnglishLines()
        {
            StartInField("en_US.UTF-8");
            Assert.Contains("text MessageText: The boy is at Home.", State());
        }
    }
}
