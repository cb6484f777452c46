// A stand-in for the Unity engine: coroutines and what they can wait on.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction
    {
        internal virtual bool keepWaiting => false;
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    // resumed after Update: null waits a frame, WaitForSeconds scaled time; a nested IEnumerator runs
    // to its end first, a Coroutine or AsyncOperation is waited for
    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal bool done;
        float resumeAt;
        int resumeFrame;
        YieldInstruction waitFor;

        internal override bool keepWaiting => !done;
        internal bool Ready => Time.time >= resumeAt && Time.frameCount >= resumeFrame && (waitFor == null || !waitFor.keepWaiting);

        internal void Resume()
        {
            resumeAt = 0f;
            resumeFrame = 0;
            waitFor = null;
            while (!done)
            {
                IEnumerator top = stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { World.LogException(e); done = true; return; }
                if (!more)
                {
                    stack.Pop();
                    done = stack.Count == 0;
                    continue;
                }
                switch (top.Current)
                {
                    case IEnumerator nested: stack.Push(nested); continue;
                    case WaitForSeconds w: resumeAt = Time.time + w.seconds; break;
                    case YieldInstruction y: waitFor = y; break;
                    default: resumeFrame = Time.frameCount + 1; break;
                }
                return;
            }
        }
    }
}
