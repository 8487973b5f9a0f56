// Stand-in for Unity coroutines and yield instructions: a coroutine resumes after null (next frame),
// WaitForSeconds (game time), WaitForEndOfFrame, a nested IEnumerator, another Coroutine, or a
// CustomYieldInstruction such as WWW; it stops with its object.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction { }

    public class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current { get { return null; } }
        public bool MoveNext() { return keepWaiting; }
        public void Reset() { }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        internal readonly IEnumerator root;
        readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        object waitFor;
        float resumeAt;
        internal int lastStep = -1;
        internal bool done;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            root = routine;
            stack.Push(routine);
        }

        internal void Finish()
        {
            done = true;
            stack.Clear();
        }

        internal bool Ready(bool endOfFrame)
        {
            switch (waitFor)
            {
                case WaitForEndOfFrame _:
                    return endOfFrame;
                case WaitForSeconds w:
                    return !endOfFrame && Time.time >= resumeAt - 1e-4f;
                case Coroutine c:
                    return !endOfFrame && c.done;
                // A yielded WWW blocks the frame until its fetch ends or 15 seconds pass, and the
                // coroutine resumes in that same frame either way. Unity never blocks and resumes
                // only once the download has finished.
                case WWW www:
                    www.Wait();
                    return !endOfFrame;
                case CustomYieldInstruction y:
                    return !endOfFrame && !y.keepWaiting;
                default:
                    return !endOfFrame;
            }
        }

        internal void Step()
        {
            lastStep = Time.frameCount;
            while (!done)
            {
                IEnumerator top = stack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (System.Exception e)
                {
                    Debug.LogException(e);
                    Finish();
                    return;
                }
                if (done)
                    return;
                if (!more)
                {
                    stack.Pop();
                    if (stack.Count == 0)
                        Finish();
                    continue;
                }
                waitFor = top.Current;
                if (waitFor is IEnumerator nested && !(waitFor is CustomYieldInstruction))
                {
                    stack.Push(nested);
                    continue;
                }
                if (waitFor is WaitForSeconds w)
                    resumeAt = Time.time + w.seconds;
                return;
            }
        }
    }
}
