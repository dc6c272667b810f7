/*
 * Drives the field-select, settings and help dialogs through the player: each test seeds the save
 * in its StartReturning callback, or saves choices in one run and restarts. It then clicks and
 * waits, and checks the result in Save, the dialog stack, the loaded scenes and the text dump from
 * State(). Each wait after a click that opens a dialog or switches a scene gives the scene time to
 * load before anything is asserted. Buttons() and State() come from the base class.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Host;
using naichilab;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The field select, settings and help dialogs, through the player.
    /// </summary>
    public class DialogTests : GameTest
    {
        /// <summary>
        /// Intersect keeps this order, so every expected list of open fields is written in this
        /// order, whatever order Buttons() reports.
        /// </summary>
        private static readonly string[] FieldButtons = { "HomeButton", "ParkButton", "SweetsButton", "ShrineButton", "NeonTownButton" };

        /// <summary>
        /// Named like the dialog enum, so inside this class the enum must be written with its
        /// namespace, as naichilab.Dialogs.
        /// </summary>
        private IEnumerable<Dialogs> Dialogs
        {
            get { return Game.SceneSwitcher.GetCurrentDialogs(); }
        }

        /// <summary>
        /// Reads the text of the first TextMeshProUGUI the player finds under that object name.
        /// </summary>
        private static string TextOf(string name)
        {
            return Player.Find<TextMeshProUGUI>(name).text;
        }

        // ------------------------------------------------------------------ field select

        [Fact]
        public void ChoosingAFieldMovesTheBoyWithItsSongAndBonusOrbsAndStartsTheLock()
        {
            // A form past the egg with no field change saved, so no lock runs and the footer field
            // button is usable.
            StartReturning(s => s.CharacterId(CharacterId.c21_Himawari));

            Assert.True(Player.Click("FooterButtonField"));
            Player.Wait(0.2f);
            Assert.Equal(new[] { naichilab.Dialogs.FieldSelect }, Dialogs);
            // Home is where the boy is and Shrine is not open at this stage; the two hint texts
            // below tell these two apart.
            Assert.Equal(new[] { "ParkButton", "SweetsButton" }, FieldButtons.Intersect(Buttons()));
            Assert.Equal("ここに います", TextOf("HomeButtonHintText"));
            Assert.Equal("せいちょう すると いけるよ", TextOf("ShrineButtonHintText"));

            Assert.True(Player.Click("ParkButton"));
            // Two seconds lets the old background scene unload and the new one load.
            Player.Wait(2);

            Assert.Equal(Fields.Park, Save.LastSelectedField());
            Assert.Empty(Dialogs);
            Assert.True(SceneManager.GetSceneByName("Background_Park").isLoaded);
            Assert.False(SceneManager.GetSceneByName("Background_Home").isLoaded);
            string state = State();
            Assert.Contains("audio BgmManager: Park playing", state);
            Assert.Contains("text MessageText: むすこは こうえん に います。", state);
            Assert.Equal(60, Game.OrbGenerator.GetOrbNumber().FieldChangeOrb);
            Assert.DoesNotContain("FooterButtonField", Buttons());
            // A move starts the lock at once, so the badge reads 04:xx or 05:xx, and the footer
            // button is gone.
            Assert.Matches(@"text RemainTimeText: 0[45]:\d\d", state);
        }

        /// <summary>
        /// Each row gives a form, the field he is in, and the open fields in FieldButtons order;
        /// the current field is never among them.
        /// </summary>
        [Theory]
        [InlineData(CharacterId.c21_Himawari, Fields.Sweets, "HomeButton ParkButton")]
        [InlineData(CharacterId.c33_Fujitsubo, Fields.Shrine, "HomeButton ParkButton SweetsButton NeonTownButton")]
        [InlineData(CharacterId.c45_Futsuu, Fields.Neon, "HomeButton ParkButton SweetsButton ShrineButton")]
        public void AFieldIsOpenFromItsStageAndNotWhereTheBoyIs(CharacterId id, Fields here, string open)
        {
            StartReturning(s =>
            {
                s.CharacterId(id);
                s.LastSelectedField(here);
            });

            // Opens the dialog directly, so these rows do not depend on the footer button or its
            // lock.
            Game.SceneSwitcher.ShowDialog(naichilab.Dialogs.FieldSelect);
            Player.Wait(0.2f);

            Assert.Equal(open.Split(' '), FieldButtons.Intersect(Buttons()));
        }

        /// <summary>
        /// Rows: the egg shows no timer at all, DateTime.MinValue (never moved) reads 00:00 with
        /// the button usable, and a move 100 s ago reads 03:xx with the button gone.
        /// </summary>
        [Theory]
        [InlineData(CharacterId.c11_Tamago, 0, false, "^$")]
        [InlineData(CharacterId.c21_Himawari, 0, false, "^00:00$")]
        [InlineData(CharacterId.c21_Himawari, 100, true, @"^03:\d\d$")]
        public void TheFieldButtonWaitsForTheLockAndNeverTakesTheEgg(CharacterId id, int secondsSinceMove, bool locked, string remain)
        {
            StartReturning(s =>
            {
                s.CharacterId(id);
                // A value of 0 stands for never having moved, saved as DateTime.MinValue so that
                // no lock is running.
                s.LastFieldChanged(secondsSinceMove > 0 ? DateTime.Now.AddSeconds(-secondsSinceMove) : DateTime.MinValue);
            });

            bool usable = id != CharacterId.c11_Tamago && !locked;
            Assert.Equal(usable, Buttons().Contains("FooterButtonField"));
            Assert.Matches(remain, TextOf("RemainTimeText"));
        }

        [Fact]
        public void TheFieldButtonUnlocksAfterItsBadgeWasHiddenWhileTheLockRan()
        {
            StartReturning(s =>
            {
                s.CharacterId(CharacterId.c21_Himawari);
                s.LastFieldChanged(DateTime.Now.AddSeconds(-100));
            });
            // Hiding and showing the badge while the lock runs; the button must still come back
            // once the lock has ended.
            GameObject badge = Player.Find<FrontUIRemainTimeController>("FieldChangeRemainTime").gameObject;
            badge.SetActive(false);
            badge.SetActive(true);

            // The lock runs out; the next window change checks it again.
            Save.LastFieldChanged(DateTime.Now.AddSeconds(-400));
            // Switching to the dictionary window makes the field button check the lock again.
            Assert.True(Player.Click("FooterButtonDictionary"));
            Player.Wait(0.2f);

            // Checks interactable on the button itself rather than its presence in the button
            // list.
            Assert.True(Player.Find<Button>("FooterButtonField").interactable);
        }

        [Fact]
        public void TheDialogGuardsTheFieldsWhileTheLockRuns()
        {
            StartReturning(s =>
            {
                s.CharacterId(CharacterId.c31_Masaru);
                // 90 s after a move the lock still runs, so the dialog opens with its guard panel
                // over the field buttons.
                s.LastFieldChanged(DateTime.Now.AddSeconds(-90));
            });

            Game.SceneSwitcher.ShowDialog(naichilab.Dialogs.FieldSelect);
            Player.Wait(0.2f);
            Assert.True(Player.Find<Image>("GuardPanel").gameObject.activeSelf);
            Assert.Matches(@"^03:\d\d$", TextOf("FieldSelectRemainTimeText"));

            // The lock runs out: the guard goes down at its next check.
            Save.LastFieldChanged(DateTime.Now.AddSeconds(-400));
            // Slightly more than one second, so at least one more check of the lock falls within
            // the wait.
            Player.Wait(1.1f);
            Assert.False(Player.Find<Image>("GuardPanel").gameObject.activeSelf);
        }

        [Fact]
        public void AMoveFromAnotherWindowGivesTheBonusOnce()
        {
            StartReturning(s => s.CharacterId(CharacterId.c21_Himawari));
            Assert.True(Player.Click("FooterButtonDictionary"));
            Player.Wait(0.2f);
            // The move below starts from the dictionary window, not the field window.
            Assert.Equal(Windows.Zukan, Game.SceneSwitcher.GetCurrentWindow());

            Assert.True(Player.Click("FooterButtonField"));
            Player.Wait(0.2f);
            Assert.True(Player.Click("SweetsButton"));
            Player.Wait(2);

            Assert.Equal(Windows.Field, Game.SceneSwitcher.GetCurrentWindow());
            Assert.Equal(Fields.Sweets, Save.LastSelectedField());
            Assert.True(SceneManager.GetSceneByName("Background_Sweets").isLoaded);
            Assert.Equal(60, Game.OrbGenerator.GetOrbNumber().FieldChangeOrb);
            // The 60 bonus orbs are out in the field, and the saved count under this generator key
            // stays 0.
            Assert.Equal(0, Save.CurrentOrb("OrbGenerator_FieldChangeBonus_Bonus"));
        }

        // ------------------------------------------------------------------ settings

        [Fact]
        public void SettingsShowTheSavedChoicesApplyChangesAtOnceAndOpenPages()
        {
            // Saved in an earlier run, so that the game starts with them.
            Start();
            // Saved, then the game quits, so the next start reads these choices from the save
            // rather than from the running dialog.
            Save.EnableBGM = false;
            Save.EnableNotification = false;
            Player.Run("quit");
            StartReturning(s => { });
            Assert.True(Player.Click("FooterButtonOption"));
            Player.Wait(0.2f);
            string state = State();
            Assert.Contains("toggle BgmToggle: off", state);
            Assert.Contains("toggle SeToggle: on", state);
            Assert.Contains("toggle NotificationToggle: off", state);
            // BGM saved off means a volume of 0 as soon as the game starts, before the dialog
            // changes anything.
            Assert.Equal(0f, Player.Find<AudioSource>("BgmManager").volume);

            // Each toggle flips its saved flag and the audio volume in the same step, with no
            // confirm button.
            Assert.True(Player.Toggle("BgmToggle"));
            Assert.True(Save.EnableBGM);
            Assert.True(Player.Find<AudioSource>("BgmManager").volume > 0);
            Assert.True(Player.Toggle("SeToggle"));
            Assert.False(Save.EnableSE);
            Assert.Equal(0f, Player.Find<AudioSource>("SeManager").volume);
            Assert.True(Player.Toggle("NotificationToggle"));
            Assert.True(Save.EnableNotification);

            // Each page button records the address it opened in Application.LastOpenedUrl.
            Assert.True(Player.Click("WriteReviewButton"));
            Assert.Equal("https://example.com/store", Application.LastOpenedUrl);
            Assert.True(Player.Click("PrivacyPolicyButton"));
            Assert.Equal("https://example.com/privacy", Application.LastOpenedUrl);

            // Replaying the opening closes the settings dialog and loads the Opening scene as its
            // own window.
            Assert.True(Player.Click("OpeningButton"));
            Player.Wait(0.5f);
            Assert.Equal(Windows.Opening, Game.SceneSwitcher.GetCurrentWindow());
            Assert.True(SceneManager.GetSceneByName("Opening").isLoaded);
            Assert.Empty(Dialogs);
        }

        /// <summary>
        /// Rows: 20 taps reset; 17 taps leave 3 to go and say so; 19 taps, a pause over 3 s, then 1
        /// more tap restart the count, so 20 taps in all do not reset.
        /// </summary>
        [Theory]
        [InlineData(20, 0f, 0, true, "")]
        [InlineData(17, 0f, 0, false, "リセットまで のこり 3")]
        [InlineData(19, 3.1f, 1, false, "リセットまでのカウントはリセットされました")]
        public void TwentyQuickTitleTapsResetTheSave(int taps, float pause, int moreTaps, bool reset, string message)
        {
            StartReturning(s => s.PossessionOrb(123));
            Assert.True(Player.Click("FooterButtonOption"));
            Player.Wait(0.2f);

            // Taps are sent with no wait between them, so they all count as quick.
            for (int i = 0; i < taps; i++)
            {
                Assert.True(Player.Click("SettingTitleButton"));
            }
            Player.Wait(pause);
            for (int i = 0; i < moreTaps; i++)
            {
                Assert.True(Player.Click("SettingTitleButton"));
            }
            // Three seconds lets the reset finish and the title window load, or the message be
            // written.
            Player.Wait(3);

            // A reset clears the orbs (123 to 0) and the first-play flag, and leads to the title
            // window.
            Assert.Equal(reset ? 0 : 123, Save.PossessionOrb());
            Assert.Equal(!reset, Save.FirstPlayDone());
            Assert.Equal(reset ? Windows.Title : Windows.Field, Game.SceneSwitcher.GetCurrentWindow());
            if (!reset)
            {
                // Passes the whole state as the failure message, so a mismatch shows what was
                // written.
                Assert.True(State().Contains("text MessageText: " + message), State());
            }
        }

        [Fact]
        public void NineteenTitleTapsThenThePrologueButtonGiveTheCheatInsteadOfTheReplay()
        {
            StartReturning(s => { });
            Assert.True(Player.Click("FooterButtonOption"));
            // 19 taps, one short of the reset, with no wait before the prologue button.
            for (int i = 0; i < 19; i++)
            {
                Assert.True(Player.Click("SettingTitleButton"));
            }

            Assert.True(Player.Click("OpeningButton"));

            // The cheat gives a million orbs and the debug flag and keeps the field window instead
            // of replaying the opening.
            Assert.Equal(1000000, Save.PossessionOrb());
            Assert.True(Save.ForceDebug);
            Assert.Equal(Windows.Field, Game.SceneSwitcher.GetCurrentWindow());
        }

        // ------------------------------------------------------------------ help

        [Fact]
        public void HelpPagesStepBackAndForthAndTheLastPageCloses()
        {
            // A first start plays the opening; after skipping it, the help dialog opens on its
            // own.
            Start();
            Player.Wait(6);
            Assert.True(Player.Click("SkipButton"));
            Player.Wait(3);
            Assert.Equal(new[] { naichilab.Dialogs.Help }, Dialogs);
            Assert.Contains("text HelpPageNumText: 1 / 5", State());
            // On page 1 the back button cannot be clicked, so Click returns false.
            Assert.False(Player.Click("HelpBackButton"));

            Assert.True(Player.Click("HelpNextButton"));
            Assert.True(Player.Click("HelpNextButton"));
            Assert.Contains("text HelpPageNumText: 3 / 5", State());
            // Only the current page's image is active.
            Assert.True(Player.Find<Image>("HelpPage3").gameObject.activeSelf);
            Assert.False(Player.Find<Image>("HelpPage1").gameObject.activeSelf);
            Assert.True(Player.Click("HelpBackButton"));
            Assert.Contains("text HelpPageNumText: 2 / 5", State());

            Assert.True(Player.Click("HelpNextButton"));
            Assert.True(Player.Click("HelpNextButton"));
            Assert.True(Player.Click("HelpNextButton"));
            string last = State();
            Assert.Contains("text HelpPageNumText: 5 / 5", last);
            // On the last page the next button reads as a close button, and clicking it unloads
            // the help scene.
            Assert.Contains("text HelpNextButtonText: とじる", last);
            Assert.True(Player.Click("HelpNextButton"));

            Assert.Empty(Dialogs);
            Assert.False(SceneManager.GetSceneByName("Dialog_Help").isLoaded);
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void TheHelpBackgroundClosesOnlyAfterTheFirstPlay(bool firstPlayDone)
        {
            StartReturning(s => s.FirstPlayDone(firstPlayDone));
            // On a first play the help is already open, so the header button is used only when it
            // is not.
            if (!Dialogs.Contains(naichilab.Dialogs.Help))
            {
                Assert.True(Player.Click("HeaderButtonHelp"));
                Player.Wait(0.2f);
            }
            Assert.Contains(naichilab.Dialogs.Help, Dialogs);

            // Click returns false when the background cannot be clicked, so one value checks both
            // clicking and closing.
            Assert.Equal(firstPlayDone, Player.Click("HelpBackgroundButton"));
            Assert.Equal(firstPlayDone, !Dialogs.Any());
        }
    }
}
