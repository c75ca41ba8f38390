// Small working replacement of the DOTween tween library, with only the members the game calls:
// tweens of Transforms and of any Vector3, eases, relative ends, loops, callbacks, sequences and
// killing a Transform's tweens.
// They advance on the engine's frames from a hidden MonoBehaviour, as the library does.
using System;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;

namespace DG.Tweening.Core
{
    public delegate T DOGetter<out T>();

    public delegate void DOSetter<in T>(T pNewValue);
}

namespace DG.Tweening.Plugins.Options
{
    /// <summary>
    /// Which axis a vector tween changes; the others keep the target's current values.
    /// </summary>
    public struct VectorOptions
    {
        public AxisConstraint axisConstraint;
    }
}

namespace DG.Tweening
{
    /// <summary>
    /// Only three of the library's eases exist here. A tween that never gets SetEase keeps OutQuad,
    /// the first value, which is also the library's default ease.
    /// </summary>
    public enum Ease { OutQuad, InOutCubic, OutBounce }

    public enum LoopType { Restart, Yoyo }

    public enum RotateMode { Fast, FastBeyond360 }

    public enum LogBehaviour { Default, Verbose, ErrorsOnly }

    public enum AxisConstraint { None, X, Y, Z }

    public delegate void TweenCallback();

    public abstract class Tween
    {
        internal float duration;
        internal int loops = 1;
        internal LoopType loopType;
        internal Ease ease;
        internal bool relative;
        internal bool paused;
        internal bool started;
        internal bool complete;
        internal TweenCallback onComplete;
        internal Transform target;
        float elapsed;

        /// <summary>
        /// The length of one pass.
        /// </summary>
        public float Duration() { return duration; }

        /// <summary>
        /// Sets what the tween shows at this time of one pass.
        /// </summary>
        internal abstract void Goto(float time);

        internal void Advance(float deltaTime)
        {
            if (paused || complete)
            {
                return;
            }
            elapsed += deltaTime;
            bool yoyo = loopType == LoopType.Yoyo;
            if (loops >= 0 && elapsed >= duration * loops)
            {
                Goto(yoyo && loops % 2 == 0 ? 0f : duration);
                complete = true;
                onComplete?.Invoke();
                return;
            }
            int pass = duration > 0f ? (int)(elapsed / duration) : 0;
            float time = elapsed - pass * duration;
            Goto(yoyo && pass % 2 == 1 ? duration - time : time);
        }
    }

    public class Tweener : Tween
    {
        readonly DOGetter<Vector3> getter;
        readonly DOSetter<Vector3> setter;
        internal VectorOptions options;
        internal bool shortestRotation;
        Vector3 startValue;
        Vector3 endValue;

        internal Tweener(DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration)
        {
            this.getter = getter;
            this.setter = setter;
            this.endValue = endValue;
            this.duration = duration;
        }

        /// <summary>
        /// Takes the start value when it first runs.
        /// </summary>
        internal override void Goto(float time)
        {
            if (!started)
            {
                started = true;
                startValue = getter();
                if (relative)
                {
                    endValue += startValue;
                }
                if (shortestRotation)
                {
                    endValue = startValue + new Vector3(Turn(endValue.x - startValue.x), Turn(endValue.y - startValue.y), Turn(endValue.z - startValue.z));
                }
            }
            Vector3 value = Vector3.LerpUnclamped(startValue, endValue, duration > 0f ? Evaluate(time / duration) : 1f);
            Vector3 now = getter();
            switch (options.axisConstraint)
            {
                case AxisConstraint.X:
                    value = new Vector3(value.x, now.y, now.z);
                    break;
                case AxisConstraint.Y:
                    value = new Vector3(now.x, value.y, now.z);
                    break;
                case AxisConstraint.Z:
                    value = new Vector3(now.x, now.y, value.z);
                    break;
            }
            setter(value);
        }

        static float Turn(float angle) { return angle - 360f * (float)Math.Round(angle / 360f); }

        float Evaluate(float t)
        {
            switch (ease)
            {
                case Ease.InOutCubic:
                    return t < 0.5f ? 4f * t * t * t : 1f - (float)Math.Pow(2f - 2f * t, 3) / 2f;
                case Ease.OutBounce:
                    if (t < 1f / 2.75f)
                    {
                        return 7.5625f * t * t;
                    }
                    if (t < 2f / 2.75f)
                    {
                        t -= 1.5f / 2.75f;
                        return 7.5625f * t * t + 0.75f;
                    }
                    if (t < 2.5f / 2.75f)
                    {
                        t -= 2.25f / 2.75f;
                        return 7.5625f * t * t + 0.9375f;
                    }
                    t -= 2.625f / 2.75f;
                    return 7.5625f * t * t + 0.984375f;
                default:
                    return t * (2f - t);
            }
        }
    }

    /// <summary>
    /// Tweens placed on one timeline; each takes its start value when the timeline reaches it.
    /// </summary>
    public class Sequence : Tween
    {
        readonly List<KeyValuePair<float, Tween>> items = new List<KeyValuePair<float, Tween>>();
        float lastAt;

        public Sequence Append(Tween t) { return Insert(duration, t); }

        public Sequence Join(Tween t) { return Insert(lastAt, t); }

        public Sequence Insert(float atPosition, Tween t)
        {
            DOTween.tweens.Remove(t);
            lastAt = atPosition;
            items.Add(new KeyValuePair<float, Tween>(atPosition, t));
            duration = Math.Max(duration, atPosition + t.duration);
            return this;
        }

        internal override void Goto(float time)
        {
            foreach (KeyValuePair<float, Tween> item in items)
            {
                if (time >= item.Key || item.Value.started)
                {
                    item.Value.Goto(Math.Min(Math.Max(time - item.Key, 0f), item.Value.duration));
                }
            }
        }
    }

    public static class DOTween
    {
        internal static readonly List<Tween> tweens = new List<Tween>();
        static TweenRunner runner;

        /// <summary>
        /// Takes the settings; this replacement neither recycles tweens nor logs, so they change nothing.
        /// </summary>
        public static void Init(bool recycleAllByDefault, bool useSafeMode, LogBehaviour logBehaviour)
        {
        }

        /// <summary>
        /// Only Vector3 values can be tweened here, while the library's To also has overloads for
        /// floats, colours and other types.
        /// </summary>
        public static Tweener To(DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration)
        {
            return Add(new Tweener(getter, setter, endValue, duration));
        }

        public static Sequence Sequence() { return Add(new Sequence()); }

        static T Add<T>(T t) where T : Tween
        {
            if (runner == null)
            {
                tweens.Clear();
                runner = new GameObject("[DOTween]").AddComponent<TweenRunner>();
            }
            tweens.Add(t);
            return t;
        }

        internal class TweenRunner : MonoBehaviour
        {
            void Update()
            {
                foreach (Tween t in tweens.ToArray())
                {
                    t.Advance(Time.deltaTime);
                }
                tweens.RemoveAll(t => t.complete);
            }
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t.ease = ease;
            return t;
        }

        public static T SetRelative<T>(this T t) where T : Tween
        {
            t.relative = true;
            return t;
        }

        /// <summary>
        /// -1 loops for ever.
        /// </summary>
        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
        {
            t.loops = loops;
            t.loopType = loopType;
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }

        public static T Pause<T>(this T t) where T : Tween
        {
            t.paused = true;
            return t;
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration)
        {
            return On(target, DOTween.To(() => target.position, x => target.position = x, endValue, duration));
        }

        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration)
        {
            return On(target, DOTween.To(() => target.localPosition, x => target.localPosition = x, endValue, duration));
        }

        public static Tweener DOMoveX(this Transform target, float endValue, float duration)
        {
            return Only(target.DOMove(new Vector3(endValue, 0f, 0f), duration), AxisConstraint.X);
        }

        public static Tweener DOMoveY(this Transform target, float endValue, float duration)
        {
            return Only(target.DOMove(new Vector3(0f, endValue, 0f), duration), AxisConstraint.Y);
        }

        /// <summary>
        /// Takes the shortest way round, or with FastBeyond360 turns the whole given angle.
        /// </summary>
        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            Tweener t = On(target, DOTween.To(() => target.rotation.eulerAngles, x => target.rotation = Quaternion.Euler(x), endValue, duration));
            t.shortestRotation = mode == RotateMode.Fast;
            return t;
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return On(target, DOTween.To(() => target.localScale, x => target.localScale = x, endValue, duration));
        }

        public static Tweener DOScaleY(this Transform target, float endValue, float duration)
        {
            return Only(target.DOScale(new Vector3(0f, endValue, 0f), duration), AxisConstraint.Y);
        }

        /// <summary>
        /// Stops the running tweens of this Transform where they are; their OnComplete is not called.
        /// </summary>
        public static int DOKill(this Transform target)
        {
            return DOTween.tweens.RemoveAll(t => t.target == target);
        }

        static Tweener On(Transform target, Tweener t)
        {
            t.target = target;
            return t;
        }

        static Tweener Only(Tweener t, AxisConstraint axis)
        {
            t.options.axisConstraint = axis;
            return t;
        }
    }
}
