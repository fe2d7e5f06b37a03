// Stand-in for DOTween (DG.Tweening): only the calls the game makes. Tweens really interpolate and
// are advanced once a frame by the host through DOTween.ManualUpdate. A tween reads its start value
// when it starts playing (after its delay); one whose target was destroyed ends without callbacks.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public delegate void TweenCallback();
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T pNewValue);

    /// <summary>
    /// Only Linear and OutQuad exist in this stub, while DOTween's Ease has many more curves.
    /// </summary>
    public enum Ease
    {
        Linear,
        OutQuad
    }

    public class Tween
    {
        internal object target;
        internal float duration;
        internal float delay;
        internal double elapsed;
        internal Ease ease = Ease.OutQuad;
        internal bool independentUpdate;
        internal bool started;
        internal bool paused;
        internal bool killed;
        internal TweenCallback onPlay;
        internal TweenCallback onUpdate;
        internal TweenCallback onComplete;
        // Reads the start value and returns what applies an eased fraction (0..1) to the target.
        internal Func<Action<float>> startup;
        Action<float> apply;

        internal void Advance(float deltaTime, float unscaledDeltaTime)
        {
            if (target is UnityEngine.Object o && o == null)
            {
                killed = true;
                return;
            }
            if (paused)
            {
                return;
            }
            elapsed += independentUpdate ? unscaledDeltaTime : deltaTime;
            if (!started)
            {
                if (elapsed < delay - 1e-6)
                {
                    return;
                }
                elapsed -= delay;
                started = true;
                apply = startup();
                onPlay?.Invoke();
                if (killed)
                {
                    return;
                }
            }
            bool done = elapsed >= duration - 1e-6;
            float f = done ? 1 : (float)(elapsed / duration);
            apply(done || ease == Ease.Linear ? f : f * (2 - f));
            onUpdate?.Invoke();
            if (done && !killed)
            {
                killed = true;
                onComplete?.Invoke();
            }
        }
    }

    public class Tweener : Tween
    {
    }

    public static class DOTween
    {
        static readonly List<Tween> active = new List<Tween>();

        /// <summary>Advances every tween by one frame; called by the host once per frame.</summary>
        public static void ManualUpdate(float deltaTime, float unscaledDeltaTime)
        {
            // A snapshot: callbacks may create or kill tweens.
            foreach (Tween t in active.ToArray())
            {
                // Every live tween advances here whatever its update type, unlike DOTween, whose
                // ManualUpdate moves only tweens set to UpdateType.Manual.
                if (!t.killed)
                {
                    t.Advance(deltaTime, unscaledDeltaTime);
                }
            }
            active.RemoveAll(t => t.killed);
        }

        public static int KillAll()
        {
            int count = Each(null, t => t.killed = true);
            active.Clear();
            return count;
        }

        public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            return Make(null, () => getter(), x => setter(x), endValue, duration, Lerp);
        }

        internal static Tweener Make<T>(object target, Func<T> get, Action<T> set, T end, float duration, Func<T, T, float, T> lerp)
        {
            Tweener t = new Tweener { target = target, duration = duration };
            t.startup = () =>
            {
                T start = get();
                return f => set(lerp(start, end, f));
            };
            active.Add(t);
            return t;
        }

        /// <summary>Runs act on each live tween of target (of any when null); gives how many it returned true for.</summary>
        internal static int Each(object target, Func<Tween, bool> act)
        {
            int count = 0;
            foreach (Tween t in active.ToArray())
            {
                if (!t.killed && (target == null || ReferenceEquals(t.target, target)) && act(t))
                {
                    count++;
                }
            }
            return count;
        }

        internal static float Lerp(float a, float b, float f)
        {
            return a + (b - a) * f;
        }

        internal static Vector3 Lerp(Vector3 a, Vector3 b, float f)
        {
            return new Vector3(Lerp(a.x, b.x, f), Lerp(a.y, b.y, f), Lerp(a.z, b.z, f));
        }

        internal static Color Lerp(Color a, Color b, float f)
        {
            return new Color(Lerp(a.r, b.r, f), Lerp(a.g, b.g, f), Lerp(a.b, b.b, f), Lerp(a.a, b.a, f));
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetDelay<T>(this T t, float delay) where T : Tween
        {
            t.delay = delay;
            return t;
        }

        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t.ease = ease;
            return t;
        }

        /// <summary>True: runs on unscaled time, independent of Time.timeScale.</summary>
        public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween
        {
            t.independentUpdate = isIndependentUpdate;
            return t;
        }

        public static T OnPlay<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onPlay = action;
            return t;
        }

        public static T OnUpdate<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onUpdate = action;
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return DOTween.Make(target, () => target.localScale, v => target.localScale = v, endValue, duration, DOTween.Lerp);
        }

        public static Tweener DOScaleX(this Transform target, float endValue, float duration)
        {
            return DOTween.Make(target, () => target.localScale.x, x =>
            {
                Vector3 s = target.localScale;
                s.x = x;
                target.localScale = s;
            }, endValue, duration, DOTween.Lerp);
        }

        public static Tweener DOMoveY(this Transform target, float endValue, float duration)
        {
            return DOTween.Make(target, () => target.position.y, y =>
            {
                Vector3 p = target.position;
                p.y = y;
                target.position = p;
            }, endValue, duration, DOTween.Lerp);
        }

        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration)
        {
            return DOTween.Make(target, () => target.localPosition.x, x =>
            {
                Vector3 p = target.localPosition;
                p.x = x;
                target.localPosition = p;
            }, endValue, duration, DOTween.Lerp);
        }

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration)
        {
            return DOTween.Make(target, () => target.localPosition.y, y =>
            {
                Vector3 p = target.localPosition;
                p.y = y;
                target.localPosition = p;
            }, endValue, duration, DOTween.Lerp);
        }

        /// <summary>Image and Text.</summary>
        public static Tweener DOColor(this Graphic target, Color endValue, float duration)
        {
            return DOTween.Make(target, () => target.color, c => target.color = c, endValue, duration, DOTween.Lerp);
        }

        public static Tweener DOColor(this SpriteRenderer target, Color endValue, float duration)
        {
            return DOTween.Make(target, () => target.color, c => target.color = c, endValue, duration, DOTween.Lerp);
        }

        public static Tweener DOFade(this CanvasGroup target, float endValue, float duration)
        {
            return DOTween.Make(target, () => target.alpha, a => target.alpha = a, endValue, duration, DOTween.Lerp);
        }

        public static Tweener DOValue(this Slider target, float endValue, float duration)
        {
            return DOTween.Make(target, () => target.value, v => target.value = v, endValue, duration, DOTween.Lerp);
        }

        /// <summary>Kills every tween of target; gives the count.</summary>
        public static int DOKill(this Component target)
        {
            return DOTween.Each(target, t => t.killed = true);
        }

        public static int DOPause(this Component target)
        {
            return DOTween.Each(target, t => !t.paused && (t.paused = true));
        }

        /// <summary>Resumes the paused tweens of target; OnPlay fires again for those already started.</summary>
        public static int DOPlay(this Component target)
        {
            return DOTween.Each(target, t =>
            {
                if (!t.paused)
                {
                    return false;
                }
                t.paused = false;
                if (t.started)
                {
                    t.onPlay?.Invoke();
                }
                return true;
            });
        }
    }
}
