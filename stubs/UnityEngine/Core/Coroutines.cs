// Stand-in for UnityEngine coroutines and yield instructions (headless engine for running the game under .NET).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public sealed class WaitForFixedUpdate : YieldInstruction { }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }

        /// <summary>
        /// Progress jumps from 0 to 1 here, while Unity reports values in between as the operation
        /// runs and also offers allowSceneActivation and a completed event, which this stub lacks.
        /// </summary>
        public float progress => isDone ? 1f : 0f;
    }

    // Waits while keepWaiting is true, checked once a frame after Update.
    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }

        public object Current => null;

        public bool MoveNext() => keepWaiting;

        public void Reset() { }
    }

    public class WaitForSecondsRealtime : CustomYieldInstruction
    {
        double until = -1;

        public float waitTime { get; set; }

        public WaitForSecondsRealtime(float time) => waitTime = time;

        public override bool keepWaiting
        {
            get
            {
                if (until < 0) until = Time.unscaledNow + waitTime;
                return Time.unscaledNow + EngineHost.Epsilon < until;
            }
        }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal enum Wait { Frame, Seconds, Fixed, EndOfFrame, Async, Child }

        internal readonly MonoBehaviour owner;
        internal readonly IEnumerator root;
        internal readonly string method;
        readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal bool done;
        Wait wait;
        int frame;
        double until;
        object target;
        Coroutine waiter;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine, string method)
        {
            this.owner = owner;
            root = routine;
            this.method = method;
            stack.Push(routine);
        }

        // Runs to the next yield. A yielded IEnumerator runs nested; a yielded Coroutine is waited for.
        internal void Resume()
        {
            while (!done)
            {
                if (stack.Count == 0)
                {
                    Stop();
                    if (waiter != null && !waiter.done && waiter.target == this) waiter.Resume();
                    return;
                }
                IEnumerator top = stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    Stop();
                    return;
                }
                if (done) return;
                if (!more) { stack.Pop(); continue; }
                object y = top.Current;
                frame = Time.frameCount;
                target = y;
                switch (y)
                {
                    case IEnumerator inner: stack.Push(inner); continue;
                    case WaitForSeconds w: wait = Wait.Seconds; until = Time.Now + w.seconds; return;
                    case WaitForFixedUpdate _: wait = Wait.Fixed; return;
                    case WaitForEndOfFrame _: wait = Wait.EndOfFrame; return;
                    case AsyncOperation _: wait = Wait.Async; return;
                    case Coroutine c:
                        if (c.done) continue;
                        wait = Wait.Child;
                        c.waiter = this;
                        return;
                    default: wait = Wait.Frame; return;
                }
            }
        }

        internal void Stop()
        {
            done = true;
            owner.routines.Remove(this);
        }

        // Resumes the coroutines a pass of the frame is due to resume.
        internal static void Pass(Wait pass)
        {
            List<Coroutine> all = EngineHost.coroutines;
            int n = all.Count, now = Time.frameCount;
            for (int i = 0; i < n; i++)
            {
                Coroutine c = all[i];
                if (c.done) continue;
                if (c.owner.destroyed) { c.Stop(); continue; }
                bool ready = pass != Wait.Frame ? c.wait == pass
                    : c.wait == Wait.Frame ? c.frame < now
                    : c.wait == Wait.Seconds ? c.frame < now && Time.Now + EngineHost.Epsilon >= c.until
                    : c.wait == Wait.Async && ((AsyncOperation)c.target).isDone;
                if (ready) c.Resume();
            }
        }
    }
}
