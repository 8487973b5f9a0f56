/*
 * Steps an inner enumerator by hand so that its end, a yielded result object or a thrown exception
 * each ends the run and calls the finish callback, when one is given, with a result. Every other
 * yielded value is passed up to the outer coroutine runner unchanged.
 */
using System.Collections;
using System;
using UnityEngine;

/// <summary>
/// IEnumerator 包装器
/// </summary>
public class CoroutineWrapper<T>
{
    public class CoroutineResult
    {
        public T result;
        public string strErrMsg;
    }

    public delegate void CoroutineFinProc(CoroutineResult ret);

    public static IEnumerator wrapperCoroutine(IEnumerator co, CoroutineFinProc finishDelegate)
    {
        object nextStep = null;
        do
        {
            try
            {
                bool bHasNext = co.MoveNext();
                if (!bHasNext)
                {
                    // 协同结束
                    if (finishDelegate != null)
                    {
                        // A natural end reports an empty result: default value and null error
                        // text.
                        CoroutineResult newResult = new CoroutineResult();
                        finishDelegate(newResult);
                    }
                    break;
                }
                nextStep = co.Current;
                // An exact type match is required, so a subclass of the result type is passed up
                // as an ordinary step.
                if (nextStep != null && nextStep.GetType() == typeof(CoroutineResult))
                {
                    CoroutineResult ret = (CoroutineResult)nextStep;

                    // 结果处理
                    if (finishDelegate != null)
                    {
                        finishDelegate(ret);
                    }
                    break;
                }
            }
            catch (Exception e)
            {
                if (finishDelegate != null)
                {
                    CoroutineResult newResult = new CoroutineResult();
                    // Errors surface only through this text; the result field stays at its
                    // default.
                    newResult.strErrMsg = e.Message;
                    Debug.LogError("Coroutine Exceprion:" + e);
                    finishDelegate(newResult);
                }
                break;
            }

            // C# forbids yield inside a try that has a catch, so each step is yielded here
            // instead.
            yield return nextStep;
        }
        while (true);
    }
}
