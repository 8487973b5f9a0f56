/*
 * Drives CoroutineWrapper and w.Coroutiner through the simulated engine's coroutine loop, running
 * frames explicitly. The tests check that the wrapper calls its callback exactly once with a
 * yielded result, an empty result or an error message. They also check that Coroutiner starts
 * routines on its own object under MonoSingletonRoot and stops them on Stop or Destroy.
 */
using System;
using System.Collections;
using UnityEngine;
using Xunit;

public class CoroutineTests
{
    class Runner : MonoBehaviour { }

    /// <summary>
    /// Yields each step in turn. A step that is an Exception is thrown instead, so the wrapped
    /// routine fails at that exact point.
    /// </summary>
    static IEnumerator Yields(params object[] steps)
    {
        foreach (object step in steps)
        {
            if (step is Exception e)
                throw e;
            yield return step;
        }
    }

    /// <summary>
    /// Runs the wrapper on a fresh runner for five frames, which is enough for these short
    /// routines. It asserts that the callback fired exactly once, so a missing callback or a
    /// repeated one fails here.
    /// </summary>
    static CoroutineWrapper<int>.CoroutineResult Run(IEnumerator routine)
    {
        Scene.Clear();
        CoroutineWrapper<int>.CoroutineResult got = null;
        int calls = 0;
        new GameObject("runner").AddComponent<Runner>()
            .StartCoroutine(CoroutineWrapper<int>.wrapperCoroutine(routine, r => { got = r; calls++; }));
        EngineHost.RunFrames(5);
        Assert.Equal(1, calls);
        return got;
    }

    [Fact]
    public void WrapperReportsResultEndOrError()
    {
        // A yielded CoroutineResult is passed through as the result. A routine that ends without
        // one gives result 0 and no error. A thrown exception's message ends up in strErrMsg.
        var yielded = Run(Yields(null, new CoroutineWrapper<int>.CoroutineResult { result = 42 }, null));
        Assert.Equal(42, yielded.result);
        var ended = Run(Yields(null, null));
        Assert.Equal(0, ended.result);
        Assert.Null(ended.strErrMsg);
        var failed = Run(Yields(null, new InvalidOperationException("table missing")));
        Assert.Equal("table missing", failed.strErrMsg);
    }

    class SubResult : CoroutineWrapper<int>.CoroutineResult { }

    [Fact]
    public void WrapperPassesOnSubclassedResults()
    {
        // A subclass of CoroutineResult is not taken as the result, so the callback sees the
        // default 0 rather than 5.
        var ended = Run(Yields(new SubResult { result = 5 }));
        Assert.Equal(0, ended.result);
    }

    static IEnumerator Count(int[] counter)
    {
        while (true)
        {
            counter[0]++;
            yield return null;
        }
    }

    [Fact]
    public void CoroutinerStartsStopsAndTearsDown()
    {
        Scene.Clear();
        new GameObject("MonoSingletonRoot");
        var counter = new int[1];
        IEnumerator routine = Count(counter);
        Assert.NotNull(w.Coroutiner.Start(routine));
        EngineHost.RunFrames(3);
        // Expects 4 after three frames: one step runs when Start is called and one more runs in
        // each frame.
        Assert.Equal(4, counter[0]);
        // Coroutiner's host object is expected to sit under the MonoSingletonRoot created above.
        Assert.Equal("MonoSingletonRoot", GameObject.Find("Coroutiner").transform.parent.name);

        w.Coroutiner.Stop(routine);
        EngineHost.RunFrames(3);
        Assert.Equal(4, counter[0]);

        w.Coroutiner.Start(Count(counter));
        w.Coroutiner.Destroy();
        EngineHost.RunFrames(3);
        // The counter was 4. Start adds one step (5), and one further step runs before the
        // destroyed Coroutiner stops the routine (6). Stopping the first routine kept it from
        // adding any more.
        Assert.Equal(6, counter[0]);
        Assert.Null(GameObject.Find("Coroutiner"));
    }
}
