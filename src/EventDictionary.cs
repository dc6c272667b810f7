/*
 * Holds every event asset set in the inspector and hands out a random one per field. Each field
 * gets its own EventRandomSelector, built on the first GetRandomEvent call for that field and
 * reused afterwards.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace naichilab
{
    /// <summary>
    /// イベント用のDictionary。
    /// すべてのイベントを持ち、フィールドごとにEventRandomSelectorでランダムに選出する。
    /// </summary>
    public class EventDictionary : MonoBehaviour
    {
        [SerializeField]
        private List<EventScriptableObject> Events = new List<EventScriptableObject>();

        // フィールドごとの抽選器。最初に使う時に作る
        private Dictionary<Fields, EventRandomSelector> selectors = new Dictionary<Fields, EventRandomSelector>();

        public IEnumerable<EventScriptableObject> AllEvents
        {
            get
            {
                return this.Events;
            }
        }

        /// <summary>
        /// 指定フィールドのイベントをランダムに取得する。前回と同じイベントはなるべく避ける。
        /// 有効なイベントが無ければnull
        /// </summary>
        public EventScriptableObject GetRandomEvent(Fields field)
        {
            EventRandomSelector selector;
            if (!this.selectors.TryGetValue(field, out selector))
            {
                // Null entries and other fields' events are filtered out. ToList copies the
                // result, so later edits to Events do not reach a selector already cached.
                var fieldEvents = this.Events.Where(ev => ev != null && ev.Field == field).ToList();
                selector = new EventRandomSelector(fieldEvents);
                this.selectors.Add(field, selector);
            }

            return selector.Next();
        }
    }
}
