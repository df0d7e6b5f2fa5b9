// Stand-in for DOTween (DG.Tweening): tweens of a Transform's position and rotation that really
// interpolate, advanced every frame by Time.deltaTime x DOTween.timeScale by an updater object of
// their own, and sequences that play appended tweens one after another.
using System;
using System.Collections.Generic;
using DG.Tweening.Core;
using DG.Tweening.Core.Easing;
using DG.Tweening.Core.Enums;
using DG.Tweening.Plugins.Options;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    /// <summary>
    /// Only two eases exist in this stub, whereas DOTween defines many more.
    /// </summary>
    public enum Ease
    {
        OutQuad,
        InOutQuad,
    }

    public enum RotateMode
    {
        Fast,
    }

    public enum DOTweenAnimationType
    {
        Move,
        Rotate,
    }

    public static class DOTween
    {
        /// <summary>0 freezes every tween.</summary>
        public static float timeScale = 1f;
        static List<Tween> playing = new List<Tween>();
        static DOTweenComponent updater;

        public static Sequence Sequence() => Play(new Sequence());

        internal static T Play<T>(T tween) where T : Tween
        {
            if (updater == null)
            {
                GameObject go = new GameObject("[DOTween]");
                UnityEngine.Object.DontDestroyOnLoad(go);
                updater = go.AddComponent<DOTweenComponent>();
            }
            playing.Add(tween);
            return tween;
        }

        internal static void Kill(Tween tween) => playing.Remove(tween);

        internal static void Update(float elapsed)
        {
            foreach (Tween t in playing.ToArray())
                if (playing.Contains(t) && t.Advance(elapsed) == TweenState.Complete)
                    playing.Remove(t);
        }
    }

    public abstract class Tween
    {
        internal float delay;
        internal TweenCallback onComplete;

        /// <summary>Moves the tween on by the given time; Complete once it has ended.</summary>
        internal abstract TweenState Advance(float elapsed);

        internal TweenState Finish()
        {
            onComplete?.Invoke();
            return TweenState.Complete;
        }
    }

    public class Tweener : Tween
    {
        Transform target;
        VectorOptions options;
        Vector3 from, to;
        float duration, time;
        bool started;
        internal Ease ease = Ease.OutQuad;
        internal int loops = 1;

        internal Tweener(Transform target, VectorOptions options, Vector3 to, float duration)
        {
            this.target = target;
            this.options = options;
            this.to = to;
            this.duration = duration;
        }

        /// <summary>The value of the target that the tween drives.</summary>
        internal Vector3 Value
        {
            get => options == VectorOptions.Position ? target.position
                : options == VectorOptions.LocalPosition ? target.localPosition : target.localEulerAngles;
            set
            {
                if (options == VectorOptions.Position)
                    target.position = value;
                else if (options == VectorOptions.LocalPosition)
                    target.localPosition = value;
                else
                    target.localEulerAngles = value;
            }
        }

        internal override TweenState Advance(float elapsed)
        {
            time += elapsed;
            if (time < delay)
                return TweenState.Waiting;
            if (!started)
            {
                from = Value;
                started = true;
            }
            float t = duration <= 0 ? 1 : Math.Min(1, (time - delay) / duration);
            Value = from + (to - from) * EaseManager.Evaluate(ease, t);
            if (t < 1)
                return TweenState.Playing;
            if (--loops != 0)
            {
                time = delay;
                Value = from;
                return TweenState.Playing;
            }
            return Finish();
        }
    }

    public class Sequence : Tween
    {
        List<Tween> tweens = new List<Tween>();
        int current;

        /// <summary>The tween plays after the ones before it, and only inside this sequence.</summary>
        public Sequence Append(Tween tween)
        {
            DOTween.Kill(tween);
            tweens.Add(tween);
            return this;
        }

        /// <summary>
        /// Unlike DOTween, this sequence never waits for its own SetDelay, and time left over when
        /// one tween ends is dropped. The next tween starts with zero elapsed time instead of
        /// carrying on along one timeline.
        /// </summary>
        internal override TweenState Advance(float elapsed)
        {
            while (current < tweens.Count)
            {
                if (tweens[current].Advance(elapsed) != TweenState.Complete)
                    return TweenState.Playing;
                current++;
                elapsed = 0;
            }
            return Finish();
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tweener
        {
            t.ease = ease;
            return t;
        }

        public static T SetDelay<T>(this T t, float delay) where T : Tween
        {
            t.delay = delay;
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration) =>
            DOTween.Play(new Tweener(target, VectorOptions.Position, endValue, duration));

        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration) =>
            DOTween.Play(new Tweener(target, VectorOptions.LocalPosition, endValue, duration));

        /// <summary>
        /// The mode argument is ignored. Euler angles are interpolated component by component,
        /// whereas DOTween's Fast mode turns the shortest way.
        /// </summary>
        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast) =>
            DOTween.Play(new Tweener(target, VectorOptions.LocalRotation, endValue, duration));
    }
}
