// Stand-in for DOTween (DG.Tweening): only the members the scripts call. Tweens really move, loop,
// turn and follow paths, stepped once a frame by a behaviour in the scene.
using System;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Core.PathCore;
using DG.Tweening.Plugins.Options;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum Ease { Linear }

    public enum LoopType { Restart, Yoyo }

    public enum PathType { Linear, CatmullRom }

    public enum PathMode { Full3D, TopDown2D }

    public enum AxisConstraint { None }

    public enum RotateMode { FastBeyond360 }

    public static class DOTween
    {
        static DOTweenComponent runner;

        /// <summary>Puts the behaviour that steps the tweens into the scene.</summary>
        public static void Init() => Running();

        internal static List<Tween> Running()
        {
            if (runner == null) runner = new GameObject("[DOTween]").AddComponent<DOTweenComponent>();
            return runner.tweens;
        }
    }

    public class DOTweenComponent : MonoBehaviour
    {
        internal readonly List<Tween> tweens = new List<Tween>();

        void Update()
        {
            foreach (var t in tweens.ToList())
                if (t.Step(Time.deltaTime)) tweens.Remove(t);
        }
    }

    public class Tween
    {
        public float timeScale = 1;
        internal UnityEngine.Object target;
        internal float duration, elapsed;
        internal int loops = 1;
        internal LoopType loopType;
        internal TweenCallback onComplete;
        /// <summary>Called when the tween starts: reads where the target is and returns the setter of progress 0..1.</summary>
        internal Func<Action<float>> begin;
        Action<float> apply;

        /// <summary>Moves the tween on; true when it has ended or its target is gone.</summary>
        internal bool Step(float time)
        {
            if (target == null) return true;
            apply ??= begin();
            elapsed += time * timeScale;
            float laps = elapsed / duration;
            int lap = (int)laps;
            bool done = loops >= 0 && lap >= loops;
            float p = done ? 1 : laps - lap;
            if (loopType == LoopType.Yoyo && (done ? loops % 2 == 0 : lap % 2 == 1)) p = 1 - p;
            apply(p);
            if (done) onComplete?.Invoke();
            return done;
        }
    }

    public class Tweener : Tween { }

    public static class TweenExtensions
    {
        static T Start<T>(T tween, UnityEngine.Object target, float duration, Func<Action<float>> begin) where T : Tween
        {
            tween.target = target;
            tween.duration = duration;
            tween.begin = begin;
            DOTween.Running().Add(tween);
            return tween;
        }

        /// <summary>Moves the chosen axes from where the target is when the tween starts to the end value.</summary>
        static Tweener Move(Transform t, float duration, bool local, Vector3 to, bool x = true, bool y = true, bool z = true) =>
            Start(new Tweener(), t, duration, () =>
            {
                var from = local ? t.localPosition : t.position;
                return p =>
                {
                    Vector3 now = local ? t.localPosition : t.position, v = from + (to - from) * p;
                    v = new Vector3(x ? v.x : now.x, y ? v.y : now.y, z ? v.z : now.z);
                    if (local) t.localPosition = v;
                    else t.position = v;
                };
            });

        public static Tweener DOLocalMoveX(this Transform t, float to, float duration) => Move(t, duration, true, new Vector3(to, 0, 0), y: false, z: false);

        public static Tweener DOLocalMoveY(this Transform t, float to, float duration) => Move(t, duration, true, new Vector3(0, to, 0), x: false, z: false);

        public static Tweener DOMove(this Transform t, Vector3 to, float duration) => Move(t, duration, false, to);

        public static Tweener DOMoveX(this Transform t, float to, float duration) => Move(t, duration, false, new Vector3(to, 0, 0), y: false, z: false);

        /// <summary>Turns z from the current angle to the end one without wrapping.</summary>
        public static Tweener DORotate(this Transform t, Vector3 to, float duration, RotateMode mode) =>
            Start(new Tweener(), t, duration, () =>
            {
                // Only z is set, x and y are zeroed, and the local angles are used, unlike
                // DOTween, which turns every axis toward the end value.
                float from = t.localEulerAngles.z;
                return p => t.localEulerAngles = new Vector3(0, 0, from + (to.z - from) * p);
            });

        public static Tweener DOFade(this Material m, float to, float duration) =>
            Start(new Tweener(), m, duration, () =>
            {
                float from = m.color.a;
                return p => m.color = new Color(m.color.r, m.color.g, m.color.b, from + (to - from) * p);
            });

        public static TweenerCore<Vector3, Path, PathOptions> DOLocalPath(this Transform t, Vector3[] path, float duration,
            PathType pathType = PathType.Linear, PathMode pathMode = PathMode.Full3D, int resolution = 10, Color? gizmoColor = null)
        {
            // pathMode, resolution and gizmoColor are ignored in this stub, so a CatmullRom curve
            // always has 10 pieces a segment, unlike DOTween, which uses the given resolution.
            var tween = new TweenerCore<Vector3, Path, PathOptions> { changeValue = new Path { waypoints = path, type = pathType } };
            return Start(tween, t, duration, () => tween.changeValue.Begin(t));
        }

        public static TweenerCore<Vector3, Path, PathOptions> SetOptions(this TweenerCore<Vector3, Path, PathOptions> t, bool closePath,
            AxisConstraint lockPosition = AxisConstraint.None, AxisConstraint lockRotation = AxisConstraint.None)
        {
            // lockPosition and lockRotation are ignored here, unlike DOTween, which holds the
            // locked axes still.
            t.changeValue.closed = closePath;
            return t;
        }

        public static TweenerCore<Vector3, Path, PathOptions> SetLookAt(this TweenerCore<Vector3, Path, PathOptions> t, float lookAhead)
        {
            // The lookAhead amount is ignored: the object turns in z along the piece of path it is
            // on, unlike DOTween, which looks at a point ahead on the path.
            t.changeValue.lookAt = true;
            return t;
        }

        /// <summary>Linear is the only ease, and no ease moves at the same even pace.</summary>
        public static T SetEase<T>(this T t, Ease ease) where T : Tween => t;

        /// <summary>-1 loops forever.</summary>
        public static T SetLoops<T>(this T t, int loops, LoopType loopType = LoopType.Restart) where T : Tween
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
    }
}

namespace DG.Tweening.Core
{
    public class TweenerCore<T1, T2, TPlugOptions> : Tweener
    {
        public T2 changeValue;
    }
}

namespace DG.Tweening.Plugins.Options
{
    public struct PathOptions { }
}

namespace DG.Tweening.Plugins.Core.PathCore
{
    public class Path
    {
        internal Vector3[] waypoints;
        internal PathType type;
        internal bool closed, lookAt;

        /// <summary>
        /// From the target's local position through the waypoints (and back when closed), at an even
        /// speed over the whole length; CatmullRom is drawn as a smooth curve of 10 pieces a segment.
        /// </summary>
        internal Action<float> Begin(Transform t)
        {
            var points = new List<Vector3> { t.localPosition };
            points.AddRange(waypoints);
            if (closed) points.Add(points[0]);
            if (type == PathType.CatmullRom) points = Smooth(points);
            var length = new float[points.Count];
            for (int i = 1; i < points.Count; i++) length[i] = length[i - 1] + Distance(points[i - 1], points[i]);
            return p =>
            {
                float along = p * length[^1];
                int i = 0;
                while (i < points.Count - 2 && length[i + 1] < along) i++;
                Vector3 a = points[i], b = points[i + 1];
                float piece = length[i + 1] - length[i];
                if (piece <= 0) { t.localPosition = a; return; }
                t.localPosition = a + (b - a) * ((along - length[i]) / piece);
                if (lookAt) t.localEulerAngles = new Vector3(0, 0, (float)(Math.Atan2(b.y - a.y, b.x - a.x) * 180 / Math.PI));
            };
        }

        static float Distance(Vector3 a, Vector3 b) => (float)Math.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y) + (a.z - b.z) * (a.z - b.z));

        static List<Vector3> Smooth(List<Vector3> k)
        {
            var curve = new List<Vector3>();
            for (int i = 0; i + 1 < k.Count; i++)
            {
                Vector3 p0 = k[Math.Max(i - 1, 0)], p1 = k[i], p2 = k[i + 1], p3 = k[Math.Min(i + 2, k.Count - 1)];
                for (int s = 0; s < 10; s++)
                {
                    float u = s / 10f;
                    curve.Add((p1 * 2 + (p2 - p0) * u + (p0 * 2 - p1 * 5 + p2 * 4 - p3) * (u * u) + (p1 * 3 - p0 - p2 * 3 + p3) * (u * u * u)) * 0.5f);
                }
            }
            curve.Add(k[^1]);
            return curve;
        }
    }
}
