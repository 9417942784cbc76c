/*
 * Stand-in for DOTween: the tweens that src/ makes (move, scale, an Image's fade), their ease,
 * OnComplete and DOKill. The stand-in engine steps them once a frame, in the order they were made;
 * a tween first applies on the frame after it was made and takes its start value then.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public enum Ease
    {
        Linear,
        InOutSine
    }

    public delegate void TweenCallback();

    public class Tween
    {
        private static readonly List<Tween> _tweens = new List<Tween>();

        internal readonly UnityEngine.Object _target;
        private readonly float _duration;
        private readonly Func<Action<float>> _begin;
        private readonly int _madeInFrame = Engine._frame;
        private Action<float> _apply;
        private double _elapsed;
        private Ease _ease;
        private TweenCallback _onComplete;

        internal Tween(UnityEngine.Object target, float duration, Func<Action<float>> begin)
        {
            _target = target;
            _duration = duration;
            _begin = begin;
            _tweens.Add(this);
        }

        public Tween SetEase(Ease ease)
        {
            _ease = ease;
            return this;
        }

        public Tween OnComplete(TweenCallback action)
        {
            _onComplete = action;
            return this;
        }

        internal static void Kill(UnityEngine.Object target)
        {
            _tweens.RemoveAll(t => ReferenceEquals(t._target, target));
        }

        internal static void Clear()
        {
            _tweens.Clear();
        }

        internal static void StepAll(float deltaTime)
        {
            foreach (var tween in _tweens.ToArray())
            {
                if (!_tweens.Contains(tween) || tween._madeInFrame >= Engine._frame)
                {
                    continue;
                }
                if (tween._target == null)
                {
                    _tweens.Remove(tween);
                    continue;
                }
                tween._apply ??= tween._begin();
                tween._elapsed += deltaTime;
                var progress = tween._duration <= 0f ? 1f : (float)Math.Min(1.0, tween._elapsed / tween._duration);
                tween._apply(tween._ease == Ease.InOutSine ? (1f - (float)Math.Cos(Math.PI * progress)) / 2f : progress);
                if (progress >= 1f)
                {
                    _tweens.Remove(tween);
                    tween._onComplete?.Invoke();
                }
            }
        }
    }

    public static class ShortcutExtensions
    {
        public static Tween DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            return new Tween(target, duration, () =>
            {
                var start = target.position;
                return p =>
                {
                    var value = Vector3.LerpUnclamped(start, endValue, p);
                    target.position = snapping ? new Vector3(MathF.Round(value.x), MathF.Round(value.y), MathF.Round(value.z)) : value;
                };
            });
        }

        public static Tween DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return new Tween(target, duration, () =>
            {
                var start = target.localScale;
                return p => target.localScale = Vector3.LerpUnclamped(start, endValue, p);
            });
        }

        public static Tween DOFade(this Image target, float endValue, float duration)
        {
            return new Tween(target, duration, () =>
            {
                var start = target.color.a;
                return p => target.color.a = start + (endValue - start) * p;
            });
        }

        public static void DOKill(this Component target)
        {
            Tween.Kill(target);
        }
    }
}
