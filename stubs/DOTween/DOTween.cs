// Stand-in for the DOTween library: the tweens the game uses, advanced each frame on scaled time by
// the engine stand-in, really moving and scaling their transforms.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum Ease
    {
        Linear,
        OutQuad
    }

    public enum LoopType
    {
        Restart,
        Yoyo
    }

    public class Tween
    {
        internal Transform target;
        internal Vector3 from;
        internal Vector3 to;
        internal Action<Vector3> apply;
        internal float duration;
        internal float elapsed;
        internal Ease ease = Ease.OutQuad;
        internal int loops = 1;
        internal LoopType loopType;
        public TweenCallback onComplete;

        // Returns false once the tween has completed.
        internal bool Advance(float dt)
        {
            elapsed += dt;
            int _loop = duration <= 0 ? loops : (int)(elapsed / duration);
            if (loops != -1 && _loop >= loops)
            {
                apply(loopType == LoopType.Yoyo && loops % 2 == 0 ? from : to);
                return false;
            }
            float _t = (elapsed - _loop * duration) / duration;
            if (loopType == LoopType.Yoyo && _loop % 2 == 1)
            {
                _t = 1 - _t;
            }
            float _e = ease == Ease.Linear ? _t : 1 - (1 - _t) * (1 - _t);
            apply(Vector3.Lerp(from, to, _e));
            return true;
        }
    }

    public static class DOTween
    {
        static readonly List<Tween> tweens = new List<Tween>();

        internal static Tween Add(Transform target, Vector3 from, Vector3 to, float duration, Action<Vector3> apply)
        {
            Tween _t = new Tween { target = target, from = from, to = to, duration = duration, apply = apply };
            tweens.Add(_t);
            return _t;
        }

        // Engine side: advances every tween by the frame's scaled time, in the order they began.
        public static void Step(float deltaTime)
        {
            foreach (Tween _t in tweens.ToArray())
            {
                if (tweens.Contains(_t) && !_t.Advance(deltaTime))
                {
                    tweens.Remove(_t);
                    if (_t.onComplete != null)
                    {
                        _t.onComplete();
                    }
                }
            }
        }

        internal static int Kill(Transform target)
        {
            return tweens.RemoveAll(t => t.target == target);
        }

        public static void KillAll()
        {
            tweens.Clear();
        }
    }

    public static class ShortcutExtensions
    {
        public static Tween DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            // snapping is ignored here, as in the X and Y moves below; in DOTween true rounds the
            // moved values to whole numbers.
            return DOTween.Add(target, target.localPosition, endValue, duration, v => target.localPosition = v);
        }

        public static Tween DOLocalMoveX(this Transform target, float endValue, float duration, bool snapping = false)
        {
            Vector3 _p = target.localPosition;
            return DOTween.Add(target, _p, new Vector3(endValue, _p.y, _p.z), duration, v => target.localPosition = new Vector3(v.x, target.localPosition.y, target.localPosition.z));
        }

        public static Tween DOLocalMoveY(this Transform target, float endValue, float duration, bool snapping = false)
        {
            Vector3 _p = target.localPosition;
            return DOTween.Add(target, _p, new Vector3(_p.x, endValue, _p.z), duration, v => target.localPosition = new Vector3(target.localPosition.x, v.y, target.localPosition.z));
        }

        public static Tween DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return DOTween.Add(target, target.localScale, endValue, duration, v => target.localScale = v);
        }

        // Stops the target's tweens where they are, without their callbacks.
        public static int DOKill(this Transform target, bool complete = false)
        {
            // complete is ignored: DOTween with complete true first sends the tweens to their end
            // values and fires their onComplete before killing them.
            return DOTween.Kill(target);
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t.ease = ease;
            return t;
        }

        // A count of -1 loops forever.
        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
        {
            t.loops = loops;
            t.loopType = loopType;
            return t;
        }
    }
}
