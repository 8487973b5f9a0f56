// Stand-in for DOTween (outside code, doing the real work): tweens and sequences move their values
// over the Unity stand-in's frames, with eases, delays, loops and callbacks; final values are exact.
using System;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening.Core;
using UnityEngine;

namespace DG.Tweening.Core
{
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T pNewValue);
}

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum Ease { Unset, Linear, OutQuad, OutQuart, OutCirc, OutBack, InBack, InOutQuint }

    public enum LoopType { Restart, Yoyo }

    public enum RotateMode { Fast, FastBeyond360 }

    public abstract class Tween
    {
        internal object id;
        internal object target;
        internal float duration, delay, elapsed;
        internal int loops = 1;
        internal LoopType loopType;
        internal Ease ease = Ease.OutQuad;
        internal TweenCallback onComplete, onStart, onKill;
        internal bool started, killed, inSequence;
        public float timeScale = 1f;

        internal float FullDuration { get { return loops < 0 ? float.PositiveInfinity : duration * loops; } }

        internal virtual void Startup() { }

        /// <summary>Sets the values for a position inside one loop, 0..1 of the duration.</summary>
        internal abstract void Render(float loopPosition);

        /// <summary>Moves to time t past the delay; returns true once the tween is complete.</summary>
        internal bool Goto(float t)
        {
            if (!started)
            {
                started = true;
                Startup();
                onStart?.Invoke();
            }
            bool complete = t >= FullDuration;
            if (complete)
                t = FullDuration;
            int loop = duration > 0 ? (int)(t / duration) : 0;
            float local = duration > 0 ? t - loop * duration : 1f;
            if (complete && loop > 0 && duration > 0)
            {
                loop--;
                local = duration;
            }
            float position = duration > 0 ? local / duration : 1f;
            if (loopType == LoopType.Yoyo && loop % 2 == 1)
                position = 1f - position;
            Render(position);
            return complete;
        }

        internal void Advance(float dt)
        {
            if (killed)
                return;
            elapsed += dt * timeScale;
            if (elapsed < delay)
                return;
            if (Goto(elapsed - delay))
            {
                onComplete?.Invoke();
                KillTween(false);
            }
        }

        internal void KillTween(bool complete)
        {
            if (killed)
                return;
            if (complete)
            {
                Goto(FullDuration < float.PositiveInfinity ? FullDuration : 0);
                onComplete?.Invoke();
            }
            killed = true;
            onKill?.Invoke();
            DOTween.active.Remove(this);
        }

        internal sealed class Completion : CustomYieldInstruction
        {
            readonly Tween tween;
            internal Completion(Tween tween) { this.tween = tween; }
            public override bool keepWaiting { get { return !tween.killed; } }
        }

        internal static float Evaluate(Ease ease, float t)
        {
            const float c1 = 1.70158f, c3 = c1 + 1f;
            switch (ease)
            {
                case Ease.Linear: return t;
                case Ease.OutQuart: return 1f - (float)Math.Pow(1 - t, 4);
                case Ease.OutCirc: return (float)Math.Sqrt(1 - (t - 1) * (t - 1));
                case Ease.OutBack: return 1f + c3 * (float)Math.Pow(t - 1, 3) + c1 * (t - 1) * (t - 1);
                case Ease.InBack: return c3 * t * t * t - c1 * t * t;
                case Ease.InOutQuint: return t < 0.5f ? 16 * (float)Math.Pow(t, 5) : 1f - (float)Math.Pow(-2 * t + 2, 5) / 2;
                default: return 1f - (1 - t) * (1 - t);
            }
        }
    }

    public class Tweener : Tween
    {
        readonly Action startup;
        readonly Action<float> apply;

        internal Tweener(float duration, Action startup, Action<float> apply)
        {
            this.duration = duration;
            this.startup = startup;
            this.apply = apply;
        }

        internal override void Startup() { startup(); }

        internal override void Render(float loopPosition)
        {
            apply(loopPosition >= 1f ? 1f : loopPosition <= 0f ? 0f : Evaluate(ease, loopPosition));
        }
    }

    public sealed class Sequence : Tween
    {
        readonly List<(float at, Tween tween)> items = new List<(float, Tween)>();
        readonly List<(float at, TweenCallback callback)> callbacks = new List<(float, TweenCallback)>();
        float lastStart, position = -1f;

        internal Sequence() { ease = Ease.Linear; }

        internal void Add(float at, Tween t)
        {
            DOTween.active.Remove(t);
            t.inSequence = true;
            items.Add((at, t));
            lastStart = at;
            duration = Math.Max(duration, at + t.delay + t.FullDuration);
        }

        internal void AddCallback(float at, TweenCallback callback)
        {
            callbacks.Add((at, callback));
            duration = Math.Max(duration, at);
        }

        internal float LastStart { get { return lastStart; } }

        /// <summary>
        /// A Sequence's ease never reaches this method. loopPosition maps straight to time, so
        /// SetEase on a Sequence has no effect in this stub, whereas DOTween eases the whole
        /// timeline of a sequence.
        /// </summary>
        internal override void Render(float loopPosition)
        {
            float before = position;
            position = loopPosition * duration;
            foreach (var (at, t) in items)
            {
                // A nested tween is marked killed once it completes, and a callback fires only
                // while the position moves forward. So a looping sequence replays neither its
                // tweens nor its callbacks in later passes, whereas DOTween restarts both on every
                // loop.
                if (t.killed)
                    continue;
                float local = position - at - t.delay;
                if (local >= 0 && t.Goto(local))
                {
                    t.onComplete?.Invoke();
                    t.killed = true;
                }
            }
            foreach (var (at, callback) in callbacks)
                if (at > before && at <= position + 1e-6f)
                    callback();
        }
    }

    public static class DOTween
    {
        internal static readonly List<Tween> active = new List<Tween>();

        static DOTween()
        {
            EngineHost.AfterUpdate += () =>
            {
                foreach (Tween t in active.ToList())
                    t.Advance(Time.deltaTime);
            };
        }

        internal static T Add<T>(T tween) where T : Tween
        {
            active.Add(tween);
            return tween;
        }

        static Tweener To<T>(DOGetter<T> getter, DOSetter<T> setter, T endValue, float duration, Func<T, T, float, T> lerp)
        {
            T start = default(T);
            return Add(new Tweener(duration, () => start = getter(), p => setter(p >= 1f ? endValue : lerp(start, endValue, p))));
        }

        public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            return To(getter, setter, endValue, duration, (a, b, p) => a + (b - a) * p);
        }

        public static Tweener To(DOGetter<int> getter, DOSetter<int> setter, int endValue, float duration)
        {
            return To(getter, setter, endValue, duration, (a, b, p) => (int)Math.Round(a + (b - a) * (double)p));
        }

        public static Tweener To(DOGetter<long> getter, DOSetter<long> setter, long endValue, float duration)
        {
            return To(getter, setter, endValue, duration, (a, b, p) => (long)Math.Round(a + (b - a) * (double)p));
        }

        public static Tweener To(DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration)
        {
            return To(getter, setter, endValue, duration, (a, b, p) => a + (b - a) * p);
        }

        public static Tweener To(DOGetter<Color> getter, DOSetter<Color> setter, Color endValue, float duration)
        {
            return To(getter, setter, endValue, duration, (a, b, p) => new Color(a.r + (b.r - a.r) * p, a.g + (b.g - a.g) * p, a.b + (b.b - a.b) * p, a.a + (b.a - a.a) * p));
        }

        public static Tweener To(DOSetter<float> setter, float startValue, float endValue, float duration)
        {
            return To(() => startValue, setter, endValue, duration);
        }

        public static Tweener ToAlpha(DOGetter<Color> getter, DOSetter<Color> setter, float endValue, float duration)
        {
            Color start = default(Color);
            return Add(new Tweener(duration, () => start = getter(), p => setter(new Color(start.r, start.g, start.b, p >= 1f ? endValue : start.a + (endValue - start.a) * p))));
        }

        public static Sequence Sequence() { return Add(new Sequence()); }

        public static int Kill(object targetOrId, bool complete = false)
        {
            List<Tween> found = active.Where(t => Equals(t.id, targetOrId) || Equals(t.target, targetOrId)).ToList();
            foreach (Tween t in found)
                t.KillTween(complete);
            return found.Count;
        }
    }

    /// <summary>Controls of a tween; like DOTween's, they accept a null tween.</summary>
    public static class TweenExtensions
    {
        public static void Kill(this Tween t, bool complete = false) { t?.KillTween(complete); }
        public static bool IsActive(this Tween t) { return t != null && !t.killed; }
        public static CustomYieldInstruction WaitForCompletion(this Tween t) { return new Tween.Completion(t); }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }
        public static T SetDelay<T>(this T t, float delay) where T : Tween { t.delay = delay; return t; }
        public static T SetLoops<T>(this T t, int loops, LoopType loopType = LoopType.Restart) where T : Tween { t.loops = loops; t.loopType = loopType; return t; }
        public static T SetId<T>(this T t, object id) where T : Tween { t.id = id; return t; }
        public static T SetTarget<T>(this T t, object target) where T : Tween { t.target = target; return t; }
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
        public static T OnStart<T>(this T t, TweenCallback action) where T : Tween { t.onStart = action; return t; }
        public static T OnKill<T>(this T t, TweenCallback action) where T : Tween { t.onKill = action; return t; }

        public static Sequence Append(this Sequence s, Tween t) { s.Add(s.duration, t); return s; }
        public static Sequence Join(this Sequence s, Tween t) { s.Add(s.LastStart, t); return s; }
        public static Sequence Insert(this Sequence s, float atPosition, Tween t) { s.Add(atPosition, t); return s; }
        public static Sequence AppendInterval(this Sequence s, float interval) { s.duration += interval; return s; }
        public static Sequence AppendCallback(this Sequence s, TweenCallback callback) { s.AddCallback(s.duration, callback); return s; }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOScaleY(this Transform target, float endValue, float duration)
        {
            return DOTween.To(() => target.localScale.y, y => target.localScale = new Vector3(target.localScale.x, y, target.localScale.z), endValue, duration).SetTarget(target);
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return DOTween.To(() => target.localScale, v => target.localScale = v, endValue, duration).SetTarget(target);
        }

        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            return target.DOScale(new Vector3(endValue, endValue, endValue), duration);
        }

        /// <summary>
        /// The snapping argument is ignored here and in the other shortcuts that take one. DOTween
        /// rounds the tweened values to whole numbers when it is true.
        /// </summary>
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            return DOTween.To(() => target.position, v => target.position = v, endValue, duration).SetTarget(target);
        }

        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            return DOTween.To(() => target.localPosition, v => target.localPosition = v, endValue, duration).SetTarget(target);
        }

        /// <summary>
        /// The mode argument is ignored here and in DOLocalRotate, and each Euler angle is tweened
        /// on its own. So going from 350 to 10 degrees on one axis turns back through 340 degrees,
        /// where DOTween's RotateMode.Fast takes the short 20-degree way.
        /// </summary>
        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            return DOTween.To(() => target.eulerAngles, v => target.eulerAngles = v, endValue, duration).SetTarget(target);
        }

        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return DOTween.To(() => target.localPosition.x, x => target.localPosition = new Vector3(x, target.localPosition.y, target.localPosition.z), endValue, duration).SetTarget(target);
        }

        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            return DOTween.To(() => target.localEulerAngles, v => target.localEulerAngles = v, endValue, duration).SetTarget(target);
        }

        public static Tweener DOAnchorPos(this RectTransform target, Vector2 endValue, float duration, bool snapping = false)
        {
            return DOTween.To(() => (Vector3)target.anchoredPosition, v => target.anchoredPosition = v, endValue, duration).SetTarget(target);
        }

        public static Tweener DOAnchorPosX(this RectTransform target, float endValue, float duration, bool snapping = false)
        {
            return DOTween.To(() => target.anchoredPosition.x, x => target.anchoredPosition = new Vector2(x, target.anchoredPosition.y), endValue, duration).SetTarget(target);
        }

        public static Tweener DOAnchorPosY(this RectTransform target, float endValue, float duration, bool snapping = false)
        {
            return DOTween.To(() => target.anchoredPosition.y, y => target.anchoredPosition = new Vector2(target.anchoredPosition.x, y), endValue, duration).SetTarget(target);
        }

        public static Tweener DOColor(this UnityEngine.UI.Graphic target, Color endValue, float duration)
        {
            return DOTween.To(() => target.color, c => target.color = c, endValue, duration).SetTarget(target);
        }
    }
}
