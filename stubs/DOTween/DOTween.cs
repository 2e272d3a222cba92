// Stand-in for DOTween (DG.Tweening), which no package registry serves: a small tween engine driven
// by the stand-in player loop. Values move over time with easing, delays, loops (Yoyo, Restart) and
// relative ends; sequences place tweens and callbacks on a timeline.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T pNewValue);

    public enum Ease { Unset, Linear, OutQuad, InCubic }
    public enum LoopType { Restart, Yoyo, Incremental }
    public enum LogBehaviour { Default, Verbose, ErrorsOnly }

    public abstract class Tween
    {
        internal object target;
        internal float delay, duration;
        internal Ease ease = Ease.OutQuad;
        internal int loops = 1;
        internal LoopType loopType;
        internal bool relative, started;
        internal TweenCallback onStart, onComplete;
        float waited, elapsed;
        internal bool active = true;

        internal virtual void Startup() { }
        internal abstract void Apply(float position, float eased);
        internal float Total => loops < 0 ? float.PositiveInfinity : duration * loops;

        /// <summary>Advances by dt; true when the tween has finished.</summary>
        internal bool Tick(float dt)
        {
            if (!active) return true;
            if (waited < delay)
            {
                waited += dt;
                if (waited < delay) return false;
                dt = waited - delay;
            }
            if (!started) Begin();
            elapsed += dt;
            GotoElapsed(elapsed);
            if (elapsed >= Total) { Finish(); return true; }
            return false;
        }

        internal void Begin()
        {
            started = true;
            Startup();
            onStart?.Invoke();
        }

        internal void GotoElapsed(float time)
        {
            if (duration <= 0) { Apply(0, 1); return; }
            time = Math.Min(time, Total);
            int loop = (int)(time / duration);
            float local = time - loop * duration;
            if (loops >= 0 && loop >= loops) { loop = loops - 1; local = duration; }
            float t = local / duration;
            // Only Yoyo reverses a loop; Incremental plays like Restart in this stub, whereas
            // DOTween's Incremental starts each loop from where the last one ended.
            if (loopType == LoopType.Yoyo && loop % 2 == 1) { t = 1 - t; local = duration - local; }
            Apply(local, Easing.Evaluate(ease, t));
        }

        internal void Finish()
        {
            active = false;
            onComplete?.Invoke();
        }
    }

    /// <summary>A value tween between the getter's start value and an end value.</summary>
    public abstract class Tweener : Tween
    {
        internal static TweenerCore<T> Make<T>(DOGetter<T> getter, DOSetter<T> setter, T endValue, float duration, Func<T, T, float, T> lerp, Func<T, T, T> add)
        {
            var core = new TweenerCore<T>();
            core.Init(getter, setter, endValue, lerp, add);
            core.duration = duration;
            DOTween.Add(core);
            return core;
        }
    }

    public class TweenerCore<T> : Tweener
    {
        T from, to, end;
        DOGetter<T> getter; DOSetter<T> setter; Func<T, T, float, T> lerp; Func<T, T, T> add;

        internal void Init(DOGetter<T> g, DOSetter<T> s, T e, Func<T, T, float, T> l, Func<T, T, T> a) { getter = g; setter = s; end = e; lerp = l; add = a; }
        internal override void Startup()
        {
            from = getter();
            to = relative ? add(from, end) : end;
        }
        internal override void Apply(float position, float eased) => setter(lerp(from, to, eased));
    }

    public sealed class Sequence : Tween
    {
        class Item { public float at; public Tween tween; public TweenCallback callback; public bool fired; }
        readonly List<Item> items = new List<Item>();
        float lastAppendAt;

        internal Sequence() { ease = Ease.Linear; }

        internal void Add(float at, Tween t)
        {
            DOTween.Remove(t);
            items.Add(new Item { at = at, tween = t });
            duration = Math.Max(duration, at + t.delay + t.Total);
        }
        internal void AddCallback(float at, TweenCallback cb)
        {
            items.Add(new Item { at = at, callback = cb });
            duration = Math.Max(duration, at);
        }

        public Sequence Append(Tween t) { lastAppendAt = duration; Add(duration, t); return this; }
        public Sequence Join(Tween t) { Add(lastAppendAt, t); return this; }
        public Sequence InsertCallback(float atPosition, TweenCallback cb) { AddCallback(atPosition, cb); return this; }

        internal override void Apply(float position, float eased)
        {
            foreach (var i in items.OrderBy(x => x.at).ToArray())
            {
                if (position < i.at) continue;
                if (i.callback != null)
                {
                    if (!i.fired) { i.fired = true; i.callback(); }
                    continue;
                }
                var t = i.tween;
                if (!t.active) continue;
                float local = position - i.at - t.delay;
                if (local < 0) continue;
                if (!t.started) t.Begin();
                t.GotoElapsed(local);
                if (local >= t.Total) t.Finish();
            }
        }
    }

    public static class DOTween
    {
        static readonly List<Tween> tweens = new List<Tween>();
        /// <summary>
        /// All three arguments are ignored in this stub; DOTween's Init applies them as global
        /// settings.
        /// </summary>
        public static void Init(bool? recycleAllByDefault = null, bool? useSafeMode = null, LogBehaviour? logBehaviour = null) { }
        public static Sequence Sequence() { var s = new Sequence(); Add(s); return s; }
        public static TweenerCore<float> To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration) =>
            Tweener.Make(getter, setter, endValue, duration, (a, b, t) => a + (b - a) * t, (a, b) => a + b);
        public static TweenerCore<Vector3> To(DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration) =>
            Tweener.Make(getter, setter, endValue, duration, Vector3.LerpUnclamped, (a, b) => a + b);

        internal static void Add(Tween t) { if (!tweens.Contains(t)) tweens.Add(t); }
        internal static void Remove(Tween t) => tweens.Remove(t);
        /// <summary>One frame of the tween engine, called by the player loop.</summary>
        public static void Tick(float dt)
        {
            foreach (var t in tweens.ToArray())
            {
                bool done;
                try { done = t.Tick(dt); }
                catch (Exception ex) { Debug.LogException(ex); done = true; }
                if (done) tweens.Remove(t);
            }
        }
        internal static void KillTarget(object target) { foreach (var t in tweens.Where(t => ReferenceEquals(t.target, target)).ToArray()) { t.active = false; tweens.Remove(t); } }
        /// <summary>Drops every tween (a new world).</summary>
        public static void Clear() => tweens.Clear();
    }

    static class Easing
    {
        public static float Evaluate(Ease ease, float t)
        {
            switch (ease)
            {
                case Ease.Linear: return t;
                case Ease.InCubic: return t * t * t;
                default: return 1 - (1 - t) * (1 - t);
            }
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }
        public static T SetDelay<T>(this T t, float delay) where T : Tween { t.delay = delay; return t; }
        public static T SetLoops<T>(this T t, int loops, LoopType loopType = LoopType.Restart) where T : Tween { t.loops = loops == 0 ? 1 : loops; t.loopType = loopType; return t; }
        public static T SetRelative<T>(this T t, bool isRelative = true) where T : Tween { t.relative = isRelative; return t; }
        public static T OnStart<T>(this T t, TweenCallback action) where T : Tween { t.onStart = action; return t; }
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
        /// <summary>Tweens play as soon as they are made, so this only hands the tween on.</summary>
        public static T Play<T>(this T t) where T : Tween => t;
    }

    public static class ShortcutExtensions
    {
        static T On<T>(T tween, object target) where T : Tween { tween.target = target; return tween; }
        static TweenerCore<float> Fade(object target, Func<Color> get, Action<Color> set, float endValue, float duration) =>
            On(DOTween.To(() => get().a, a => { var c = get(); c.a = a; set(c); }, endValue, duration), target);

        public static TweenerCore<float> DOFade(this SpriteRenderer target, float endValue, float duration) => Fade(target, () => target.color, c => target.color = c, endValue, duration);
        public static TweenerCore<float> DOFade(this UnityEngine.UI.Graphic target, float endValue, float duration) => Fade(target, () => target.color, c => target.color = c, endValue, duration);
        public static TweenerCore<float> DOFade(this CanvasGroup target, float endValue, float duration) => On(DOTween.To(() => target.alpha, x => target.alpha = x, endValue, duration), target);
        public static TweenerCore<float> DOFade(this AudioSource target, float endValue, float duration) => On(DOTween.To(() => target.volume, x => target.volume = x, endValue, duration), target);
        public static TweenerCore<Vector3> DOScale(this Transform target, Vector3 endValue, float duration) => On(DOTween.To(() => target.localScale, v => target.localScale = v, endValue, duration), target);
        public static TweenerCore<Vector3> DOScale(this Transform target, float endValue, float duration) => target.DOScale(new Vector3(endValue, endValue, endValue), duration);
        /// <summary>
        /// snapping is ignored here, and in DOMove below; DOTween rounds the tweened values to
        /// whole numbers when it is true.
        /// </summary>
        public static TweenerCore<Vector3> DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false) => On(DOTween.To(() => target.localPosition, v => target.localPosition = v, endValue, duration), target);
        public static TweenerCore<Vector3> DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false) => On(DOTween.To(() => target.position, v => target.position = v, endValue, duration), target);
    }
}
