// Stands in for DOTween (DG.Tweening): DOScale tweens that the host's frames carry to their end value, then OnComplete.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public class Tweener
    {
        internal static readonly List<Tweener> active = new List<Tweener>();
        private readonly Transform target;
        private readonly Vector3 from, to;
        private readonly float duration;
        private float elapsed;
        private Action onComplete;

        internal Tweener(Transform target, Vector3 to, float duration)
        {
            this.target = target;
            from = target.localScale;
            this.to = to;
            this.duration = duration;
            active.Add(this);
        }

        public Tweener OnComplete(Action action)
        {
            onComplete = action;
            return this;
        }

        /// <summary>
        /// Tweens move only when this is called, unlike DOTween, which advances them itself each
        /// frame.
        /// </summary>
        internal static void StepAll(float deltaTime)
        {
            foreach (var t in active.ToArray())
            {
                t.elapsed += deltaTime;
                float part = Math.Min(1f, t.elapsed / t.duration);
                t.target.localScale = t.from + (t.to - t.from) * part;
                if (part < 1f)
                    continue;
                active.Remove(t);
                if (t.onComplete != null)
                    t.onComplete();
            }
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            return new Tweener(target, new Vector3(endValue, endValue, endValue), duration);
        }
    }
}

namespace DG.Tweening.Plugins.Options
{
    // The options of a Vector3 tween such as DOScale.
    public struct VectorOptions
    {
    }
}
