// Stand-in for the Unity engine: MonoBehaviour (coroutines, Invoke), Coroutine and the yield instructions
// (WaitForSeconds, WaitForEndOfFrame), AsyncOperation. Life-cycle messages
// (Awake, OnEnable, Start, Update, ...) are found by reflection and called by Engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started, onEnableCalled, pending;

        public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine, null);
        public Coroutine StartCoroutine(string methodName) => StartCoroutine(methodName, null);
        public Coroutine StartCoroutine(string methodName, object value)
        {
            var routine = Engine.InvokeMethod(this, methodName, value) as IEnumerator;
            if (routine == null) { Debug.LogError($"Coroutine '{methodName}' couldn't be started!"); return null; }
            return Engine.StartCoroutine(this, routine, methodName);
        }
        public void StopCoroutine(IEnumerator routine) => Engine.StopCoroutines(this, c => c.root == routine);
        public void StopCoroutine(Coroutine routine) => Engine.StopCoroutines(this, c => c == routine);
        public void StopCoroutine(string methodName) => Engine.StopCoroutines(this, c => c.methodName == methodName);
        public void StopAllCoroutines() => Engine.StopCoroutines(this, c => true);

        public void Invoke(string methodName, float time) => Engine.AddInvoke(this, methodName, time, -1f);
        public void InvokeRepeating(string methodName, float time, float repeatRate) => Engine.AddInvoke(this, methodName, time, repeatRate);
        public void CancelInvoke() => Engine.CancelInvoke(this, null);
        public void CancelInvoke(string methodName) => Engine.CancelInvoke(this, methodName);
        public bool IsInvoking() => Engine.IsInvoking(this, null);
        public bool IsInvoking(string methodName) => Engine.IsInvoking(this, methodName);
    }

    public class YieldInstruction { }

    /// <summary>A running coroutine: a stack of iterators (nested IEnumerators run inside it) and what it waits for.</summary>
    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator root;
        internal string methodName;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal bool done;
        // What the coroutine waits for before its next step.
        internal int minFrame;              // resume no earlier than this frame
        internal double resumeTime;         // game time (WaitForSeconds)
        internal bool endOfFrame;           // WaitForEndOfFrame
        internal Coroutine waitFor;         // yield return StartCoroutine(...): resume when it ends
        internal Func<bool> condition;      // resume when true (AsyncOperation)
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    /// <summary>Scene loads and unloads in the stand-in finish at once; the operation is done when returned.</summary>
    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; } = true;
    }
}
