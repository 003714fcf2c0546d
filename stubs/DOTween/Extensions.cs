// Stand-in for DOTween's shortcut and settings extensions: the transform, UI and sequence calls the game makes.
using System;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        public static Tweener DOLocalMove(this Transform _target, Vector3 _endValue, float _duration)
        {
            return DOTween.To(_target, () => _target.localPosition, v => _target.localPosition = v, _endValue, _duration, Lerp.Vector);
        }

        /// <summary>
        /// This stub takes no complete flag, unlike DOTween's DOKill, which can first jump tweens
        /// to their end. Here matching tweens are only removed, and their onComplete never runs.
        /// </summary>
        public static int DOKill(this Component _target)
        {
            return DOTween.Kill(_target);
        }

        public static Tweener DOLocalMoveX(this Transform _target, float _endValue, float _duration)
        {
            return DOTween.To(_target, () => _target.localPosition.x, x =>
            {
                Vector3 position = _target.localPosition;
                position.x = x;
                _target.localPosition = position;
            }, _endValue, _duration, Lerp.Float);
        }

        public static Tweener DOPunchScale(this Transform _target, Vector3 _punch, float _duration, int _vibrato = 10, float _elasticity = 1f)
        {
            Func<Vector3, Vector3, float, Vector3> punch = (start, end, t) =>
            {
                float swing = (float)Math.Sin(t * Math.PI * Math.Max(1, _vibrato));
                if (swing < 0f)
                {
                    swing *= Math.Clamp(_elasticity, 0f, 1f);
                }
                return Lerp.Vector(start, Lerp.Add(start, _punch), swing * (1f - t));
            };
            return DOTween.To(_target, () => _target.localScale, v => _target.localScale = v, default, _duration, punch).SetEase(Ease.Linear);
        }
    }

    public static class ShortcutExtensions46
    {
        public static Tweener DOFade(this Graphic _target, float _endValue, float _duration)
        {
            return DOTween.To(_target, () => _target.color.a, a =>
            {
                Color color = _target.color;
                color.a = a;
                _target.color = color;
            }, _endValue, _duration, Lerp.Float);
        }

        public static Tweener DOValue(this Slider _target, float _endValue, float _duration)
        {
            return DOTween.To(_target, () => _target.value, v => _target.value = v, _endValue, _duration, Lerp.Float);
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T _tween, Ease _ease) where T : Tween
        {
            _tween.ease = _ease;
            return _tween;
        }

        public static T SetDelay<T>(this T _tween, float _delay) where T : Tween
        {
            _tween.delay = Math.Max(0f, _delay);
            return _tween;
        }

        public static T OnComplete<T>(this T _tween, TweenCallback _action) where T : Tween
        {
            _tween.onComplete = _action;
            return _tween;
        }

        public static T From<T>(this T _tween) where T : Tweener
        {
            _tween.MakeFrom();
            return _tween;
        }

        public static Sequence Append(this Sequence _sequence, Tween _tween)
        {
            return _sequence.Insert(_sequence.Duration, _tween);
        }

        public static Sequence Join(this Sequence _sequence, Tween _tween)
        {
            return _sequence.Insert(_sequence.LastStart, _tween);
        }

        public static Sequence AppendCallback(this Sequence _sequence, TweenCallback _callback)
        {
            return _sequence.Insert(_sequence.Duration, new CallbackTween(_callback));
        }
    }

    internal static class Lerp
    {
        internal static float Float(float a, float b, float t) => a + (b - a) * t;

        internal static Vector3 Vector(Vector3 a, Vector3 b, float t) => new Vector3(Float(a.x, b.x, t), Float(a.y, b.y, t), Float(a.z, b.z, t));

        internal static Vector3 Add(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
    }
}
