/*
 * Drives the app's pause and resume through Player.Pause on a returning player and checks both
 * sides. Pausing closes open dialogs and schedules a notification for when the field would be
 * full. Resuming clears it and adds standard orbs for the time away. Time away is faked by moving
 * LastUpdated back between Pause(true) and Pause(false).
 */
using System;
using System.Linq;
using Assets.SimpleAndroidNotifications;
using naichilab;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The app going to the background (save, dialogs closed, notification) and coming back (sleep bonus).
    /// </summary>
    public class PauseTests : FieldTest
    {
        [Fact]
        public void PauseSavesClosesAndNotifiesResumeGrantsTheSleepBonus()
        {
            StartReturning();
            Assert.True(Player.Click("FooterButtonStatus"));
            Player.Wait(1);
            Assert.Contains(Dialogs.Status, Game.SceneSwitcher.GetCurrentDialogs());
            // Saving first and then changing the owned orbs means the 17 read back after the
            // restart can only have been written by the pause.
            Game.PlayerPrefsSaveRequestManager.SaveImmediate();
            Save.PossessionOrb(17);
            int standard = Game.OrbGenerator.GetOrbNumber().StandardOrb;

            Player.Pause(true);

            Assert.Empty(Game.SceneSwitcher.GetCurrentDialogs());
            NotificationParams n = NotificationManager.Scheduled.Last();
            Assert.Equal("オーブが溜まったよ", n.Title);
            // The delay counts 30 seconds for each standard orb still missing under the cap of
            // 120. With 20 orbs on the field that is 100 × 30 = 3000 seconds.
            Assert.Equal(TimeSpan.FromSeconds((120 - standard) * 30), n.Delay);

            // Five minutes away: one standard orb each 30 seconds.
            Save.LastUpdated(DateTime.Now.AddMinutes(-5));
            Player.Pause(false);

            Assert.Empty(NotificationManager.Scheduled);
            // Five minutes is 300 seconds, or 10 orbs at one per 30 seconds; the range also
            // accepts an eleventh.
            Assert.InRange(Game.OrbGenerator.GetOrbNumber().StandardOrb, standard + 10, standard + 11);

            // A day and five minutes away: the whole day counts too, so the field fills up to the cap.
            Player.Pause(true);
            Save.LastUpdated(DateTime.Now.AddDays(-1).AddMinutes(-5));
            Player.Pause(false);
            // A day and five minutes is 1445 minutes, or 2890 orbs, far past the cap, so the count
            // stops at 120.
            Assert.Equal(120, Game.OrbGenerator.GetOrbNumber().StandardOrb);

            Start();
            Assert.Equal(17, Save.PossessionOrb());
        }

        [Theory]
        [InlineData("ja_JP.UTF-8", "オーブが溜まったよ", "回収して息子を育てよう")]
        [InlineData("en_US.UTF-8", "The orbs have piled up.", "Let's raise the boy!")]
        public void TheNotificationSpeaksThePlayersLanguage(string lang, string title, string message)
        {
            StartReturning(null, lang);

            Player.Pause(true);

            NotificationParams n = NotificationManager.Scheduled.Last();
            Assert.Equal(title, n.Title);
            Assert.Equal(message, n.Message);
        }

        [Theory]
        [InlineData(false, 0)]
        [InlineData(true, 120)]
        public void NoNotificationWhenTurnedOffOrWhenNoOrbIsMissing(bool notificationsOn, int orbsOnField)
        {
            StartReturning(s =>
            {
                Save.EnableNotification = notificationsOn;
                Save.CurrentOrb("OrbGenerator_Standard", orbsOnField);
            });
            // The check uses at least, not equal, to leave room for orbs that fell during the wait
            // after the field opened.
            Assert.True(Game.OrbGenerator.GetOrbNumber().StandardOrb >= orbsOnField);
            // Coming back cancels what earlier runs left scheduled.
            Player.Pause(false);
            Assert.Empty(NotificationManager.Scheduled);

            Player.Pause(true);

            // With the field at 120 no orb is missing, so nothing is scheduled; with notifications
            // off nothing is scheduled either.
            Assert.Empty(NotificationManager.Scheduled);
        }

        [Fact]
        public void BackOutsideTheFieldTheSleepBonusWaitsForTheField()
        {
            StartReturning();
            Assert.True(Player.Click("FooterButtonDictionary"));
            Player.Wait(1);
            int saved = Save.CurrentOrb("OrbGenerator_Standard");

            Player.Pause(true);
            Save.LastUpdated(DateTime.Now.AddMinutes(-5));
            Player.Pause(false);
            // Resumed outside the Field, the standard count reads 0 and the time-away orbs are not
            // yet added.
            Assert.Equal(0, Game.OrbGenerator.GetOrbNumber().StandardOrb);

            Assert.True(Player.Click("FooterButtonDictionary"));
            Player.Wait(0.5f);
            Assert.Equal(Windows.Field, Game.SceneSwitcher.GetCurrentWindow());
            // A second press of the footer button leads back to the Field. There the five minutes
            // away give 10 or 11 orbs over the count saved before the pause.
            Assert.InRange(Game.OrbGenerator.GetOrbNumber().StandardOrb, saved + 10, saved + 11);
        }
    }
}
