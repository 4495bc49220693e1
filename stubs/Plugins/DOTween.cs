// Stand-in for the DOTween tweening plug-in (DG.Tweening): only the tweens src/ calls.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public class Tween
    {
        public TweenCallback onComplete;
        internal UnityEngine.Object target;
        internal float duration, elapsed;
        internal bool started;
        internal Action begin;          // reads the start values on the first update
        internal Action<float> apply;   // sets the value at eased progress 0..1
    }

    public class Tweener : Tween { }

    public class Sequence : Tween { }

    public static class TweenExtensions
    {
        // Back to the start, and playing from there.
        public static void Restart(this Tween t)
        {
            if (t.started) t.apply(0f);
            t.elapsed = 0f;
            // A finished or killed tween is put back and plays again here. Real DOTween kills a
            // tween when it completes unless autoKill is turned off, and a killed tween cannot be
            // restarted.
            if (!TweenRunner.tweens.Contains(t)) TweenRunner.tweens.Add(t);
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }
    }

    public static class ShortcutExtensions
    {
        // Stops the target's tweens where they are, without their onComplete.
        public static int DOKill(this Component target)
        {
            return TweenRunner.tweens.RemoveAll(t => t.target == target);
        }

        public static Tweener DOFade(this AudioSource target, float endValue, float duration)
        {
            float from = 0f;
            return TweenRunner.Add(new Tweener(), target, duration,
                () => from = target.volume,
                f => target.volume = from + (endValue - from) * f);
        }

        public static Tweener DOFade(this Image target, float endValue, float duration)
        {
            float from = 0f;
            return TweenRunner.Add(new Tweener(), target, duration,
                () => from = target.color.a,
                f => { Color c = target.color; c.a = from + (endValue - from) * f; target.color = c; });
        }

        public static Tweener DOColor(this Image target, Color endValue, float duration)
        {
            Color from = default(Color);
            return TweenRunner.Add(new Tweener(), target, duration,
                () => from = target.color,
                f => target.color = Color.Lerp(from, endValue, f));
        }

        // Jumps numJumps times (height jumpPower) while moving to the local position endValue.
        public static Sequence DOLocalJump(this Transform target, Vector3 endValue, float jumpPower, int numJumps, float duration)
        {
            Vector3 from = Vector3.zero;
            return TweenRunner.Add(new Sequence(), target, duration,
                () => from = target.localPosition,
                f =>
                {
                    float hop = f * numJumps % 1f;
                    if (f >= 1f) hop = 0f;
                    Vector3 p = Vector3.Lerp(from, endValue, f);
                    p.y += jumpPower * 4f * hop * (1f - hop);
                    target.localPosition = p;
                });
        }
    }

    // The hidden player-loop object whose Update advances every running tween.
    internal class TweenRunner : MonoBehaviour
    {
        internal static readonly List<Tween> tweens = new List<Tween>();
        static TweenRunner runner;

        internal static T Add<T>(T t, UnityEngine.Object target, float duration, Action begin, Action<float> apply) where T : Tween
        {
            if (runner == null)
            {
                tweens.Clear();
                GameObject go = new GameObject("[DOTween]");
                UnityEngine.Object.DontDestroyOnLoad(go);
                runner = go.AddComponent<TweenRunner>();
            }
            t.target = target;
            t.duration = duration;
            t.begin = begin;
            t.apply = apply;
            tweens.Add(t);
            return t;
        }

        void Update()
        {
            foreach (Tween t in tweens.ToArray())
            {
                if (!tweens.Contains(t)) continue;
                if (t.target == null) { tweens.Remove(t); continue; }
                if (!t.started) { t.started = true; t.begin(); }
                t.elapsed += Time.deltaTime;
                float f = t.duration <= 0f ? 1f : Mathf.Min(1f, t.elapsed / t.duration);
                t.apply(f >= 1f ? 1f : 1f - (1f - f) * (1f - f)); // DOTween's default ease, OutQuad
                if (f >= 1f)
                {
                    tweens.Remove(t);
                    if (t.onComplete != null) t.onComplete();
                }
            }
        }
    }
}
