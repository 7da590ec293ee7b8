// Stand-in for the DOTween tween engine (the DOTween plug-in is not available here).
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    /// <summary>
    /// Runs tweens from one runner component's Update: each Tweener waits out its delay, reads its
    /// start value, then applies eased progress and fires its callbacks until done. Only four eases
    /// and three tween makers exist here, with no Kill, loops or pausing, unlike DOTween.
    /// </summary>
    public enum Ease
    {
        Linear,
        InQuad,
        OutQuad,
        OutBack
    }

    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T value);
    public delegate void TweenCallback();

    public class Tweener
    {
        Transform target;
        float duration;
        float delay;
        double elapsed;
        Ease ease = Ease.OutQuad;
        Func<Action<float>> begin;
        Action<float> apply;
        TweenCallback onUpdate;
        TweenCallback onComplete;

        // begin reads the start value once the delay is over and gives what sets the eased progress.
        internal Tweener(Transform target, float duration, Func<Action<float>> begin)
        {
            this.target = target;
            this.duration = duration;
            this.begin = begin;
            DOTween.Add(this);
        }

        public Tweener OnComplete(TweenCallback action)
        {
            onComplete = action;
            return this;
        }

        public Tweener OnUpdate(TweenCallback action)
        {
            onUpdate = action;
            return this;
        }

        public Tweener SetDelay(float seconds)
        {
            delay = seconds;
            return this;
        }

        public Tweener SetEase(Ease value)
        {
            ease = value;
            return this;
        }

        // Advances by dt; true once the tween is over, or its target is gone.
        internal bool Step(float dt)
        {
            if ((object)target != null && !target)
            {
                return true;
            }
            elapsed += dt;
            if (elapsed < delay)
            {
                return false;
            }
            if (apply == null)
            {
                apply = begin();
            }
            float t = (float)Math.Min(1, (elapsed - delay) / duration);
            apply(Evaluate(t));
            if (onUpdate != null)
            {
                onUpdate();
            }
            if (t < 1)
            {
                return false;
            }
            if (onComplete != null)
            {
                onComplete();
            }
            return true;
        }

        float Evaluate(float t)
        {
            switch (ease)
            {
                case Ease.Linear:
                    return t;
                case Ease.InQuad:
                    return t * t;
                case Ease.OutBack:
                    t -= 1;
                    return t * t * (2.70158f * t + 1.70158f) + 1;
                default:
                    return t * (2 - t);
            }
        }
    }

    public static class DOTween
    {
        static DOTweenComponent runner;

        public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float to, float duration)
        {
            return new Tweener(null, duration, () =>
            {
                float from = getter();
                return k => setter(from + (to - from) * k);
            });
        }

        // The runner lives on a "[DOTween]" object, made again when the world was emptied.
        internal static void Add(Tweener tween)
        {
            if (!runner)
            {
                // This runner is not kept with DontDestroyOnLoad, unlike DOTween's "[DOTween]"
                // object, which survives scene loads.
                runner = new GameObject("[DOTween]").AddComponent<DOTweenComponent>();
            }
            runner.tweens.Add(tween);
        }
    }

    class DOTweenComponent : MonoBehaviour
    {
        internal List<Tweener> tweens = new List<Tweener>();

        void Update()
        {
            foreach (Tweener tween in tweens.ToArray())
            {
                if (tween.Step(Time.deltaTime))
                {
                    tweens.Remove(tween);
                }
            }
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOLocalMoveY(this Transform target, float to, float duration)
        {
            return new Tweener(target, duration, () =>
            {
                float from = target.localPosition.y;
                return k =>
                {
                    Vector3 p = target.localPosition;
                    p.y = from + (to - from) * k;
                    target.localPosition = p;
                };
            });
        }

        public static Tweener DOScale(this Transform target, Vector3 to, float duration)
        {
            return new Tweener(target, duration, () =>
            {
                Vector3 from = target.localScale;
                return k => target.localScale = from + (to - from) * k;
            });
        }
    }
}
