/*
 * Drives the game through its player helper to check the collection book screen: each test seeds a
 * save through StartReturning, opens the book from the footer and inspects the entries the book
 * builds. Entries are looked up among all scene objects by name and by the initializer component
 * they carry, and their labels, images and buttons by child name, so each lookup fails if a name
 * is missing or repeated. The checks cover completion percentages, placeholder text for entries
 * not yet found, the lamp and effect text that show which answers of an event were taken, tab
 * switching and the English locale.
 */
using System;
using System.Linq;
using Host;
using naichilab;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The collection book: characters, events and world lines with their completion, through the player.
    /// </summary>
    public class ZukanTests : GameTest
    {
        /// <summary>
        /// Clicks the footer button, then gives the switch a fifth of a second before checking that
        /// the current window is the book; each test calls it after StartReturning has set up the
        /// save.
        /// </summary>
        private void OpenBook()
        {
            Assert.True(Player.Click("FooterButtonDictionary"));
            Player.Wait(0.2f);
            Assert.Equal(Windows.Zukan, Game.SceneSwitcher.GetCurrentWindow());
        }

        /// <summary>An entry of the book by its object name (the character id, event asset or line number).</summary>
        private static GameObject Entry<T>(string name) where T : Component
        {
            // Single throws when no object, or more than one object, has both the name and a
            // component T, so a duplicated or absent entry fails the test here.
            return Engine.AllObjects().Single(g => g.name == name && g.GetComponent<T>() != null);
        }

        private static T Part<T>(GameObject entry, string name) where T : Component
        {
            // Passing true includes inactive children, so parts hidden on an entry can still be
            // found and checked.
            return entry.GetComponentsInChildren<T>(true).Single(c => c.gameObject.name == name);
        }

        private static string TextOf(string name)
        {
            return Player.Find<TextMeshProUGUI>(name).text;
        }

        [Fact]
        public void TheBookListsWhatWasFoundWithCompletionAndSwitchesTabs()
        {
            StartReturning(s =>
            {
                s.CharacterFound(CharacterId.c21_Himawari, true);
                s.DoneEvent("E_Home_01", EventDoneStatus.DoneFlags.SelectionA);
                s.WorldSerihuLastNumber = 3;
            });

            OpenBook();

            // Characters: the egg and the sunflower found, 2 of 11.
            Assert.Equal("18%", TextOf("CharacterCompleteRatioText"));
            // Every character gets an entry, found or not, so this count stays 11 while only two
            // are found.
            Assert.Equal(11, Engine.AllObjects().Count(g => g.GetComponent<ZukanItemInitializer_Character>() != null));
            GameObject himawari = Entry<ZukanItemInitializer_Character>("c21_Himawari");
            Assert.Equal("ひまわり", Part<TextMeshProUGUI>(himawari, "CharacterNameText").text);
            GameObject jimmy = Entry<ZukanItemInitializer_Character>("c32_Jimmy");
            // An unfound character shows full-width question marks for its name and description,
            // and its animation image is disabled rather than left out.
            Assert.Equal("？？？", Part<TextMeshProUGUI>(jimmy, "CharacterNameText").text);
            Assert.Equal("？？？？？", Part<TextMeshProUGUI>(jimmy, "CharacterDescriptionText").text);
            Assert.False(Part<Image>(jimmy, "CharacterAnimation").enabled);

            // Events: one answer of one event, 2 of 30 points.
            Assert.Equal("6%", TextOf("EventCompleteRatioText"));
            // The ratios are cut down, not rounded: 2 of 30 points is 6.67% and shows 6%, and 3 of
            // 17 lines is 17.6% and shows 17%.
            GameObject wall = Entry<ZukanItemInitializer_Event>("E_Home_01");
            Assert.Equal("かべに おえかき", Part<TextMeshProUGUI>(wall, "EventTitleText").text);
            // An event not yet done hides both its place and its title behind question marks.
            GameObject other = Entry<ZukanItemInitializer_Event>("E_Park_01");
            Assert.Equal("？？？", Part<TextMeshProUGUI>(other, "EventFieldNameText").text);
            Assert.Equal("？？？？？？？？", Part<TextMeshProUGUI>(other, "EventTitleText").text);

            // World lines: the first three heard, of 17.
            Assert.Equal("17%", TextOf("SerihuCompleteRatioText"));
            // Only lines heard get entries, named by number and listed in order, so a last number
            // of 3 yields exactly 1, 2 and 3.
            var lines = Engine.AllObjects().Where(g => g.GetComponent<ZukanItemInitializer_Serihu>() != null).ToList();
            Assert.Equal(new[] { "1", "2", "3" }, lines.Select(g => g.name));
            Assert.Equal("No. 3", Part<TextMeshProUGUI>(lines[2], "SerihuTitleText").text);

            // Tabs: the characters first; another tab brings its panel to the front.
            Assert.Contains("text CharacterTabLabel: キャラクター", State());
            Assert.True(Player.Click("EventTabButton"));
            // After a tab click, the character label no longer appears in the reported state, and
            // the chosen panel becomes the last child of its parent, which Unity UI draws in front
            // of its siblings.
            string state = State();
            Assert.Contains("text EventTabLabel: できごと", state);
            Assert.DoesNotContain("text CharacterTabLabel", state);
            Transform eventPanel = Player.Find<RectTransform>("EventPanel");
            Assert.Equal(eventPanel.parent.childCount - 1, eventPanel.GetSiblingIndex());
            Assert.True(Player.Click("SerihuTabButton"));
            Assert.Contains("text SerihuTabLabel: せかいの はなし", State());

            // The footer button again goes back to the field.
            Assert.True(Player.Click("FooterButtonDictionary"));
            Assert.Equal(Windows.Field, Game.SceneSwitcher.GetCurrentWindow());
        }

        [Theory]
        [InlineData(EventDoneStatus.DoneFlags.SelectionA, "zukan_event_lamp_left", true, false)]
        [InlineData(EventDoneStatus.DoneFlags.SelectionB, "zukan_event_lamp_right", false, true)]
        [InlineData(EventDoneStatus.DoneFlags.SelectionA | EventDoneStatus.DoneFlags.SelectionB, "zukan_event_lamp_all", true, true)]
        public void AnEventShowsTheAnswersTakenOnItsLampAndTheirEffects(EventDoneStatus.DoneFlags done, string lamp, bool effectA, bool effectB)
        {
            // Each case marks only the answers in done on this one event, and the lamp sprite name
            // tells whether the left, right or both sides are lit.
            StartReturning(s => s.DoneEvent("E_Home_01", done));
            OpenBook();

            GameObject entry = Entry<ZukanItemInitializer_Event>("E_Home_01");
            EventScriptableObject ev = Game.EventDictionary.AllEvents.Single(e => e.EventID == "E_Home_01");
            Assert.True(Part<Button>(entry, "EventTitleButton").interactable);
            // The answer text shows even when only answer B was taken; only the effect text of an
            // answer not taken is hidden.
            Assert.Equal("じょうずだね と ほめる", Part<TextMeshProUGUI>(entry, "EventSelectionAText").text);
            Assert.Equal(lamp, Part<Image>(entry, "EventLamp").sprite.name);
            // The expected effect text comes from the event asset's own status for that answer, so
            // the test follows changes to the asset's numbers.
            Assert.Equal(effectA ? ev.GetStatusA().GetParamText() : "？？？", Part<TextMeshProUGUI>(entry, "EventSelectionAParamText").text);
            Assert.Equal(effectB ? ev.GetStatusB().GetParamText() : "？？？", Part<TextMeshProUGUI>(entry, "EventSelectionBParamText").text);
        }

        [Fact]
        public void AnUnseenEventCannotBeOpened()
        {
            // An empty setup marks nothing, so every count starts at zero.
            StartReturning(s => { });
            OpenBook();

            GameObject entry = Entry<ZukanItemInitializer_Event>("E_Home_01");
            Assert.False(Part<Button>(entry, "EventTitleButton").interactable);
            Assert.Equal("zukan_event_lamp_empty", Part<Image>(entry, "EventLamp").sprite.name);
            // An unseen event's answer text is empty, unlike its title, which uses question marks.
            Assert.Equal("", Part<TextMeshProUGUI>(entry, "EventSelectionAText").text);
            Assert.Equal("0%", TextOf("EventCompleteRatioText"));
            Assert.Equal("0%", TextOf("SerihuCompleteRatioText"));
            // With no world lines heard, the book creates no line entries at all.
            Assert.DoesNotContain(Engine.AllObjects(), g => g.GetComponent<ZukanItemInitializer_Serihu>() != null);
        }

        [Fact]
        public void UnknownEntriesInEnglishShowQuestionMarks()
        {
            // The second argument sets the locale to English, which switches placeholders to ASCII
            // question marks and the field name to its English text.
            StartReturning(s => s.DoneEvent("E_Park_01", EventDoneStatus.DoneFlags.SelectionB), "en_US.UTF-8");
            OpenBook();

            GameObject jimmy = Entry<ZukanItemInitializer_Character>("c32_Jimmy");
            Assert.Equal("???", Part<TextMeshProUGUI>(jimmy, "CharacterNameText").text);
            GameObject unseen = Entry<ZukanItemInitializer_Event>("E_Home_01");
            Assert.Equal("????????", Part<TextMeshProUGUI>(unseen, "EventTitleText").text);
            GameObject seen = Entry<ZukanItemInitializer_Event>("E_Park_01");
            // Only answer B was taken, so answer A's effect still shows placeholders while the
            // field name is revealed.
            Assert.Equal("???", Part<TextMeshProUGUI>(seen, "EventSelectionAParamText").text);
            Assert.Equal("The Park", Part<TextMeshProUGUI>(seen, "EventFieldNameText").text);
        }
    }
}
