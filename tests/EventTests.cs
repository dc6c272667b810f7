/*
 * Plays events end to end: a balloon appears after the event interval, tapping it starts the
 * event, the camera zooms in and the music changes. The message pages and the two answers are read
 * back, and the status changes and the bonus orbs that follow are checked. The tests read events
 * from Game.EventDictionary or build one in memory with TestEvent, and start it through its
 * balloon or directly with EventStart. WaitForAnswers and ReadPagesUntilTheEventEnds poll the
 * message window in 0.1 s steps, and each step also feeds the text on. Results are checked in
 * Save, the camera, the BGM clip and the state dump.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using naichilab;
using TMPro;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Events: a balloon of the field comes after the event interval, a tap on it zooms in on the
    /// event, the answer tells each status change, is saved, and releases the bonus orbs.
    /// </summary>
    public class EventTests : GameTest
    {
        /// <summary>
        /// Orthographic size of the camera outside events; an event zooms to this over its
        /// ZoomRatio, e.g. 568 / 1.5 ≈ 378.667.
        /// </summary>
        private const float StageCameraSize = 568;

        [Fact]
        public void ABalloonLeadsToAnAnsweredEventThatIsToldSavedAndPaidInOrbs()
        {
            StartInField();
            // The first start opens the help dialog, and a balloon cannot be taken while any
            // dialog is open.
            Assert.True(Player.Click("HelpCloseButton"));
            Player.Wait(Game.Setting.GetEventLifetimeSeconds() - 3 + 0.5f);
            Assert.Contains("BalloonButton", Buttons());

            Assert.True(Player.Click("BalloonButton"));
            Player.Wait(0.5f);
            Assert.True(Game.EventProcessor.IsEventProcessing());
            // While the event runs, no orbs are listed, the status footer button is hidden and the
            // Event song plays.
            Assert.DoesNotContain("orb at", State());
            Assert.DoesNotContain("FooterButtonStatus", Buttons());
            Assert.Equal("Event", BgmManager.Instance.GetComponent<AudioSource>().clip.name);
            WaitForAnswers();

            // Finds the event by the message on screen; Single fails if no event or more than one
            // event has that message.
            EventScriptableObject ev = Game.EventDictionary.AllEvents.Single(e => e.Message == MessageText());
            Assert.Equal(Fields.Home, ev.Field);
            // Compared to 3 decimals, since the zoom is a float division.
            Assert.Equal(StageCameraSize / ev.ZoomRatio, Camera.main.orthographicSize, 3);
            Assert.Contains("text EventTextA: " + ev.SelectionA, State());
            Assert.Contains("text EventTextB: " + ev.SelectionB, State());

            Assert.True(Player.Click("EventSelectionButtonA"));
            List<string> pages = ReadPagesUntilTheEventEnds();

            // Every status starts at 2 of 1..4, so each change of the answer is told as it is.
            var expected = new List<string> { ev.AnswerA };
            CharacterStatus change = ev.GetStatusA();
            foreach (CharacterStatusType t in Enum.GetValues(typeof(CharacterStatusType)))
            {
                int v = change.GetValue(t);
                if (v != 0)
                {
                    // A change of -1 is told with its size 1 and the falling wording; a change of
                    // 0 is not told.
                    expected.Add(CharacterUtil.GetStatusName(t) + (v > 0 ? " が " + v + " あがった" : " が " + -v + " さがった"));
                }
                Assert.Equal(2 + v, Save.CharacterStatus().GetValue(t));
            }
            Assert.Equal(expected, pages);

            Assert.Equal(StageCameraSize, Camera.main.orthographicSize, 3);
            Assert.Contains("FooterButtonStatus", Buttons());
            Assert.Equal("Home", BgmManager.Instance.GetComponent<AudioSource>().clip.name);
            // Only answer A is marked done for this event, and the play count has risen to 1.
            Assert.True(Save.DoneEvent(ev.EventID).DoneSelectionA);
            Assert.False(Save.DoneEvent(ev.EventID).DoneSelectionB);
            Assert.Equal(1, Save.EventPlayCount);

            // The bonus orbs come out of the event's place, fall, and count when taken.
            Player.Wait(3);
            int bonus = Game.Setting.GetOrbBonus_Event();
            Assert.Equal(bonus, Game.OrbGenerator.GetOrbNumber().EventOrb);
            List<Orb> orbs = OrbsOnScreen();
            List<Orb> bonusOrbs = orbs.Where(IsBonus).ToList();
            Orb taken = bonusOrbs[0];
            Vector3 orb = Camera.main.WorldToScreenPoint(taken.transform.position);
            Player.Tap(orb.x, orb.y);
            Player.Wait(2);
            // A destroyed Unity object compares equal to null, so this is how a taken orb is
            // detected.
            Assert.True(taken == null, "the tapped bonus orb is still there");
            int left = Game.OrbGenerator.GetOrbNumber().EventOrb;
            // Every orb that has vanished, bonus or not, has been added to the orbs owned.
            Assert.Equal(orbs.Count(o => o == null), Save.PossessionOrb());    // each orb taken counts once
            Assert.Equal(bonusOrbs.Count(o => o != null), left);
            // Bonus orbs still lying on the field are both counted by the generator and saved
            // under its key.
            Assert.Equal(left, Save.CurrentOrb("OrbGenerator_EventBonus"));

            // The next balloon waits the raise interval from the event's end.
            Player.Wait(Game.Setting.GetEventRaiseIntervalSeconds() - 6);
            // Counting from the event's end: 3 + 2 + (raise − 6) = raise − 1 s, so no balloon yet;
            // 2 s more makes raise + 1 s, and it is there.
            Assert.DoesNotContain("BalloonButton", Buttons());
            Player.Wait(2);
            Assert.Contains("BalloonButton", Buttons());
            Assert.Empty(UnityEngine.Engine.Exceptions);

            // A restart shows that the answer, the play count and the first-play flag were saved.
            Player.Run("quit");
            Start();
            Assert.True(Save.DoneEvent(ev.EventID).DoneSelectionA);
            Assert.Equal(1, Save.EventPlayCount);
            Assert.True(Save.FirstPlayDone());
        }

        [Fact]
        public void NoBalloonComesWhileEventsAreHidden()
        {
            Start();
            // Hidden events are saved in one run and take effect from the next start.
            Save.EventVisible(false);
            Player.Run("quit");

            StartInField();
            Game.SceneSwitcher.CloseDialog();
            // Twice the lifetime, well past the point at which a balloon would otherwise appear.
            Player.Wait(Game.Setting.GetEventLifetimeSeconds() * 2);

            Assert.DoesNotContain("BalloonButton", Buttons());
        }

        [Fact]
        public void ABalloonIsNotTakenWhileADialogIsOpen()
        {
            StartInField();
            Player.Wait(Game.Setting.GetEventLifetimeSeconds());
            // The help dialog from the first start is still open when the balloon appears.
            Assert.Contains(Dialogs.Help, Game.SceneSwitcher.GetCurrentDialogs());

            // The player can click the balloon, but the event does not start and the balloon
            // stays.
            Assert.True(Player.Click("BalloonButton"));

            Assert.False(Game.EventProcessor.IsEventProcessing());
            Assert.Contains("BalloonButton", Buttons());
        }

        /// <summary>
        /// A balloon draws among the enabled events of the field it is in; with none enabled no
        /// balloon comes, and nothing breaks.
        /// </summary>
        [Fact]
        public void OnlyEnabledEventsOfTheFieldAreDrawnAndNoneMeansNoBalloon()
        {
            StartInField();
            Game.SceneSwitcher.CloseDialog();
            List<EventScriptableObject> park = Game.EventDictionary.AllEvents.Where(e => e.Field == Fields.Park).ToList();
            // Changes the event asset in memory, so the draw sees it at once; the test needs at
            // least two park events.
            park[0].Enabled = false;

            // Stock + 2 draws, more than the event's stock, and every one still returns the only
            // enabled park event.
            for (int i = 0; i < park[1].Stock + 2; i++)
            {
                Assert.Same(park[1], Game.EventDictionary.GetRandomEvent(Fields.Park));
            }

            foreach (EventScriptableObject e in Game.EventDictionary.AllEvents.Where(e => e.Field == Fields.Home))
            {
                e.Enabled = false;
            }
            // Asks for an event with every Home event disabled: no balloon appears and no
            // exception is logged.
            Game.EventGenerateManager.GenerateEvent();
            Player.Wait(0.1f);
            Assert.DoesNotContain("BalloonButton", Buttons());
            Assert.Empty(UnityEngine.Engine.Exceptions);
        }

        /// <summary>
        /// Each status the answer names is told: risen, fallen, or capped at the stage's range
        /// (1..4 for the egg); a status the answer leaves alone is told only when the range moved it.
        /// </summary>
        [Theory]
        [InlineData("ja_JP.UTF-8", "かっぱつ は これいじょう あがらない", "おしゃべり は これいじょう さがらない", "ポジティブ が 1 あがった", "すなお が 1 さがった", "なぜか ユニーク が -5 へんかした")]
        [InlineData("en_US.UTF-8", "Vigor can't go any higher than this.", "Sociability can't go any lower than this.", "Positivity up 1.", "Obedience down 1.", "For some reason Individuality changed -5.")]
        public void EachStatusChangeIsToldAndCappedAtTheStageRange(string lang, string kappatsu, string osyaberi, string positive, string sunao, string unique)
        {
            StartInField(lang);
            Game.SceneSwitcher.CloseDialog();
            // Unique starts at 9, above the egg's cap of 4, so the cap alone moves it to 4, told
            // as a change of -5.
            Save.CharacterStatus(Status(4, 1, 2, 2, 9));
            EventScriptableObject ev = TestEvent(1, -1, 1, -1, 0);

            List<string> pages = PlayEvent(ev, true);

            // Vigor at 4 cannot rise, Sociability at 1 cannot fall, Positivity goes 2 to 3,
            // Obedience 2 to 1, then the capped Unique line.
            Assert.Equal(new[] { ev.AnswerA, kappatsu, osyaberi, positive, sunao, unique }, pages);
            CharacterStatus after = Save.CharacterStatus();
            // Reads the statuses in enum order, the same order as the arguments of Status and
            // TestEvent.
            Assert.Equal(new[] { 4, 1, 3, 1, 4 }, Enum.GetValues(typeof(CharacterStatusType)).Cast<CharacterStatusType>().Select(t => after.GetValue(t)));
        }

        /// <summary>The cap grows with the form: 4 for the egg, 6 for the young child, 10 later.</summary>
        [Theory]
        [InlineData(CharacterId.c21_Himawari, "かっぱつ は これいじょう あがらない", 6)]
        [InlineData(CharacterId.c31_Masaru, "かっぱつ が 1 あがった", 7)]
        public void TheStatusCapIsTheFormsStage(CharacterId form, string told, int kappatsu)
        {
            StartInField();
            Game.SceneSwitcher.CloseDialog();
            Save.CharacterId(form);
            Save.CharacterStatus(Status(6, 2, 2, 2, 2));

            List<string> pages = PlayEvent(TestEvent(1, 0, 0, 0, 0), false);

            // Answer B gives the page B, then either the capped line (young child, cap 6) or a
            // rise from 6 to 7 (cap 10).
            Assert.Equal(new[] { "B", told }, pages);
            Assert.Equal(kappatsu, Save.CharacterStatus().GetValue(CharacterStatusType.Kappatsu));
            Assert.True(Save.DoneEvent("E_Test").DoneSelectionB);
        }

        /// <summary>Starts the event as its balloon would, answers it and reads every page told.</summary>
        private List<string> PlayEvent(EventScriptableObject ev, bool selectA)
        {
            // Starts the event directly, as a balloon tap would, with no balloon needed.
            Game.EventProcessor.EventStart(ev);
            WaitForAnswers();
            Assert.True(Player.Click(selectA ? "EventSelectionButtonA" : "EventSelectionButtonB"));
            return ReadPagesUntilTheEventEnds();
        }

        /// <summary>An event whose answer A (and B) changes the statuses in enum order by the given values.</summary>
        private static EventScriptableObject TestEvent(int kappatsu, int osyaberi, int positive, int sunao, int unique)
        {
            // Built in memory only; both languages get the same strings and both answers the same
            // changes, so any locale and any answer give the same result.
            var ev = ScriptableObject.CreateInstance<EventScriptableObject>();
            ev.EventID = "E_Test";
            ev.Field = Fields.Home;
            ev.Title = ev.TitleEN = "Test";
            ev.Message = ev.MessageEN = "Q";
            ev.SelectionA = ev.SelectionA_EN = "a";
            ev.SelectionB = ev.SelectionB_EN = "b";
            ev.AnswerA = ev.AnswerA_EN = "A";
            ev.AnswerB = ev.AnswerB_EN = "B";
            ev.Position = new Vector2(300, 200);
            ev.ZoomCenter = new Vector2(320, 200);
            ev.CharacterPosition = new Vector2(320, 30);
            ev.ZoomRatio = 1.5f;
            ev.StatusA_Kappatsu = ev.StatusB_Kappatsu = kappatsu;
            ev.StatusA_Osyaberi = ev.StatusB_Osyaberi = osyaberi;
            ev.StatusA_Positive = ev.StatusB_Positive = positive;
            ev.StatusA_Sunao = ev.StatusB_Sunao = sunao;
            ev.StatusA_Unique = ev.StatusB_Unique = unique;
            return ev;
        }

        private static CharacterStatus Status(int kappatsu, int osyaberi, int positive, int sunao, int unique)
        {
            var s = new CharacterStatus();
            s.SetValue(CharacterStatusType.Kappatsu, kappatsu);
            s.SetValue(CharacterStatusType.Osyaberi, osyaberi);
            s.SetValue(CharacterStatusType.Positive, positive);
            s.SetValue(CharacterStatusType.Sunao, sunao);
            s.SetValue(CharacterStatusType.Unique, unique);
            return s;
        }

        /// <summary>Waits until the event's message is written and the two answers are shown.</summary>
        private void WaitForAnswers()
        {
            // Polls for up to 200 × 0.1 s = 20 s before the asserts below fail.
            for (int i = 0; i < 200 && !Buttons().Contains("EventSelectionButtonA"); i++)
            {
                Player.Wait(0.1f);
            }
            Assert.Contains("EventSelectionButtonA", Buttons());
            Assert.Contains("EventSelectionButtonB", Buttons());
        }

        /// <summary>Reads each page of the message window once written, feeding the pages on by a tap on the window.</summary>
        private List<string> ReadPagesUntilTheEventEnds()
        {
            var pages = new List<string>();
            // Up to 600 × 0.1 s = 60 s; a page is kept once writing is done, if it is not empty
            // and differs from the last page kept, so two equal pages in a row are kept once.
            for (int i = 0; i < 600 && Game.EventProcessor.IsEventProcessing(); i++)
            {
                Player.Wait(0.1f);
                string text = MessageText();
                if (!Game.MessageWindowManager.IsTextWriting && text.Length > 0 && (pages.Count == 0 || pages.Last() != text))
                {
                    pages.Add(text);
                }
                // Clicks the window each round to feed the pages on; the result is not checked,
                // since the click may fall between pages.
                Player.Click("MessageWindow");
            }
            Assert.False(Game.EventProcessor.IsEventProcessing());
            return pages;
        }

        private static List<Orb> OrbsOnScreen()
        {
            // Only orbs active in the hierarchy count as on screen.
            return UnityEngine.Engine.AllObjects().Select(o => o.GetComponent<Orb>()).Where(o => o != null && o.gameObject.activeInHierarchy).ToList();
        }

        private static bool IsBonus(Orb orb)
        {
            // A bonus orb is one whose parent generator has the event bonus name.
            return orb.GetComponentInParent<OrbGenerator>().name == "OrbGenerator_EventBonus";
        }

        private string Buttons()
        {
            // The last line of the state dump lists the buttons; Contains on this string matches
            // substrings.
            return State().Split('\n').Last();
        }

        private static string MessageText()
        {
            // Several message texts exist; this picks the one on screen.
            return Host.Player.Find<TextMeshProUGUI>("MessageText", t => Host.Player.OnScreen(t)).text;
        }
    }
}
