// Stand-in for Unity's UnityEngine.Events (UnityEvent): callback lists with runtime listeners
// (AddListener) and persistent listeners (an Object plus a method name, like the ones wired in the
// inspector; they are serialized fields, so Instantiate copies them and remaps the target).
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    /// <summary>A listener set up like one in the inspector: method looked up by name on target.</summary>
    [Serializable]
    public class PersistentCall
    {
        public Object target;
        public string methodName;
        /// <summary>Fixed argument, converted to the method's parameter type; null passes the event's own argument.</summary>
        public string argument;
    }

    [Serializable]
    public abstract class UnityEventBase
    {
        [SerializeField] private List<PersistentCall> m_PersistentCalls = new List<PersistentCall>();
        // Runtime listeners; [NonSerialized] because Unity's Instantiate does not copy them.
        [NonSerialized] private List<Delegate> m_Calls;

        private List<Delegate> Calls { get { return m_Calls ?? (m_Calls = new List<Delegate>()); } }

        protected void AddCall(Delegate call) { Calls.Add(call); }

        protected void RemoveCall(Delegate call)
        {
            int i = Calls.IndexOf(call);
            if (i >= 0) Calls.RemoveAt(i);
        }

        /// <summary>Removes the runtime listeners; persistent ones stay, as in Unity.</summary>
        public void RemoveAllListeners() { Calls.Clear(); }

        /// <summary>Player helper: wires target.methodName() as the inspector would.</summary>
        public void AddPersistentListener(Object target, string methodName, string argument = null)
        {
            if (m_PersistentCalls == null) m_PersistentCalls = new List<PersistentCall>();
            m_PersistentCalls.Add(new PersistentCall { target = target, methodName = methodName, argument = argument });
        }

        /// <summary>Runs the persistent calls and returns a snapshot of the runtime listeners for the
        /// caller to run next: listeners added during Invoke wait for the next one, as in Unity.</summary>
        protected Delegate[] InvokePersistentCalls(object[] args)
        {
            if (m_PersistentCalls != null)
            {
                foreach (var pc in m_PersistentCalls.ToArray())
                    InvokePersistent(pc, args);
            }
            return Calls.ToArray();
        }

        private static void InvokePersistent(PersistentCall pc, object[] args)
        {
            if (pc.target == null || string.IsNullOrEmpty(pc.methodName)) return; // destroyed or unset: skipped
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
            foreach (var m in pc.target.GetType().GetMethods(flags))
            {
                if (m.Name != pc.methodName) continue;
                var ps = m.GetParameters();
                object[] callArgs;
                if (pc.argument != null)
                {
                    if (ps.Length != 1) continue;
                    var t = ps[0].ParameterType;
                    callArgs = new[] { t.IsEnum ? Enum.Parse(t, pc.argument) : Convert.ChangeType(pc.argument, t, System.Globalization.CultureInfo.InvariantCulture) };
                }
                else if (ps.Length == 1 && args.Length == 1 && (args[0] == null || ps[0].ParameterType.IsInstanceOfType(args[0]))) callArgs = args;
                else if (ps.Length == 0) callArgs = new object[0];
                else continue;
                try { m.Invoke(pc.target, callArgs); }
                catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
                return;
            }
            Debug.LogWarning("UnityEvent: no method " + pc.methodName + " on " + pc.target.GetType().Name);
        }
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) { AddCall(call); }
        public void RemoveListener(UnityAction call) { RemoveCall(call); }
        public void Invoke()
        {
            foreach (var call in InvokePersistentCalls(new object[0])) ((UnityAction)call)();
        }
    }

    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) { AddCall(call); }
        public void RemoveListener(UnityAction<T0> call) { RemoveCall(call); }
        public void Invoke(T0 arg0)
        {
            foreach (var call in InvokePersistentCalls(new object[] { arg0 })) ((UnityAction<T0>)call)(arg0);
        }
    }
}
