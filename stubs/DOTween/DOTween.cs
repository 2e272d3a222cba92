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

    public enum Ease { Unset, Linear, InSine, OutSine, InOutSine, InQuad, OutQuad, InOutQuad, InCubic, OutCubic, InOutCubic, InQuart, OutQuart, InOutQuart, InExpo, OutExpo, InOutExpo, InBack, OutBack, InOutBack }
    public enum LoopType { Restart, Yoyo, Incremental }
    public enum LogBehaviour { Default, Verbose, ErrorsOnly }

    public abstract class Tween
    {
        internal object target;
        internal float delay, duration;
        internal Ease ease = Ease.OutQuad;
        internal int loops = 1;
        internal LoopType loopType;
        internal bool relative, started, playing = true, isSequenced;
        internal TweenCallback onStart, onComplete, onUpdate, onKill;
        float waited, elapsed;
        public bool active { get; internal set; } = true;
        public object id;

        internal virtual void Startup() { }
        internal abstract void Apply(float position, float eased);
        internal float Total => loops < 0 ? float.PositiveInfinity : duration * loops;

        /// <summary>Advances by dt; true when the tween has finished.</summary>
        internal bool Tick(float dt)
        {
            if (!active) return true;
            if (!playing) return false;
            if (waited < delay)
            {
                waited += dt;
                if (waited < delay) return false;
                dt = waited - delay;
            }
            if (!started) Begin();
            elapsed += dt;
            GotoElapsed(elapsed);
            onUpdate?.Invoke();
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
            if (loopType == LoopType.Yoyo && loop % 2 == 1) { t = 1 - t; local = duration - local; }
            Apply(local, Easing.Evaluate(ease, t));
        }

        internal void Finish()
        {
            active = false;
            onComplete?.Invoke();
            onKill?.Invoke();
        }

        public void Kill(bool complete = false)
        {
            if (!active) return;
            if (complete && started) GotoElapsed(Total);
            active = false;
            if (complete) onComplete?.Invoke();
            onKill?.Invoke();
        }
    }

    /// <summary>A value tween between the getter's start value and an end value.</summary>
    public class Tweener : Tween
    {
        readonly Action startup;
        readonly Action<float> apply;

        internal Tweener(Action startup, Action<float> apply) { this.startup = startup; this.apply = apply; }
        internal override void Startup() => startup();
        internal override void Apply(float position, float eased) => apply(eased);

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

        internal TweenerCore() : base(null, null) { }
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
            t.isSequenced = true;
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
        public Sequence Insert(float atPosition, Tween t) { Add(atPosition, t); return this; }
        public Sequence Prepend(Tween t)
        {
            float shift = t.delay + t.Total;
            foreach (var i in items) i.at += shift;
            duration += shift;
            Add(0, t);
            return this;
        }
        public Sequence AppendInterval(float interval) { duration += interval; return this; }
        public Sequence AppendCallback(TweenCallback cb) { AddCallback(duration, cb); return this; }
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
        public static bool defaultAutoPlay = true;

        public static void Init(bool? recycleAllByDefault = null, bool? useSafeMode = null, LogBehaviour? logBehaviour = null) { }
        public static Sequence Sequence() { var s = new Sequence(); Add(s); return s; }
        public static TweenerCore<float> To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration) =>
            Tweener.Make(getter, setter, endValue, duration, (a, b, t) => a + (b - a) * t, (a, b) => a + b);
        public static TweenerCore<Vector3> To(DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration) =>
            Tweener.Make(getter, setter, endValue, duration, Vector3.LerpUnclamped, (a, b) => a + b);
        public static TweenerCore<Vector2> To(DOGetter<Vector2> getter, DOSetter<Vector2> setter, Vector2 endValue, float duration) =>
            Tweener.Make(getter, setter, endValue, duration, (a, b, t) => a + (b - a) * t, (a, b) => a + b);
        public static TweenerCore<Color> To(DOGetter<Color> getter, DOSetter<Color> setter, Color endValue, float duration) =>
            Tweener.Make(getter, setter, endValue, duration, (a, b, t) => new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t), (a, b) => new Color(a.r + b.r, a.g + b.g, a.b + b.b, a.a + b.a));

        public static int Kill(object targetOrId, bool complete = false)
        {
            var hit = tweens.Where(t => Equals(t.target, targetOrId) || Equals(t.id, targetOrId)).ToArray();
            foreach (var t in hit) t.Kill(complete);
            return hit.Length;
        }
        public static int KillAll(bool complete = false) { var all = tweens.ToArray(); foreach (var t in all) t.Kill(complete); return all.Length; }
        public static int TotalPlayingTweens() => tweens.Count(t => t.active && t.playing);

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
            const float s = 1.70158f;
            switch (ease)
            {
                case Ease.Linear: return t;
                case Ease.InSine: return 1 - (float)Math.Cos(t * Math.PI / 2);
                case Ease.OutSine: return (float)Math.Sin(t * Math.PI / 2);
                case Ease.InOutSine: return -((float)Math.Cos(Math.PI * t) - 1) / 2;
                case Ease.InQuad: return t * t;
                case Ease.Unset:
                case Ease.OutQuad: return 1 - (1 - t) * (1 - t);
                case Ease.InOutQuad: return t < 0.5f ? 2 * t * t : 1 - (float)Math.Pow(-2 * t + 2, 2) / 2;
                case Ease.InCubic: return t * t * t;
                case Ease.OutCubic: return 1 - (float)Math.Pow(1 - t, 3);
                case Ease.InOutCubic: return t < 0.5f ? 4 * t * t * t : 1 - (float)Math.Pow(-2 * t + 2, 3) / 2;
                case Ease.InQuart: return t * t * t * t;
                case Ease.OutQuart: return 1 - (float)Math.Pow(1 - t, 4);
                case Ease.InOutQuart: return t < 0.5f ? 8 * t * t * t * t : 1 - (float)Math.Pow(-2 * t + 2, 4) / 2;
                case Ease.InExpo: return t == 0 ? 0 : (float)Math.Pow(2, 10 * t - 10);
                case Ease.OutExpo: return t == 1 ? 1 : 1 - (float)Math.Pow(2, -10 * t);
                case Ease.InOutExpo: return t == 0 || t == 1 ? t : t < 0.5f ? (float)Math.Pow(2, 20 * t - 10) / 2 : (2 - (float)Math.Pow(2, -20 * t + 10)) / 2;
                case Ease.InBack: return (s + 1) * t * t * t - s * t * t;
                case Ease.OutBack: return 1 + (s + 1) * (float)Math.Pow(t - 1, 3) + s * (float)Math.Pow(t - 1, 2);
                default: return t;
            }
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }
        public static T SetDelay<T>(this T t, float delay) where T : Tween { t.delay = delay; return t; }
        public static T SetLoops<T>(this T t, int loops, LoopType loopType = LoopType.Restart) where T : Tween { t.loops = loops == 0 ? 1 : loops; t.loopType = loopType; return t; }
        public static T SetRelative<T>(this T t, bool isRelative = true) where T : Tween { t.relative = isRelative; return t; }
        public static T SetId<T>(this T t, object id) where T : Tween { t.id = id; return t; }
        public static T SetAutoKill<T>(this T t, bool autoKillOnCompletion = true) where T : Tween => t;
        public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween => t;
        public static T SetLink<T>(this T t, GameObject gameObject) where T : Tween => t;
        public static T OnStart<T>(this T t, TweenCallback action) where T : Tween { t.onStart = action; return t; }
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
        public static T OnUpdate<T>(this T t, TweenCallback action) where T : Tween { t.onUpdate = action; return t; }
        public static T OnKill<T>(this T t, TweenCallback action) where T : Tween { t.onKill = action; return t; }
        public static T Play<T>(this T t) where T : Tween { t.playing = true; return t; }
        public static T Pause<T>(this T t) where T : Tween { t.playing = false; return t; }
        public static bool IsActive(this Tween t) => t != null && t.active;
        public static bool IsPlaying(this Tween t) => t.active && t.playing;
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
        public static TweenerCore<Color> DOColor(this SpriteRenderer target, Color endValue, float duration) => On(DOTween.To(() => target.color, c => target.color = c, endValue, duration), target);
        public static TweenerCore<Vector3> DOScale(this Transform target, Vector3 endValue, float duration) => On(DOTween.To(() => target.localScale, v => target.localScale = v, endValue, duration), target);
        public static TweenerCore<Vector3> DOScale(this Transform target, float endValue, float duration) => target.DOScale(new Vector3(endValue, endValue, endValue), duration);
        public static TweenerCore<Vector3> DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false) => On(DOTween.To(() => target.localPosition, v => target.localPosition = v, endValue, duration), target);
        public static TweenerCore<Vector3> DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false) => On(DOTween.To(() => target.position, v => target.position = v, endValue, duration), target);
        public static int DOKill(this Component target, bool complete = false) => DOTween.Kill(target, complete);
    }
}
