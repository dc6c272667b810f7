/*
 * Wraps a saved int of bit flags for one event and exposes each known bit as a bool property.
 * CompleteValue counts how many of the three known bits are set, giving 0 to 3 points.
 */
using System;

namespace naichilab
{
    /// <summary>
    /// イベントの達成状況。発生済・回答A済・回答B済の3つのフラグを持つ
    /// </summary>
    public class EventDoneStatus
    {
        [Flags]
        public enum DoneFlags
        {
            Event = 0x1,        // イベント発生済
            SelectionA = 0x2,   // 回答A選択済
            SelectionB = 0x4,   // 回答B選択済
        }

        public DoneFlags Flags { get; set; }

        /// <summary>
        /// Any int is accepted as is; bits beyond the three defined flags stay in Flags but are
        /// ignored by the properties and CompleteValue.
        /// </summary>
        public EventDoneStatus(int flags)
        {
            this.Flags = (DoneFlags)flags;
        }

        public bool DoneEvent
        {
            get { return this.HasFlag(DoneFlags.Event); }
            set { this.SetFlag(DoneFlags.Event, value); }
        }

        public bool DoneSelectionA
        {
            get { return this.HasFlag(DoneFlags.SelectionA); }
            set { this.SetFlag(DoneFlags.SelectionA, value); }
        }

        public bool DoneSelectionB
        {
            get { return this.HasFlag(DoneFlags.SelectionB); }
            set { this.SetFlag(DoneFlags.SelectionB, value); }
        }

        /// <summary>
        /// 図鑑の達成度。1イベントにつき3点満点（発生・回答A・回答B 各1点）
        /// </summary>
        public int CompleteValue
        {
            get
            {
                // Example: flags 5 (0x1 | 0x4) means the event happened and answer B was chosen,
                // so the value is 2.
                int value = 0;
                if (this.DoneEvent)
                {
                    value++;
                }
                if (this.DoneSelectionA)
                {
                    value++;
                }
                if (this.DoneSelectionB)
                {
                    value++;
                }
                return value;
            }
        }

        private bool HasFlag(DoneFlags f)
        {
            // Comparing the masked value with f itself means a combined mask counts only when
            // every bit in it is set.
            return (this.Flags & f) == f;
        }

        private void SetFlag(DoneFlags f, bool value)
        {
            if (value)
            {
                this.Flags |= f;
            }
            else
            {
                // Clearing uses the complement so the other flags keep their values.
                this.Flags &= ~f;
            }
        }
    }
}
