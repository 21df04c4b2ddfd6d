// Stand-in for DOTween (DG.Tweening): tweens of floats and of transforms, advanced every frame by a
// hidden object kept across scenes. Delay, loops (restart or yoyo), ease, OnUpdate and OnComplete.
// A tween whose transform is destroyed is dropped, and one whose callback throws is logged and dropped.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    /// <summary>
    /// Only three eases are defined here, while DOTween's Ease has dozens.
    /// </summary>
    public enum Ease
    {
        Linear,
        OutQuad,
        OutBounce
    }

    public enum LoopType
    {
        Restart,
        Yoyo
    }

    public class Tween
    {
        internal Func<Action<float>> startup;
        internal Func<bool> alive = () => true;
        Action<float> apply;
        float duration, delay, elapsed;
        int loops = 1;
        LoopType loopType;
        Ease ease = Ease.OutQuad;
        TweenCallback onComplete, onUpdate;

        internal Tween(float duration)
        {
            this.duration = duration;
            DOTween.Add(this);
        }

        public Tween OnComplete(TweenCallback action) { onComplete = action; return this; }
        public Tween OnUpdate(TweenCallback action) { onUpdate = action; return this; }
        public Tween SetEase(Ease value) { ease = value; return this; }
        public Tween SetDelay(float seconds) { delay = seconds; return this; }

        public Tween SetLoops(int count, LoopType type)
        {
            loops = count;
            loopType = type;
            return this;
        }

        /// <summary>Moves the tween on by dt seconds; true once it is complete.</summary>
        internal bool Advance(float dt)
        {
            if (!alive()) return true;
            if (delay > 0)
            {
                delay -= dt;
                if (delay > 0) return false;
                dt = -delay;
            }
            if (apply == null) apply = startup();
            elapsed += dt;
            int loop = duration <= 0 ? loops : (int)(elapsed / duration);
            bool done = loops >= 0 && loop >= loops;
            float t = done ? 1 : (elapsed - loop * duration) / duration;
            if (done) loop = loops - 1;
            if (loopType == LoopType.Yoyo && loop % 2 == 1) t = 1 - t;
            apply(Eased(t));
            onUpdate?.Invoke();
            if (done) onComplete?.Invoke();
            return done;
        }

        float Eased(float t)
        {
            switch (ease)
            {
                case Ease.Linear: return t;
                case Ease.OutBounce:
                    if (t < 1 / 2.75f) return 7.5625f * t * t;
                    if (t < 2 / 2.75f) return 7.5625f * (t -= 1.5f / 2.75f) * t + 0.75f;
                    if (t < 2.5f / 2.75f) return 7.5625f * (t -= 2.25f / 2.75f) * t + 0.9375f;
                    return 7.5625f * (t -= 2.625f / 2.75f) * t + 0.984375f;
                default: return 1 - (1 - t) * (1 - t);
            }
        }
    }

    public class Tweener : Tween
    {
        internal Tweener(float duration) : base(duration) { }
    }

    public static class DOTween
    {
        class Runner : MonoBehaviour
        {
            void Update()
            {
                foreach (Tween tween in tweens.ToArray())
                {
                    bool done = true;
                    try { done = tween.Advance(Time.deltaTime); }
                    catch (Exception e) { Debug.LogException(e); }
                    if (done) tweens.Remove(tween);
                }
            }
        }

        static readonly List<Tween> tweens = new List<Tween>();
        static Runner runner;

        internal static void Add(Tween tween)
        {
            if (!runner)
            {
                runner = new GameObject("[DOTween]").AddComponent<Runner>();
                UnityEngine.Object.DontDestroyOnLoad(runner);
            }
            tweens.Add(tween);
        }

        public static Tweener To(Func<float> getter, Action<float> setter, float endValue, float duration) =>
            new Tweener(duration)
            {
                startup = () =>
                {
                    float from = getter();
                    return t => setter(from + (endValue - from) * t);
                }
            };
    }

    public static class ShortcutExtensions
    {
        static Tweener Vector(Transform target, Func<Vector3> get, Action<Vector3> set, Vector3 to, float duration) =>
            new Tweener(duration)
            {
                alive = () => target,
                startup = () =>
                {
                    Vector3 from = get();
                    return t => set(from + (to - from) * t);
                }
            };

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration) =>
            Vector(target, () => target.localScale, v => target.localScale = v, endValue, duration);

        public static Tweener DOScale(this Transform target, float endValue, float duration) =>
            target.DOScale(Vector3.one * endValue, duration);

        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration) =>
            Vector(target, () => target.localPosition, v => target.localPosition = v, endValue, duration);

        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration) =>
            Vector(target, () => target.position, v => target.position = v, endValue, duration);

        /// <summary>
        /// Here x and z are read when the tween is made and then set again on every frame, so any
        /// other change to them during the tween is undone. DOTween's DOLocalMoveY changes only y.
        /// </summary>
        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration) =>
            Vector(target, () => target.localPosition, v => target.localPosition = v,
                new Vector3(target.localPosition.x, endValue, target.localPosition.z), duration);
    }
}
