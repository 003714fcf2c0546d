// Stand-in for DOTween's manager: keeps the playing tweens and steps them from a hidden component's Update.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace DG.Tweening
{
    public enum Ease
    {
        Unset,
        Linear,
        InQuad,
        OutQuad,
        InOutQuad,
        InExpo,
        OutExpo,
        InOutExpo,
        InBack,
        OutBack
    }

    public static class DOTween
    {
        private static readonly List<Tween> tweens = new List<Tween>();
        private static DOTweenComponent driver;

        public static Sequence Sequence()
        {
            return Add(new Sequence());
        }

        public static int Kill(object _target, bool _complete = false)
        {
            return KillWhere(tween => Equals(tween.target, _target), _complete);
        }

        public static int KillAll(bool _complete = false)
        {
            return KillWhere(tween => true, _complete);
        }

        private static int KillWhere(Func<Tween, bool> _match, bool _complete)
        {
            Tween[] matches = tweens.Where(tween => !tween.killed && _match(tween)).ToArray();
            foreach (Tween tween in matches)
            {
                tween.Kill(_complete);
                tweens.Remove(tween);
            }
            return matches.Length;
        }

        internal static T Add<T>(T _tween) where T : Tween
        {
            if (driver == null)
            {
                tweens.Clear();
                driver = new GameObject("[DOTween]").AddComponent<DOTweenComponent>();
            }
            if (!tweens.Contains(_tween))
            {
                tweens.Add(_tween);
            }
            return _tween;
        }

        internal static void Remove(Tween _tween)
        {
            tweens.Remove(_tween);
        }

        internal static Tweener To<T>(object _target, Func<T> _getter, Action<T> _setter, T _end, float _duration, Func<T, T, float, T> _evaluate)
        {
            return Add(new ValueTweener<T>(_target, _getter, _setter, _end, _duration, _evaluate));
        }

        internal static void Step(float _deltaTime)
        {
            foreach (Tween tween in tweens.ToArray())
            {
                if (!tween.killed && tween.parent == null && !tween.TargetDestroyed)
                {
                    tween.elapsed += _deltaTime;
                    tween.Goto(tween.elapsed);
                }
                if (tween.killed || tween.completed || tween.parent != null || tween.TargetDestroyed)
                {
                    tweens.Remove(tween);
                }
            }
        }
    }

    internal sealed class DOTweenComponent : MonoBehaviour
    {
        private void Update()
        {
            DOTween.Step(Time.deltaTime);
        }
    }

    internal static class Easing
    {
        private const float Overshoot = 1.70158f;

        internal static float Evaluate(Ease ease, float t)
        {
            if (t <= 0f)
            {
                return 0f;
            }
            if (t >= 1f)
            {
                return 1f;
            }
            float u = 1f - t;
            switch (ease)
            {
                case Ease.Linear:
                    return t;
                case Ease.InQuad:
                    return t * t;
                case Ease.InOutQuad:
                    return t < 0.5f ? 2f * t * t : 1f - 2f * u * u;
                case Ease.InExpo:
                    return (float)Math.Pow(2, 10 * (t - 1));
                case Ease.OutExpo:
                    return 1f - (float)Math.Pow(2, -10 * t);
                case Ease.InOutExpo:
                    return t < 0.5f ? 0.5f * (float)Math.Pow(2, 20 * t - 10) : 1f - 0.5f * (float)Math.Pow(2, 10 - 20 * t);
                case Ease.InBack:
                    return t * t * ((Overshoot + 1f) * t - Overshoot);
                case Ease.OutBack:
                    return 1f - u * u * ((Overshoot + 1f) * u - Overshoot);
                default:
                    return 1f - u * u;
            }
        }
    }
}
