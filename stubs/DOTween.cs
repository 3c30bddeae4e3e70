// Stand-in for DOTween (DG.Tweening, outside code): a small working replacement with the sequences,
// intervals, callbacks, loops, ids and the one move tween that the scripts use. The engine host
// advances the running tweens once a frame by Time.deltaTime.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum Ease { Linear }

    public abstract class Tween
    {
        internal object id;
        internal int loops = 1;
        internal TweenCallback onComplete;
        internal bool killed;
        private float elapsed;

        internal abstract float Duration { get; }

        /// <summary>Plays one loop's timeline from the time from (left out) to the time to.</summary>
        internal abstract void Seek(float from, float to);

        /// <summary>Every loop that the step passes is played, so each callback runs once a loop.</summary>
        internal void Advance(float dt)
        {
            float d = Duration, from = elapsed > 0 ? elapsed : -1f, to = elapsed += dt;
            int last = d > 0 ? Math.Min(loops - 1, (int)(to / d)) : 0;
            for (int k = d > 0 ? Math.Max(0, (int)(from / d) - 1) : 0; k <= last && !killed; k++)
            {
                Seek(from - k * d, to - k * d);
            }
            if (to >= d * loops && !killed)
            {
                killed = true;
                onComplete?.Invoke();
            }
        }
    }

    public class Sequence : Tween
    {
        private readonly List<(float at, Tween tween, TweenCallback callback)> items = new List<(float, Tween, TweenCallback)>();
        private float duration;

        internal override float Duration => duration;

        public Sequence Append(Tween t)
        {
            DOTween.running.Remove(t);
            items.Add((duration, t, null));
            duration += t.Duration;
            return this;
        }

        public Sequence AppendInterval(float interval)
        {
            duration += interval;
            return this;
        }

        public Sequence AppendCallback(TweenCallback callback)
        {
            items.Add((duration, null, callback));
            return this;
        }

        internal override void Seek(float from, float to)
        {
            foreach (var item in items.TakeWhile(i => !killed))
            {
                if (item.callback != null && from < item.at && item.at <= to)
                {
                    item.callback();
                }
                else if (item.tween != null && to > item.at && from < item.at + item.tween.Duration)
                {
                    item.tween.Seek(from - item.at, to - item.at);
                }
            }
        }
    }

    /// <summary>Moves a transform's y linearly from where it stands when the tween starts.</summary>
    public class Tweener : Tween
    {
        private readonly Transform target;
        private readonly float endValue, duration;
        private float? startValue;

        internal Tweener(Transform target, float endValue, float duration)
        {
            this.target = target;
            this.endValue = endValue;
            this.duration = duration;
            DOTween.running.Add(this);
        }

        internal override float Duration => duration;

        internal override void Seek(float from, float to)
        {
            startValue = startValue ?? target.position.y;
            var p = target.position;
            p.y = Mathf.Lerp(startValue.Value, endValue, to / duration);
            target.position = p;
        }
    }

    public static class DOTween
    {
        internal static readonly List<Tween> running = new List<Tween>();

        public static Sequence Sequence()
        {
            var s = new Sequence();
            running.Add(s);
            return s;
        }

        /// <summary>Stops every tween with that id; their OnComplete does not run.</summary>
        public static void Kill(object id)
        {
            running.Where(t => Equals(t.id, id)).ToList().ForEach(t => t.killed = true);
        }

        internal static void Update(float dt)
        {
            foreach (var t in running.ToList().Where(t => !t.killed))
            {
                t.Advance(dt);
            }
            running.RemoveAll(t => t.killed);
        }

        internal static void Clear() => running.Clear();
    }

    public static class TweenSettingsExtensions
    {
        public static T SetLoops<T>(this T t, int loops) where T : Tween { t.loops = loops; return t; }
        public static T SetId<T>(this T t, object id) where T : Tween { t.id = id; return t; }
        public static T SetEase<T>(this T t, Ease ease) where T : Tween => t;
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOMoveY(this Transform target, float endValue, float duration) => new Tweener(target, endValue, duration);
    }
}
