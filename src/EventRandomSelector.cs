/*
 * Draws events from a shuffled bag in which each enabled event appears Stock times. The queue
 * starts empty and is filled and shuffled only when Next finds it empty, so the constructor does
 * no more than warn when nothing is enabled. Next also tries to avoid handing out the same event
 * twice in a row.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace naichilab
{
    public class EventRandomSelector
    {
        private List<EventScriptableObject> Events;
        private Queue<EventScriptableObject> EventQueue;
        private EventScriptableObject LastEvent;

        public EventRandomSelector(List<EventScriptableObject> events)
        {
            this.Events = events;
            this.EventQueue = new Queue<EventScriptableObject>();
            // This only logs the warning; the selector is still created, and Next will return null
            // while no enabled event has a positive Stock.
            if (events == null || !events.Any(ev => ev.Enabled))
            {
                MyLogger.LogWarning("有効なイベントが一つもありません");
                return;
            }
        }

        private void InitEventQueue()
        {
            var wkList = new List<EventScriptableObject>();
            foreach (var ev in Events ?? Enumerable.Empty<EventScriptableObject>())
            {
                if (!ev.Enabled)
                {
                    continue;
                }

                // Stock sets how many copies enter one round of the bag; zero or a negative Stock
                // adds none.
                for (int i = 0; i < ev.Stock; i++)
                {
                    wkList.Add(ev);
                }
            }

            this.EventQueue.Clear();
            // Sorting by a fresh Guid per item gives a random order for the round.
            foreach (var ev in wkList.OrderBy(i => System.Guid.NewGuid()))
            {
                this.EventQueue.Enqueue(ev);
            }
        }

        public EventScriptableObject Next()
        {
            return this.Next(true);
        }

        public EventScriptableObject Next(bool ignoreLastSelected)
        {
            // A second empty check after refilling means the refill produced nothing, so null is
            // returned.
            if (this.EventQueue.Count == 0)
            {
                this.InitEventQueue();
            }
            if (this.EventQueue.Count == 0)
            {
                return null;
            }

            var ev = this.EventQueue.Dequeue();

            if (this.LastEvent != null && ignoreLastSelected)
            {
                // 前回と同じイベントなら選択しなおし
                int searchRetry = 3;
                // Up to three times, a repeat of the last event is moved to the back of the queue
                // and the next one is taken. If the queue holds only copies of that event, all
                // three tries fail and the warning below is logged.
                while (searchRetry > 0 && this.LastEvent == ev)
                {
                    searchRetry--;
                    this.EventQueue.Enqueue(ev);
                    ev = this.EventQueue.Dequeue();
                }
            }
            if (ignoreLastSelected && this.LastEvent == ev)
            {
                MyLogger.LogWarning("前回と同じイベントが選択されました。");
            }

            this.LastEvent = ev;
            return ev;
        }
    }
}
