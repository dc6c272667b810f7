/*
 * Checks evolution through the player: the evolve button and its orb cost, the evolution sequence
 * with its sounds, share and OK, the review request at the young-boy stage, and the ending with
 * its planet window. The evolved form is first marked as found; only OK makes it current and
 * spends the orbs. Most tests seed the form and orbs in StartReturning, run Evolve, and check
 * Save, the current window, the dialog stack and the state dump. Some call the OK handler or
 * CharacterUtil directly to test one rule alone.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Host;
using naichilab;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Evolution, the review request at the young-boy stage and the planet window, through the player.
    /// </summary>
    public class EvolutionTests : GameTest
    {
        /// <summary>
        /// Named like the dialog enum, so inside this class the enum is written as
        /// naichilab.Dialogs.
        /// </summary>
        private IEnumerable<Dialogs> Dialogs
        {
            get { return Game.SceneSwitcher.GetCurrentDialogs(); }
        }

        private static List<string> Sounds()
        {
            // Names of the one-shot clips the SE manager has played, in play order, so their order
            // can be compared.
            return Player.Find<AudioSource>("SeManager").OneShots.Select(c => c.name).ToList();
        }

        /// <summary>Presses the evolution button and lets the whole sequence play out.</summary>
        private void Evolve()
        {
            Assert.True(Player.Click("EvolutionButton"));
            Assert.Equal(Windows.Evolution, Game.SceneSwitcher.GetCurrentWindow());
            // Nine seconds covers the whole sequence, up to the OK and share buttons.
            Player.Wait(9);
        }

        // ------------------------------------------------------------------ evolutions played through

        [Fact]
        public void EvolvingPlaysTheSequenceNamesTheNewFormAndOkSpendsTheOrbs()
        {
            // The egg needs 60 orbs, so 70 leaves 10 after OK.
            StartReturning(s => s.PossessionOrb(70));

            Evolve();

            Assert.Contains("evoStart", Sounds());
            Assert.Contains("evoEnd", Sounds());
            Assert.True(Sounds().IndexOf("evoStart") < Sounds().IndexOf("evoEnd"));
            string state = State();
            Assert.Contains("text MessageText: むすこの みためが ひまわり になった！ やったね！", state);
            Assert.Contains("text HeaderNameText: ひまわり", state);
            Assert.Contains("FooterButtonEvolutionOK", state);
            Assert.Contains("FooterButtonEvolutionShare", state);
            Assert.True(Save.CharacterFound(CharacterId.c21_Himawari));
            // Before OK the new form is already marked found, but the saved form is still the egg.
            Assert.Equal(CharacterId.c11_Tamago, Save.CharacterId());

            int shares = SocialConnector.ShareCount;
            Assert.True(Player.Click("FooterButtonEvolutionShare"));
            Player.Wait(0.2f);
            // Share raises the share count by one and sends the text the next line checks.
            Assert.Equal(shares + 1, SocialConnector.ShareCount);
            Assert.Equal("むすこの みためが ひまわり に なりました！", SocialConnector.LastText);

            Assert.True(Player.Click("FooterButtonEvolutionOK"));
            Player.Wait(1);

            Assert.Equal(CharacterId.c21_Himawari, Save.CharacterId());
            Assert.Equal(10, Save.PossessionOrb());
            Assert.Equal(Windows.Field, Game.SceneSwitcher.GetCurrentWindow());
            Assert.Empty(Dialogs);
            Assert.Contains("text HeaderOrbText: 10", State());
        }

        [Fact]
        public void ReachingTheYoungBoyStageAsksForAReviewAndYesOpensTheStore()
        {
            // Evolving from this form reaches the young-boy stage, which asks for a review once OK
            // is pressed.
            StartReturning(s =>
            {
                s.CharacterId(CharacterId.c21_Himawari);
                s.PossessionOrb(500);
            });

            Evolve();
            Assert.True(Player.Click("FooterButtonEvolutionOK"));
            Player.Wait(0.5f);

            Assert.Equal(CharacterGrowthStage.c30_Shonen, Game.CharacterScriptableObjectManager.GetCurrentCharacter().Stage);
            Assert.Equal(new[] { naichilab.Dialogs.Review }, Dialogs);
            Assert.Contains("ReviewIiyoButton", State());

            Assert.True(Player.Click("ReviewIiyoButton"));

            // Yes saves the cooperated status, opens the store page and unloads the review scene.
            Assert.Equal(ReviewStatus.Cooperated, Save.ReviewStatus());
            Assert.Equal("https://example.com/store", Application.LastOpenedUrl);
            Assert.Empty(Dialogs);
            Assert.False(SceneManager.GetSceneByName("Dialog_Review").isLoaded);
        }

        [Fact]
        public void TheLastStageRaisesTheClearCountAndLeadsToThePlanetWindow()
        {
            StartReturning(s =>
            {
                s.CharacterId(CharacterId.c32_Jimmy);
                s.PossessionOrb(2000);
            });

            Evolve();
            Assert.True(Player.Click("FooterButtonEvolutionOK"));
            Player.Wait(1);

            // 2000 orbs with no clear are all spent (0 left); the last stage counts a clear and
            // keeps the evolution window, with its ending song.
            Assert.Equal(CharacterId.c44_Satori, Save.CharacterId());
            Assert.Equal(1, Save.ClearCount);
            Assert.Equal(0, Save.PossessionOrb());
            Assert.Equal(Windows.Evolution, Game.SceneSwitcher.GetCurrentWindow());
            string state = State();
            Assert.Contains("audio BgmManager: Ending_satori playing", state);
            Assert.Contains("text WakuseiNextButtonText: わくせいへ", state);

            Assert.True(Player.Click("FooterButtonWakuseiNext"));
            Player.Wait(0.5f);
            Assert.Equal(Windows.Wakusei, Game.SceneSwitcher.GetCurrentWindow());
            Assert.True(SceneManager.GetSceneByName("Background_Wakusei").isLoaded);
            // The clear hint opens because some forms are still missing.
            Assert.Equal(new[] { naichilab.Dialogs.ClearHint }, Dialogs);
            Assert.True(Player.Click("ClearHintOKButton"));
            Assert.Empty(Dialogs);

            // The status button opens the status dialog and a second press closes it.
            Assert.True(Player.Click("FooterButtonWakuseiStatus"));
            Assert.Equal(new[] { naichilab.Dialogs.Status }, Dialogs);
            Assert.True(Player.Click("FooterButtonWakuseiStatus"));
            Assert.Empty(Dialogs);

            Assert.True(Player.Click("FooterButtonWakuseiEnd"));
            Assert.Equal(new[] { naichilab.Dialogs.EndConfirm }, Dialogs);
            Assert.Equal(Windows.Wakusei, Game.SceneSwitcher.GetCurrentWindow());
        }

        // ------------------------------------------------------------------ rules

        [Theory]
        [InlineData(CharacterId.c11_Tamago, 0, 60)]
        [InlineData(CharacterId.c22_Tsukushi, 0, 500)]
        [InlineData(CharacterId.c33_Fujitsubo, 3, 1700)]   // 5 % less a clear
        [InlineData(CharacterId.c31_Masaru, 12, 1000)]     // never more than half off
        [InlineData(CharacterId.c41_Taiyo, 0, 999999)]     // the last stage does not evolve
        public void OrbsNeededFollowTheStageAndTheClearCount(CharacterId id, int clears, int needed)
        {
            Start();
            // Set after the start with no restart, so the cost is read from the live clear count.
            Save.ClearCount = clears;

            Assert.Equal(needed, CharacterUtil.GetOrbNumberForEvolution(id));
        }

        [Fact]
        public void TheEvolveButtonShowsOnlyInTheFieldWithEnoughOrbsAndNoDialog()
        {
            // 59 is one short of the egg's 60, so the button appears only after the next orb.
            StartReturning(s => s.PossessionOrb(59));
            Assert.DoesNotContain("EvolutionButton", State());

            Game.OrbCounter.Add(1);
            Assert.Contains("EvolutionButton", State());

            // An open status dialog hides the button until it closes.
            Assert.True(Player.Click("FooterButtonStatus"));
            Assert.DoesNotContain("EvolutionButton", State());
            Assert.True(Player.Click("FooterButtonStatus"));
            Assert.Contains("EvolutionButton", State());
        }

        [Fact]
        public void TheEvolutionTutorialOpensOnceWhenTheOrbsFirstSuffice()
        {
            StartReturning(s =>
            {
                s.TutorialShinkaDone(false);
                s.PossessionOrb(59);
            });

            // The first time the orbs suffice, the tutorial opens and the button stays hidden
            // until it is closed.
            Game.OrbCounter.Add(1);
            Player.Wait(0.2f);
            Assert.Equal(new[] { naichilab.Dialogs.TutorialShinka }, Dialogs);
            Assert.DoesNotContain("EvolutionButton", State());

            Assert.True(Player.Click("TutorialShinkaNextButton"));
            Assert.Empty(Dialogs);
            Assert.Contains("EvolutionButton", State());

            // Once done, the tutorial does not open again.
            Game.OrbCounter.Add(1);
            Assert.Empty(Dialogs);
        }

        /// <summary>With enough orbs on coming back to the field (restart, debug window), the tutorial that
        /// ChangeWindow opens must stay on the dialog stack so that its button closes it.</summary>
        [Fact]
        public void TheEvolutionTutorialOpenedOnEnteringTheFieldClosesWithItsButton()
        {
            StartReturning(s =>
            {
                s.TutorialShinkaDone(false);
                s.PossessionOrb(100);
            });

            Assert.True(SceneManager.GetSceneByName("Dialog_TutorialShinka").isLoaded);
            Assert.Contains(naichilab.Dialogs.TutorialShinka, Dialogs);

            Assert.True(Player.Click("TutorialShinkaNextButton"));
            Assert.False(SceneManager.GetSceneByName("Dialog_TutorialShinka").isLoaded);
        }

        [Theory]
        [InlineData("ReviewIiyoButton", ReviewStatus.Cooperated, false)]
        [InlineData("ReviewMataKondoButton", ReviewStatus.MataKondo, false)]
        [InlineData("ReviewCloseButton", ReviewStatus.None, true)]
        public void TheReviewIsAskedAgainOnlyWhileUnanswered(string button, ReviewStatus saved, bool askedAgain)
        {
            StartReturning(s => s.CharacterId(CharacterId.c21_Himawari));

            // Calls the OK handler directly on a young-boy form rather than playing the whole
            // evolution.
            FrontUI_MenuSceneManager.Instance.OnFooterButtonEvolutionOKPressed();
            Player.Wait(0.2f);
            Assert.Equal(new[] { naichilab.Dialogs.Review }, Dialogs);
            Assert.True(Player.Click(button));
            Assert.Equal(saved, Save.ReviewStatus());
            Assert.Empty(Dialogs);

            // The next young-boy evolution (a later playthrough).
            Save.CharacterId(CharacterId.c22_Tsukushi);
            FrontUI_MenuSceneManager.Instance.OnFooterButtonEvolutionOKPressed();
            Player.Wait(0.2f);
            // Only a closed dialog leaves the status None, so only then is the review asked again.
            Assert.Equal(askedAgain, Dialogs.Contains(naichilab.Dialogs.Review));
        }

        [Theory]
        [InlineData(CharacterId.c41_Taiyo, "Ending")]
        [InlineData(CharacterId.c44_Satori, "Ending_satori")]
        public void AGrownUpBoyStartsAtThePlanetDoorWithHisEndingSong(CharacterId id, string song)
        {
            // A grown-up form starts in the evolution window, with the planet button and no OK or
            // evolution message.
            StartReturning(s => s.CharacterId(id));

            Assert.Equal(Windows.Evolution, Game.SceneSwitcher.GetCurrentWindow());
            string state = State();
            Assert.Contains("audio BgmManager: " + song + " playing", state);
            Assert.Contains("FooterButtonWakuseiNext", state);
            Assert.DoesNotContain("FooterButtonEvolutionOK", state);
            Assert.DoesNotContain("になった！", state);
            Assert.Equal(id, Save.CharacterId());
        }

        [Theory]
        [InlineData(false, true)]
        [InlineData(true, false)]
        public void TheClearHintShowsOnlyWhileFormsAreMissing(bool allFound, bool hint)
        {
            StartReturning(s =>
            {
                s.CharacterId(CharacterId.c45_Futsuu);
                // Marks every form found, or none, for the row.
                foreach (CharacterId id in Enum.GetValues(typeof(CharacterId)))
                {
                    s.CharacterFound(id, allFound);
                }
            });

            Assert.True(Player.Click("FooterButtonWakuseiNext"));
            Player.Wait(0.5f);

            Assert.Equal(Windows.Wakusei, Game.SceneSwitcher.GetCurrentWindow());
            Assert.Equal(hint, Dialogs.Contains(naichilab.Dialogs.ClearHint));
        }
    }
}
