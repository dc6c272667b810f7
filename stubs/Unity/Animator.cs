// Stand-in for the Unity engine: Animator and RuntimeAnimatorController. No animation is played; the animator
// keeps the triggers set, and a controller may carry timed animation events that are
// sent by SendMessage at their time after the trigger that starts them (dropped if the animator is deactivated).
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class RuntimeAnimatorController : Object
    {
        internal readonly List<(string trigger, float time, string function)> events = new List<(string, float, string)>();

        /// <summary>Stand-in extra: after SetTrigger(trigger), the animator sends functionName to its object when
        /// time seconds of game time have passed.</summary>
        public void AddEvent(string trigger, float time, string functionName) => events.Add((trigger, time, functionName));
    }

    public class Animator : Behaviour
    {
        RuntimeAnimatorController controller;
        readonly List<(double due, string function)> pending = new List<(double, string)>();

        /// <summary>Stand-in extra: every trigger set, oldest first (ResetTrigger does not remove them).</summary>
        public readonly List<string> Triggers = new List<string>();
        public RuntimeAnimatorController runtimeAnimatorController
        {
            get => controller;
            set { controller = value; pending.Clear(); }
        }

        public void SetTrigger(string name)
        {
            Triggers.Add(name);
            if (controller == null) return;
            foreach (var e in controller.events.Where(e => e.trigger == name))
                pending.Add((Time.timeD + e.time, e.function));
        }
        /// <summary>No state machine runs here, so there is no pending trigger to clear.</summary>
        public void ResetTrigger(string name) { }

        /// <summary>Sends the animation events that are due (called each frame by Engine while the animator is active).</summary>
        internal void Tick()
        {
            if (destroyed || gameObject.isAsset || pending.Count == 0) return;
            if (!isActiveAndEnabled) { pending.Clear(); return; }   // a deactivated animator drops its running animation
            foreach (var p in pending.ToArray())
            {
                if (p.due > Time.timeD) continue;
                pending.Remove(p);
                if (!destroyed) gameObject.SendMessage(p.function);
            }
        }
    }
}
