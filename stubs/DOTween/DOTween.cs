// Stand-in for DOTween (DG.Tweening): the tween engine that src starts with DOTween.Init and the enums its calls name.
// Every live tween is advanced once a frame in scaled time (Time.deltaTime), after LateUpdate, by the engine's OnFrame.
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public enum Ease { OutQuad, InExpo }
    public enum PathType { Linear, CatmullRom }
    public enum PathMode { Ignore, Full3D }

    public static class DOTween
    {
        static readonly List<Tweener> tweens = new List<Tweener>();

        // Nothing to set up: each new tween hooks the frame tick.
        public static void Init() { }

        // Hooked again on every new tween (removing first, so it is hooked once), since Engine.Reset drops the hooks.
        internal static Tweener Add(Tweener t)
        {
            Engine.OnFrame -= Tick;
            Engine.OnFrame += Tick;
            tweens.Add(t);
            return t;
        }

        internal static int Kill(Object target)
        {
            int n = 0;
            foreach (Tweener t in tweens)
                if (!t.killed && ReferenceEquals(t.target, target)) { t.killed = true; n++; }
            tweens.RemoveAll(t => t.killed);
            return n;
        }

        // Tweens created during the tick (in OnComplete, say) start on the next frame.
        static void Tick()
        {
            float dt = Time.deltaTime;
            foreach (Tweener t in tweens.ToArray())
            {
                if (t.killed) continue;
                if (t.target == null) { t.killed = true; continue; }
                t.Update(dt);
            }
            tweens.RemoveAll(t => t.killed);
        }
    }
}
