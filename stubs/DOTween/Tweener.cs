// Stand-in for DOTween's Tweener: a value moved over a duration with an ease, and the callbacks src chains on it
// (SetEase, OnUpdate, OnWaypointChange, OnComplete). It reads its start value on its first update, then on each update
// sets the value, reports a waypoint change, calls OnUpdate, and at the end calls OnComplete and dies.
using System;
using UnityEngine;

namespace DG.Tweening
{
    public class Tweener
    {
        internal readonly UnityEngine.Object target;
        internal bool killed;
        readonly float duration;
        readonly Action startup;
        readonly Func<float, int> apply;
        Ease ease = Ease.OutQuad;
        Action onUpdate, onComplete;
        Action<int> onWaypointChange;
        float elapsed;
        bool started;
        int waypoint = -1;

        // apply sets the value at an eased fraction 0..1 and returns the index of the last waypoint passed.
        internal Tweener(UnityEngine.Object target, float duration, Action startup, Func<float, int> apply)
        {
            this.target = target; this.duration = duration; this.startup = startup; this.apply = apply;
        }

        public Tweener SetEase(Ease e) { ease = e; return this; }
        public Tweener OnUpdate(Action action) { onUpdate = action; return this; }
        public Tweener OnWaypointChange(Action<int> action) { onWaypointChange = action; return this; }
        public Tweener OnComplete(Action action) { onComplete = action; return this; }

        internal void Update(float dt)
        {
            if (!started) { started = true; startup(); }
            elapsed = Math.Min(elapsed + dt, duration);
            int reached = apply(Evaluate(duration > 0 ? elapsed / duration : 1f));
            if (reached != waypoint) { waypoint = reached; onWaypointChange?.Invoke(reached); }
            onUpdate?.Invoke();
            if (elapsed < duration || killed) return;
            killed = true;
            onComplete?.Invoke();
        }

        float Evaluate(float t)
        {
            switch (ease)
            {
                case Ease.InExpo: return t <= 0f ? 0f : MathF.Pow(2f, 10f * (t - 1f));
                default: return t * (2f - t);
            }
        }
    }
}
