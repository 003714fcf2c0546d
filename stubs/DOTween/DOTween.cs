// Stand-in for DOTween's manager: keeps the playing tweens and steps them from a hidden component's Update.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public enum Ease
    {
        Linear,
        OutQuad,
        InExpo,
        OutExpo
    }

    public static class DOTween
    {
        private static readonly List<Tween> tweens = new List<Tween>();
        private static DOTweenComponent driver;

        public static Sequence Sequence()
        {
            return Add(new Sequence());
        }

        internal static T Add<T>(T _tween) where T : Tween
        {
            if (driver == null)
            {
                tweens.Clear();
                // This driver object is not marked DontDestroyOnLoad, unlike DOTween's, so a scene
                // load destroys it. Tweens then stop stepping until the next Add, which clears the
                // list first.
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

        internal static int Kill(object _target)
        {
            return tweens.RemoveAll(t => t.target == _target);
        }

        internal static Tweener To<T>(object _target, Func<T> _getter, Action<T> _setter, T _end, float _duration, Func<T, T, float, T> _evaluate)
        {
            return Add(new ValueTweener<T>(_target, _getter, _setter, _end, _duration, _evaluate));
        }

        internal static void Step(float _deltaTime)
        {
            foreach (Tween tween in tweens.ToArray())
            {
                if (tween.parent == null && !tween.TargetDestroyed)
                {
                    tween.elapsed += _deltaTime;
                    tween.Goto(tween.elapsed);
                }
                if (tween.completed || tween.parent != null || tween.TargetDestroyed)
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
            switch (ease)
            {
                case Ease.Linear:
                    return t;
                case Ease.InExpo:
                    return (float)Math.Pow(2, 10 * (t - 1));
                case Ease.OutExpo:
                    return 1f - (float)Math.Pow(2, -10 * t);
                default:
                    return 1f - (1f - t) * (1f - t);
            }
        }
    }
}
