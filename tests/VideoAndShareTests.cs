/*
 * Tests the reward video, banner ads and screenshot sharing by driving the Field and reading the
 * counts kept by AdfurikunUtility and SocialConnector. Events are counted down directly through
 * VideoAdsManager.EventCountDown, and the video button appears on every third. Watching the video
 * releases 240 reward orbs, sound is muted while it plays, and the button stays away while those
 * orbs remain. Share checks read the last text and image path that SocialConnector received.
 */
using System.IO;
using System.Linq;
using naichilab;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The reward video button, the banner ads and the screenshot share.
    /// </summary>
    public class VideoAndShareTests : FieldTest
    {
        /// <summary>Clicks the video button and waits until the ads report the video watched to the end.</summary>
        private void WatchVideo()
        {
            int videos = AdfurikunUtility.instance.RewardVideoPlayCount;
            Assert.True(Player.Click("DougaButton"));
            // Polls once a second, for at most 60 seconds, until the play count moves. The assert
            // after it fails the test if the video never finished.
            for (int i = 0; i < 60 && AdfurikunUtility.instance.RewardVideoPlayCount == videos; i++)
            {
                Player.Wait(1);
            }
            Assert.Equal(videos + 1, AdfurikunUtility.instance.RewardVideoPlayCount);
        }

        [Fact]
        public void AfterTheThirdEventTheVideoReleasesRewardOrbsThatCountWhenCollected()
        {
            StartReturning();
            // Two countdowns here plus the event PlayEvent plays make the third, which brings the
            // button.
            Game.VideoAdsManager.EventCountDown();
            Game.VideoAdsManager.EventCountDown();
            PlayEvent();
            Player.Wait(1);
            Assert.Contains("DougaButton", Buttons());

            WatchVideo();
            Player.Wait(5);

            Assert.DoesNotContain("DougaButton", Buttons());
            OrbGenerator reward = Game.OrbGenerator.GetRewardBonusOrbGenerator();
            Assert.Equal(240, reward.CurrentOrbNumber);

            int owned = Save.PossessionOrb();
            // Picks an orb whose parent is the reward generator's transform and turns its world
            // position into screen coordinates for the tap.
            Orb orb = Object.FindObjectsOfType<Orb>().First(o => o.transform.parent == reward.transform);
            Vector3 p = Camera.main.WorldToScreenPoint(orb.transform.position);
            Player.Tap(p.x, p.y);
            Player.Wait(3);

            // Taking at least one reward orb both lowers the generator's count below 240 and
            // raises the owned orbs.
            Assert.True(reward.CurrentOrbNumber < 240);
            Assert.True(Save.PossessionOrb() > owned);
        }

        [Fact]
        public void SoundIsMutedWhileTheVideoPlays()
        {
            StartReturning();
            for (int i = 0; i < 3; i++)
            {
                Game.VideoAdsManager.EventCountDown();
            }
            Player.Wait(1);
            Assert.True(Player.Click("DougaButton"));
            Player.Wait(1);

            // While the video plays, both music and sound effects sit at volume 0.00. They return
            // to 1.00 once the video's full length has passed.
            Assert.Contains("audio BgmManager: Home playing volume 0.00", State());
            Assert.Contains("audio SeManager: - stopped volume 0.00", State());

            Player.Wait(AdfurikunUtility.RewardVideoSeconds);
            Assert.Contains("audio BgmManager: Home playing volume 1.00", State());
            Assert.Contains("audio SeManager: - stopped volume 1.00", State());
        }

        [Fact]
        public void TheButtonComesEveryThirdEventAndLeavesAfterItsLifetime()
        {
            StartReturning();
            Game.VideoAdsManager.EventCountDown();
            Game.VideoAdsManager.EventCountDown();
            Player.Wait(1);
            Assert.DoesNotContain("DougaButton", Buttons());

            Game.VideoAdsManager.EventCountDown();
            // The button is still there 19 seconds after the third countdown and gone two seconds
            // later.
            Player.Wait(19);
            Assert.Contains("DougaButton", Buttons());
            Player.Wait(2);
            Assert.DoesNotContain("DougaButton", Buttons());

            // The count starts over after the button leaves: two more countdowns bring nothing,
            // and the third brings it again.
            Game.VideoAdsManager.EventCountDown();
            Game.VideoAdsManager.EventCountDown();
            Player.Wait(1);
            Assert.DoesNotContain("DougaButton", Buttons());
            Game.VideoAdsManager.EventCountDown();
            Player.Wait(1);
            Assert.Contains("DougaButton", Buttons());
        }

        [Fact]
        public void WhileRewardOrbsAreLeftEventsDoNotCount()
        {
            StartReturning();
            for (int i = 0; i < 3; i++)
            {
                Game.VideoAdsManager.EventCountDown();
            }
            Player.Wait(1);
            WatchVideo();

            // These would make a third event again, but reward orbs from the watched video are
            // still on the field, so the button stays away.
            for (int i = 0; i < 3; i++)
            {
                Game.VideoAdsManager.EventCountDown();
            }
            Player.Wait(1);

            Assert.DoesNotContain("DougaButton", Buttons());
        }

        [Fact]
        public void OpeningTheCollectionBookTakesTheVideoButtonAway()
        {
            StartReturning();
            for (int i = 0; i < 3; i++)
            {
                Game.VideoAdsManager.EventCountDown();
            }
            Player.Wait(1);
            int videos = AdfurikunUtility.instance.RewardVideoPlayCount;

            Assert.True(Player.Click("FooterButtonDictionary"));
            Player.Wait(1);
            // The callback is called directly because the button is gone; the unchanged play count
            // shows that no video was started.
            Game.VideoAdsManager.DougaButtonClickedCallback();

            Assert.DoesNotContain("DougaButton", Buttons());
            Assert.Equal(videos, AdfurikunUtility.instance.RewardVideoPlayCount);
        }

        [Fact]
        public void BannersShowInTheFieldAndHideOverTheLogosAndTheEvolution()
        {
            Start();
            Assert.False(Game.AdMob.IsShowing);
            // No banner shows during the logos; both appear once the player is in the Field with
            // Help closed.
            Assert.False(AdfurikunUtility.instance.isBannerShown(0));

            Player.Wait(6);
            Assert.True(Player.Click("SkipButton"));
            Player.Wait(3);
            Assert.True(Player.Click("HelpCloseButton"));
            Assert.True(Game.AdMob.IsShowing);
            Assert.True(AdfurikunUtility.instance.isBannerShown(0));

            Save.TutorialShinkaDone(true);
            // Sixty owned orbs with the evolution tutorial done make the evolution button
            // clickable after UpdateEvoInfo and one frame. Opening it hides both banners.
            Save.PossessionOrb(60);
            Game.SceneSwitcher.UpdateEvoInfo();
            Player.Frame();
            Assert.True(Player.Click("EvolutionButton"));
            Assert.False(Game.AdMob.IsShowing);
            Assert.False(AdfurikunUtility.instance.isBannerShown(0));
        }

        [Fact]
        public void TheHeaderButtonSharesTheFormAndTheField()
        {
            StartReturning();
            int shares = SocialConnector.ShareCount;

            Assert.True(Player.Click("HeaderButtonScreenShot"));
            Player.Wait(0.5f);

            Assert.Equal(shares + 1, SocialConnector.ShareCount);
            // The share text puts the current form's name before the line the Field shows about
            // where the boy is.
            Assert.Equal("たまご の むすこは おうち に います。", SocialConnector.LastText);
            Assert.True(File.Exists(SocialConnector.LastImagePath));
        }

        [Fact]
        public void DuringAnEventTheShareTellsOfTheEvent()
        {
            StartReturning();
            Game.EventGenerateManager.GenerateEvent();
            Player.Frame();
            Assert.True(Player.Click("BalloonButton"));

            Assert.True(Player.Click("HeaderButtonScreenShot"));
            Player.Wait(0.5f);

            // Once the balloon has opened an event, the share speaks of the event instead of the
            // place.
            Assert.Equal("むすこに できごとが おきました。どうする？", SocialConnector.LastText);
        }

        [Fact]
        public void OnThePlanetTheShareTellsOfThePlanet()
        {
            // The save is set to Satori before the Field opens, and then the window is switched to
            // the planet.
            StartReturning(s => Save.CharacterId(CharacterId.c44_Satori));
            Game.SceneSwitcher.ChangeWindow(Windows.Wakusei);
            Player.Wait(1);

            Assert.True(Player.Click("HeaderButtonScreenShot"));
            Player.Wait(0.5f);

            Assert.Equal("むすこが わくせいを つくりました！", SocialConnector.LastText);
        }
    }
}
