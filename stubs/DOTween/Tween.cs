// Stand-in for DOTween's tweens and sequences: each moves its value from start to end over its duration as DOTween steps it.
using System;
using System.Collections.Generic;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public abstract class Tween
    {
        internal object target;
        internal float delay;
        internal Ease ease = Ease.OutQuad;
        internal TweenCallback onComplete;
        internal Sequence parent;
        internal float elapsed;
        internal bool started;
        internal bool completed;

        internal abstract float Duration { get; }

        internal bool TargetDestroyed => target is UnityEngine.Object unityObject && unityObject == null;

        /// <summary>
        /// Reports only whether the tween has completed, unlike DOTween, where a killed tween is
        /// inactive. Here a tween removed by Kill, or dropped because its target was destroyed,
        /// still reads as active.
        /// </summary>
        public bool IsActive() => !completed;

        internal void Goto(float _time)
        {
            if (completed || _time < delay)
            {
                return;
            }
            if (!started)
            {
                started = true;
                Startup();
            }
            Apply(Math.Min(_time - delay, Duration));
            if (_time - delay >= Duration)
            {
                completed = true;
                onComplete?.Invoke();
            }
        }

        internal virtual void Startup()
        {
        }

        internal virtual void Apply(float _position)
        {
        }
    }

    internal sealed class CallbackTween : Tween
    {
        internal CallbackTween(TweenCallback _callback)
        {
            onComplete = _callback;
        }

        internal override float Duration => 0f;
    }

    public abstract class Tweener : Tween
    {
        internal abstract void MakeFrom();
    }

    internal sealed class ValueTweener<T> : Tweener
    {
        private readonly Func<T> getter;
        private readonly Action<T> setter;
        private readonly Func<T, T, float, T> evaluate;
        private readonly float duration;
        private T start;
        private T end;

        internal ValueTweener(object _target, Func<T> _getter, Action<T> _setter, T _end, float _duration, Func<T, T, float, T> _evaluate)
        {
            target = _target;
            getter = _getter;
            setter = _setter;
            end = _end;
            duration = Math.Max(0f, _duration);
            evaluate = _evaluate;
        }

        internal override float Duration => duration;

        internal override void Startup()
        {
            start = getter();
        }

        internal override void Apply(float _position)
        {
            float t = duration > 0f ? _position / duration : 1f;
            setter(evaluate(start, end, Easing.Evaluate(ease, t)));
        }

        internal override void MakeFrom()
        {
            T current = getter();
            setter(end);
            end = current;
        }
    }

    public sealed class Sequence : Tween
    {
        private readonly List<(float Start, Tween Tween)> parts = new List<(float Start, Tween Tween)>();
        private float duration;

        internal float LastStart { get; private set; }

        internal override float Duration => duration;

        internal override void Apply(float _position)
        {
            foreach ((float start, Tween tween) in parts.ToArray())
            {
                if (_position >= start && !tween.TargetDestroyed)
                {
                    tween.Goto(_position - start);
                }
            }
        }

        internal Sequence Insert(float _start, Tween _tween)
        {
            // A sequence that has started is locked: a tween given to it plays on its own and a callback is dropped.
            if (started)
            {
                return this;
            }
            _tween.parent = this;
            DOTween.Remove(_tween);
            parts.Add((_start, _tween));
            LastStart = _start;
            duration = Math.Max(duration, _start + _tween.delay + _tween.Duration);
            return this;
        }
    }
}
