/*
 * Runs one interactive event from start to finish. EventStart stores the event, pauses the systems
 * that compete with it (event and orb generation, the finger, the ads and serihu images, the
 * evolution button) and writes the event message. It registers EventMessageShownCallback, which
 * shows the Event button panel once the message finishes. A selection click goes through
 * OnSelected: it applies the chosen status deltas, records the choice, writes result lines and
 * registers EndEvent. EndEvent restores everything EventStart paused, grants bonus orbs and clears
 * the processing flag. EventStart must run before either selection handler, because both read
 * currentEvent.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

namespace naichilab
{
    public class EventProcessor : MonoBehaviour, IEventProcessor
    {
        /// <summary>
        /// Set by EventStart and read by OnSelected and EndEvent; it is not cleared when an event
        /// ends, so it keeps pointing at the last event.
        /// </summary>
        private EventScriptableObject currentEvent = null;
        /// <summary>
        /// True from EventStart until EndEvent finishes, which spans the message, the choice and
        /// the result text.
        /// </summary>
        private bool eventProcessing = false;
        
        public bool IsEventProcessing()
        {
            return this.eventProcessing;
        }
        
        /// <summary>
        /// Handler for the A selection button; passes true so OnSelected applies status A and
        /// answer A.
        /// </summary>
        public void OnSelectionAClicked()
        {
            Debug.Log("OnSelectionAClicked");
            this.OnSelected(true);
        }

        /// <summary>
        /// Handler for the B selection button; passes false so OnSelected applies status B and
        /// answer B.
        /// </summary>
        public void OnSelectionBClicked()
        {
            Debug.Log("OnSelectionBClicked");
            this.OnSelected(false);
        }

        public void EventStart(EventScriptableObject ev)
        {
            SingletonMonoBehaviour<GameManager>.Instance.CharacterManager.HideEffect();
            this.eventProcessing = true;
            this.currentEvent = ev;
            // Japanese text is chosen when LanguageDetecter reports Japanese, otherwise the EN
            // field; the same split is used for the message and the answers.
            string title = LanguageDetecter.IsJapanese ? ev.Title : ev.TitleEN;
            MyLogger.Log("[" + ev.EventID + "] EventStart!! " + title);
            var charaId = SingletonMonoBehaviour<GameManager>.Instance.SaveData.CharacterId();
            // The orb count for the current character's evolution is read only to pass it to
            // SetEvoButtonState below, which turns the button inactive and not interactable for
            // the event.
            int orbNumberForEvolution = CharacterUtil.GetOrbNumberForEvolution(charaId);

            SingletonMonoBehaviour<BgmManager>.Instance.PlayImmediately("Event", true);
            SingletonMonoBehaviour<GameManager>.Instance.StageCameraScript.Zoom(ev.ZoomCenter, ev.ZoomRatio);
            SingletonMonoBehaviour<GameManager>.Instance.MessageWindowManager.Write(
                LanguageDetecter.IsJapanese ? ev.Message : ev.MessageEN);
            SingletonMonoBehaviour<GameManager>.Instance.FrontUIManager.SetEventSelections(ev);
            SingletonMonoBehaviour<GameManager>.Instance.FrontUIManager.ChangeButtonPanel(BottomButtonsController.PanelType.None);
            SingletonMonoBehaviour<GameManager>.Instance.EventGenerateManager.HideEventBalloon();
            SingletonMonoBehaviour<GameManager>.Instance.EventGenerateTimer.EnableGenerating(false);
            SingletonMonoBehaviour<GameManager>.Instance.CharacterManager.FixPosition(ev.CharacterPosition);
            SingletonMonoBehaviour<GameManager>.Instance.FrontUIManager.SetEvoButtonState(false, false, orbNumberForEvolution);
            SingletonMonoBehaviour<GameManager>.Instance.OrbGenerator.SetOrbVisible(false);
            SingletonMonoBehaviour<GameManager>.Instance.OrbGenerateTimer.EnableGenerating(false);
            SingletonMonoBehaviour<Finger>.Instance.SetEnable(false);
            SingletonMonoBehaviour<GameManager>.Instance.FrontUIManager.SetHelpButtonVisible(false);
            SingletonMonoBehaviour<GameManager>.Instance.VideoAdsManager.ImageVisible(false);
            SingletonMonoBehaviour<GameManager>.Instance.WorldSerihuButtonManager.ImageVisible(false);

            // Logs an error when the message window still holds a completed callback at this
            // point; the event's own callback is registered at the end of this method either way.
            if (SingletonMonoBehaviour<GameManager>.Instance.MessageWindowManager.HasCompletedCallback)
            {
                MyLogger.LogError("Why!?!?!?!?");
            }

            // Starting any event also marks the first play as done in the save data, once.
            if (!SingletonMonoBehaviour<GameManager>.Instance.SaveData.FirstPlayDone())
            {
                SingletonMonoBehaviour<GameManager>.Instance.SaveData.FirstPlayDone(true);
            }

            // When the event message finishes, EventMessageShownCallback switches the bottom panel
            // to the Event selections and clears this callback so it fires only once.
            SingletonMonoBehaviour<GameManager>.Instance.MessageWindowManager.SetCompletedCallback(EventMessageShownCallback);
        }

        private void EventMessageShownCallback()
        {
            SingletonMonoBehaviour<GameManager>.Instance.FrontUIManager.ChangeButtonPanel(BottomButtonsController.PanelType.Event);
            SingletonMonoBehaviour<GameManager>.Instance.MessageWindowManager.ClearCallback();
        }

        private void OnSelected(bool selectA)
        {
            // The event BGM is cut immediately and the answer sound plays before the result text
            // appears.
            SingletonMonoBehaviour<BgmManager>.Instance.StopImmediately();
            SingletonMonoBehaviour<SeManager>.Instance.Play("EventAnswerSelected");

            var selectedStatus = selectA ? this.currentEvent.GetStatusA() : this.currentEvent.GetStatusB();
            // Applies the chosen deltas to the character; the returned status is what the per-stat
            // messages below compare against the requested deltas.
            CharacterStatus changedStatus = SingletonMonoBehaviour<GameManager>.Instance.CharacterManager.ChangeParameter(selectedStatus);

            List<string> messages = new List<string>();
            if (LanguageDetecter.IsJapanese)
            {
                messages.Add(selectA ? this.currentEvent.AnswerA : this.currentEvent.AnswerB);
            }
            else
            {
                messages.Add(selectA ? this.currentEvent.AnswerA_EN : this.currentEvent.AnswerB_EN);
            }

            // The save data records which of the two answers was taken for this EventID.
            if (selectA)
            {
                SingletonMonoBehaviour<GameManager>.Instance.SaveData.DoneEvent(this.currentEvent.EventID, EventDoneStatus.DoneFlags.SelectionA);
            }
            else
            {
                SingletonMonoBehaviour<GameManager>.Instance.SaveData.DoneEvent(this.currentEvent.EventID, EventDoneStatus.DoneFlags.SelectionB);
            }

            // Walks every CharacterStatusType value; the int loop variable relies on the enum
            // values being castable to int.
            foreach (int i in System.Enum.GetValues(typeof(CharacterStatusType)))
            {
                var type = (CharacterStatusType)i;
                var statusName = CharacterUtil.GetStatusName(type);
                var selected = selectedStatus.GetValue(type);
                var changed = changedStatus.GetValue(type);

                // Chooses one message per stat from the requested delta (selected) and the
                // returned value (changed). For example, selected +3 with changed 2 gives "up 2";
                // selected -3 with changed 0 gives "can't go any lower"; selected 0 with changed 1
                // gives the "For some reason" line; selected 0 with changed 0 adds nothing.
                bool changedExist = (selected != 0);
                bool selectedPositive = (selected > 0);
                bool isChanged = (changed != 0);

                if (!changedExist)
                {
                    if (isChanged)
                    {
                        if (LanguageDetecter.IsJapanese)
                        {
                            messages.Add(string.Format("なぜか {0} が {1} へんかした", statusName, changed));
                        }
                        else
                        {
                            messages.Add(string.Format("For some reason {0} changed {1}.", statusName, changed));
                        }
                    }
                }
                else
                {
                    if (selectedPositive)
                    {
                        if (isChanged)
                        {
                            if (LanguageDetecter.IsJapanese)
                            {
                                messages.Add(string.Format("{0} が {1} あがった", statusName, changed));
                            }
                            else
                            {
                                messages.Add(string.Format("{0} up {1}.", statusName, changed));
                            }
                        }
                        else
                        {
                            if (LanguageDetecter.IsJapanese)
                            {
                                messages.Add(string.Format("{0} は これいじょう あがらない", statusName));
                            }
                            else
                            {
                                messages.Add(string.Format("{0} can't go any higher than this.", statusName));
                            }
                        }
                    }
                    else
                    {
                        if (isChanged)
                        {
                            if (LanguageDetecter.IsJapanese)
                            {
                                // changed is negative on this branch, so it is negated to print a
                                // positive amount: -2 is shown as "down 2".
                                messages.Add(string.Format("{0} が {1} さがった", statusName, changed * -1));
                            }
                            else
                            {
                                messages.Add(string.Format("{0} down {1}.", statusName, changed * -1));
                            }
                        }
                        else
                        {
                            if (LanguageDetecter.IsJapanese)
                            {
                                messages.Add(string.Format("{0} は これいじょう さがらない", statusName));
                            }
                            else
                            {
                                messages.Add(string.Format("{0} can't go any lower than this.", statusName));
                            }
                        }
                    }
                }
            }

            // EndEvent is registered before the result lines are written, so it runs once the
            // player has read all of them.
            SingletonMonoBehaviour<GameManager>.Instance.MessageWindowManager.SetCompletedCallback(EndEvent);
            SingletonMonoBehaviour<GameManager>.Instance.MessageWindowManager.Write(messages);

            // Hides the selection buttons so a second click cannot apply another choice while the
            // results are shown.
            SingletonMonoBehaviour<GameManager>.Instance.FrontUIManager.ChangeButtonPanel(BottomButtonsController.PanelType.None);
        }

        private void EndEvent()
        {
            // Resumes the BGM named after the last selected field, replacing the event music
            // stopped in OnSelected.
            SingletonMonoBehaviour<BgmManager>.Instance.Play(SingletonMonoBehaviour<GameManager>.Instance.SaveData.LastSelectedField().ToString(), true);
            SingletonMonoBehaviour<GameManager>.Instance.MessageWindowManager.ClearCallback();
            SingletonMonoBehaviour<GameManager>.Instance.StageCameraScript.ResetZoom();
            SingletonMonoBehaviour<GameManager>.Instance.FrontUIManager.ChangeButtonPanel(BottomButtonsController.PanelType.Menu);
            // The next event is held back once by the configured interval before generation is
            // turned back on.
            SingletonMonoBehaviour<GameManager>.Instance.EventGenerateTimer.SetDelayOnce(SingletonMonoBehaviour<GameManager>.Instance.Setting.GetEventRaiseIntervalSeconds());
            SingletonMonoBehaviour<GameManager>.Instance.EventGenerateTimer.EnableGenerating(true);
            SingletonMonoBehaviour<GameManager>.Instance.CharacterManager.ResetPosition();
            // The processing flag is cleared partway through the restore. Later steps, such as
            // analytics and bonus orbs, still read currentEvent.
            this.eventProcessing = false;
            SingletonMonoBehaviour<GameManager>.Instance.SceneSwitcher.UpdateEvoInfo();
            SingletonMonoBehaviour<GameManager>.Instance.OrbGenerator.SetOrbVisible(true);
            // Orb generation resumes only if the save data allows it, unlike event generation,
            // which is always re-enabled.
            SingletonMonoBehaviour<GameManager>.Instance.OrbGenerateTimer.EnableGenerating(SingletonMonoBehaviour<GameManager>.Instance.SaveData.OrbGenerate());
            SingletonMonoBehaviour<Finger>.Instance.SetEnable(true);
            // The play count is incremented before the analytics call, so event_count includes
            // this event; event_id is sent in lower case.
            SingletonMonoBehaviour<GameManager>.Instance.SaveData.EventPlayCount++;
            UnityEngine.Analytics.Analytics.CustomEvent("EventFinished", new Dictionary<string, object>
            {
                { "event_id", currentEvent.EventID.ToLower() },
                { "event_count", SingletonMonoBehaviour<GameManager>.Instance.SaveData.EventPlayCount },
            });
            SingletonMonoBehaviour<GameManager>.Instance.FrontUIManager.SetHelpButtonVisible(true);

            // Spawns the configured number of bonus orbs at the event's Position; a value of zero
            // or less spawns none.
            int bonusOrb = SingletonMonoBehaviour<GameManager>.Instance.Setting.GetOrbBonus_Event();
            MyLogger.Log("EventBonusOrb " + bonusOrb);
            for (int i = 0; i < bonusOrb; i++)
            {
                SingletonMonoBehaviour<GameManager>.Instance.OrbGenerator.GenerateEventOrb(this.currentEvent.Position);
            }

            // Both counters advance once per finished event before their images are shown again.
            SingletonMonoBehaviour<GameManager>.Instance.VideoAdsManager.EventCountDown();
            SingletonMonoBehaviour<GameManager>.Instance.WorldSerihuButtonManager.EventCountDown();
            SingletonMonoBehaviour<GameManager>.Instance.VideoAdsManager.ImageVisible(true);
            SingletonMonoBehaviour<GameManager>.Instance.WorldSerihuButtonManager.ImageVisible(true);
        }
    }
}
