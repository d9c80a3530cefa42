// Stand-in for DOTween (not served by a registry): tweens and sequences that move, turn and scale
// their targets with the frame loop, linearly, taking their start value when they start playing.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();
    public enum LoopType { Restart, Yoyo }
    public enum LogBehaviour { ErrorsOnly }
    public enum RotateMode { Fast }

    public abstract class Tween
    {
        internal float duration, elapsed;
        internal int loops = 1;
        internal bool yoyo, relative, started;
        internal TweenCallback onComplete;
        internal UnityEngine.Object target;

        internal float Total => loops < 0 ? float.PositiveInfinity : duration * loops;

        // Puts the tween at a time counted over all its loops; odd yoyo loops run backwards.
        internal void Goto(float time)
        {
            float local = duration;
            if (time < Total && duration > 0)
            {
                int loop = (int)(time / duration);
                local = time - loop * duration;
                if (yoyo && loop % 2 == 1) local = duration - local;
            }
            else if (yoyo && loops % 2 == 0) local = 0;
            Apply(local);
        }

        internal abstract void Apply(float time);
    }

    public class Tweener : Tween
    {
        readonly Func<Tweener, Action<float>> begin;
        Action<float> apply;

        internal Tweener(UnityEngine.Object target, float duration, Func<Tweener, Action<float>> begin)
        {
            this.target = target;
            this.duration = duration;
            this.begin = begin;
            DOTween.running.Add(this);
        }

        internal override void Apply(float time)
        {
            if (!started) { started = true; apply = begin(this); }
            // Progress runs linearly from 0 to 1, while DOTween eases with OutQuad unless told
            // otherwise.
            apply(duration > 0 ? time / duration : 1);
        }
    }

    public class Sequence : Tween
    {
        readonly List<(float at, Tween tween)> items = new List<(float, Tween)>();
        float lastAt;

        internal Sequence() { DOTween.running.Add(this); }

        public Sequence Append(Tween t) => Insert(duration, t);
        public Sequence Join(Tween t) => Insert(lastAt, t);

        public Sequence Insert(float atPosition, Tween t)
        {
            DOTween.running.Remove(t);
            items.Add((atPosition, t));
            lastAt = atPosition;
            duration = Math.Max(duration, atPosition + t.Total);
            return this;
        }

        public float Duration() => duration;

        // Tweens not reached yet go back to their start, latest first; the others play in order.
        internal override void Apply(float time)
        {
            started = true;
            foreach (var (at, tween) in Enumerable.Reverse(items))
                if (time < at && tween.started) tween.Goto(0);
            foreach (var (at, tween) in items)
                if (time >= at) tween.Goto(Math.Min(time - at, tween.Total));
        }
    }

    public static class DOTween
    {
        internal static readonly List<Tween> running = new List<Tween>();

        /// <summary>
        /// All arguments are ignored here; DOTween applies them as its global settings.
        /// </summary>
        public static void Init(bool recycleAllByDefault, bool useSafeMode, LogBehaviour logBehaviour) { }

        public static Sequence Sequence() => new Sequence();

        public static Tweener To(Func<Vector3> getter, Action<Vector3> setter, Vector3 endValue, float duration) =>
            ShortcutExtensions.Move(null, getter, setter, endValue, duration);

        // Called by the frame loop. A tween whose target is destroyed is dropped.
        internal static void Update(float deltaTime)
        {
            foreach (Tween t in running.ToList())
            {
                if (!(t.target is null) && t.target == null) { running.Remove(t); continue; }
                t.elapsed += deltaTime;
                t.Goto(Math.Min(t.elapsed, t.Total));
                if (t.elapsed >= t.Total)
                {
                    running.Remove(t);
                    t.onComplete?.Invoke();
                }
            }
        }

        internal static void Clear() => running.Clear();
    }

    public static class TweenSettingsExtensions
    {
        public static T SetRelative<T>(this T t) where T : Tween { t.relative = true; return t; }
        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
        {
            t.loops = loops;
            t.yoyo = loopType == LoopType.Yoyo;
            return t;
        }
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
    }

    public static class ShortcutExtensions
    {
        internal static Tweener Move(Transform target, Func<Vector3> get, Action<Vector3> set, Vector3 end, float duration) =>
            new Tweener(target, duration, tw =>
            {
                Vector3 from = get(), to = tw.relative ? from + end : end;
                return p => set(Vector3.Lerp(from, to, p));
            });

        static Tweener Axis(Transform target, Func<float> get, Action<float> set, float end, float duration) =>
            new Tweener(target, duration, tw =>
            {
                float from = get(), to = tw.relative ? from + end : end;
                return p => set(from + (to - from) * p);
            });

        /// <summary>
        /// snapping is ignored here and in DOMoveX, DOMoveY and DOJump, where DOTween rounds the
        /// values to whole numbers when it is true.
        /// </summary>
        public static Tweener DOMove(this Transform t, Vector3 endValue, float duration, bool snapping = false) =>
            Move(t, () => t.position, v => t.position = v, endValue, duration);

        public static Tweener DOMoveX(this Transform t, float endValue, float duration, bool snapping = false) =>
            Axis(t, () => t.position.x, x => t.position = new Vector3(x, t.position.y, t.position.z), endValue, duration);

        public static Tweener DOMoveY(this Transform t, float endValue, float duration, bool snapping = false) =>
            Axis(t, () => t.position.y, y => t.position = new Vector3(t.position.x, y, t.position.z), endValue, duration);

        public static Tweener DOScaleY(this Transform t, float endValue, float duration) =>
            Axis(t, () => t.localScale.y, y => t.localScale.y = y, endValue, duration);

        public static Tweener DORotate(this Transform t, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast) =>
            new Tweener(t, duration, tw =>
            {
                // SetRelative has no effect on this rotation, nor on DOJump below, unlike DOTween,
                // where the end value is added to the start.
                Quaternion from = t.rotation, to = Quaternion.Euler(endValue);
                return p => t.rotation = Quaternion.Slerp(from, to, p);
            });

        // Straight to the end point, with numJumps arcs of jumpPower height over the way.
        public static Sequence DOJump(this Transform t, Vector3 endValue, float jumpPower, int numJumps, float duration, bool snapping = false) =>
            DOTween.Sequence().Append(new Tweener(t, duration, tw =>
            {
                Vector3 from = t.position;
                // Each arc follows a sine curve, while DOTween shapes the rise and the fall with
                // quadratic eases.
                return p => t.position = Vector3.Lerp(from, endValue, p) + Vector3.up * (p >= 1 ? 0 : jumpPower * Mathf.Abs(Mathf.Sin(Mathf.PI * numJumps * p)));
            }));
    }
}
