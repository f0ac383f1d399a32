// Engine stand-in: a running coroutine. It resumes on the frame after a plain yield, after its
// WaitForSeconds, when its WWW, AsyncOperation or awaited coroutine is done, and runs a yielded
// IEnumerator as a nested coroutine.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Coroutine : YieldInstruction
    {
        readonly MonoBehaviour owner;
        internal readonly IEnumerator routine;
        internal readonly string methodName;
        readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        object waitingOn;
        int yieldedFrame;
        internal bool done;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            this.owner = owner;
            this.routine = routine;
            this.methodName = methodName;
            stack.Push(routine);
        }

        internal override bool keepWaiting
        {
            get { return !done; }
        }

        internal bool Ready
        {
            get
            {
                YieldInstruction y = waitingOn as YieldInstruction;
                if (y != null) return !y.keepWaiting;
                return Time.frameCount > yieldedFrame;
            }
        }

        internal void Stop()
        {
            done = true;
            owner.coroutines.Remove(this);
        }

        internal void Step()
        {
            while (!done)
            {
                IEnumerator top = stack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    Stop();
                    return;
                }
                if (!more)
                {
                    stack.Pop();
                    if (stack.Count == 0) Stop();
                    continue;
                }
                object current = top.Current;
                if (current is IEnumerator)
                {
                    stack.Push((IEnumerator)current);
                    continue;
                }
                WaitForSeconds wait = current as WaitForSeconds;
                if (wait != null) wait.until = Time.time + wait.seconds;
                waitingOn = current;
                yieldedFrame = Time.frameCount;
                return;
            }
        }
    }
}
